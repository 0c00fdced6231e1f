using UnityEngine;

/// <summary>
/// One clip cut from a sprite sheet. keyFramesMask, when set, holds the mask frames that go with
/// keyFrames (a hoodie shows the hair only inside its mask).
/// </summary>
public class SpritesheetAnimation : ScriptableObject
{
    public bool loopAnimation;
    /// <summary>
    /// 0 shows the first frame as a still image.
    /// </summary>
    public int framesPerSecond;
    public Sprite[] keyFrames;
    public Sprite[] keyFramesMask;
}
