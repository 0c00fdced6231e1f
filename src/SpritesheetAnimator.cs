using UnityEngine;

/// <summary>
/// Plays the clips of one AnimationCollection on a SpriteRenderer. NPC sets it up while its object
/// is still inactive, so nothing here waits for Awake. Frames advance with real time scaled by the
/// game speed, so walking cycles keep pace with walking and stop when the game is paused.
/// </summary>
public class SpritesheetAnimator : MonoBehaviour
{
    public SpriteRenderer spriteRenderer;

    private AnimationCollection animationCollection;
    private SpritesheetAnimation currentAnimation;
    private int currentFrame;
    private float frameTimer;

    /// <summary>
    /// Created only for collections that carry mask frames; it cuts the hair and beard layers
    /// (VisibleInsideMask) to the shape of the head gear.
    /// </summary>
    private SpriteMask spriteMask;

    public void SetAnimationCollection(AnimationCollection animationCollection)
    {
        this.animationCollection = animationCollection;

        foreach (SpritesheetAnimation clip in animationCollection.animationClips.Values)
        {
            if (clip.keyFramesMask != null)
            {
                // A SpriteMask is a renderer of its own, so it gets a child object.
                GameObject maskObject = new GameObject("Mask");
                maskObject.transform.parent = transform;
                maskObject.transform.localPosition = new Vector3(0, 0, 0);
                spriteMask = maskObject.AddComponent<SpriteMask>();
                break;
            }
        }
    }

    /// <summary>
    /// Starts the clip named stateName from its first frame. A state the collection has no clip
    /// for, or a layer with no collection, keeps what it shows.
    /// </summary>
    public void SetState(string stateName)
    {
        if (animationCollection == null)
            return;

        SpritesheetAnimation animation;
        if (!animationCollection.animationClips.TryGetValue(stateName, out animation))
            return;

        currentAnimation = animation;
        currentFrame = 0;
        frameTimer = 0;
        ShowFrame();
    }

    void Update()
    {
        if (currentAnimation == null || currentAnimation.framesPerSecond <= 0)
            return;

        frameTimer += Time.deltaTime * GameManager.instance.gameSpeedMultiplier;
        float frameDuration = 1f / currentAnimation.framesPerSecond;
        if (frameTimer < frameDuration)
            return;

        while (frameTimer >= frameDuration)
        {
            frameTimer -= frameDuration;
            if (currentFrame + 1 < currentAnimation.keyFrames.Length)
                currentFrame++;
            else if (currentAnimation.loopAnimation)
                currentFrame = 0;
        }
        ShowFrame();
    }

    private void ShowFrame()
    {
        spriteRenderer.sprite = currentAnimation.keyFrames[currentFrame];
        if (spriteMask != null && currentAnimation.keyFramesMask != null)
            spriteMask.sprite = currentAnimation.keyFramesMask[currentFrame];
    }
}
