using System.Collections.Generic;

/// <summary>
/// The clips of one sprite layer (body, clothes, hair, beard or head gear), keyed by NPCAnimStates
/// names. A layer may lack some states; beards have no back-facing clips.
/// </summary>
public class AnimationCollection
{
    public Dictionary<string, SpritesheetAnimation> animationClips = new Dictionary<string, SpritesheetAnimation>();
}
