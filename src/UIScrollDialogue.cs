using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The scroll frame of a dialogue. It pops in rolled up (hidden to closed), unrolls (closed to
/// open), rolls up (open to closed) and pops out (closed to hidden), each step over animationTime
/// seconds. Once hidden it destroys its object, which closes the dialogue; reopen rolls up,
/// raises onScrollDialogueReopening so the content can be changed, and unrolls again.
/// </summary>
public class UIScrollDialogue : MonoBehaviour
{
    public RectTransform scrollTransform;
    public RectTransform scrollPaperTransform;
    private float animationTime = 0.25f;

    public UnityEvent onScrollDialogueReopening = new UnityEvent();

    private UIScrollAnimationState state = UIScrollAnimationState.hidden;
    private UIScrollAnimationState targetState = UIScrollAnimationState.hidden;
    private UIScrollAnimation currentAnimation = UIScrollAnimation.None;
    private bool reopening = false;
    private float timer;

    /// <summary>
    /// Shows the scroll from hidden and unrolls it.
    /// </summary>
    public void Render()
    {
        gameObject.SetActive(true);
        state = UIScrollAnimationState.hidden;
        currentAnimation = UIScrollAnimation.None;
        SetScrollScale(0);
        SetPaperScale(0);
        SetState(UIScrollAnimationState.open);
    }

    /// <summary>
    /// Sets where the scroll is heading; a running step finishes first, then the next step
    /// towards it starts.
    /// </summary>
    public void SetState(UIScrollAnimationState newState)
    {
        if (newState == UIScrollAnimationState.reopen)
        {
            reopening = true;
            targetState = UIScrollAnimationState.open;
        }
        else
        {
            targetState = newState;
        }

        if (currentAnimation == UIScrollAnimation.None)
            StartNextAnimation();
    }

    /// <summary>
    /// Real time, so the scroll also moves while the game is paused.
    /// </summary>
    void Update()
    {
        if (currentAnimation == UIScrollAnimation.None)
            return;

        timer += Time.deltaTime;
        float progress = Mathf.Clamp(timer / animationTime, 0f, 1f);

        switch (currentAnimation)
        {
            case UIScrollAnimation.HiddenToClosed:
                SetScrollScale(progress);
                break;
            case UIScrollAnimation.ClosedToOpen:
                SetPaperScale(progress);
                break;
            case UIScrollAnimation.OpenToClosed:
                SetPaperScale(1 - progress);
                break;
            case UIScrollAnimation.ClosedToHidden:
                SetScrollScale(1 - progress);
                break;
        }

        if (progress >= 1)
            FinishAnimation();
    }

    private void FinishAnimation()
    {
        switch (currentAnimation)
        {
            case UIScrollAnimation.HiddenToClosed:
            case UIScrollAnimation.OpenToClosed:
                state = UIScrollAnimationState.closed;
                break;
            case UIScrollAnimation.ClosedToOpen:
                state = UIScrollAnimationState.open;
                break;
            case UIScrollAnimation.ClosedToHidden:
                state = UIScrollAnimationState.hidden;
                break;
        }
        currentAnimation = UIScrollAnimation.None;

        if (state == UIScrollAnimationState.hidden)
        {
            Destroy(gameObject);
            return;
        }

        // The content is swapped while the scroll is rolled up.
        if (state == UIScrollAnimationState.closed && reopening)
        {
            reopening = false;
            onScrollDialogueReopening.Invoke();
        }

        StartNextAnimation();
    }

    private void StartNextAnimation()
    {
        switch (state)
        {
            case UIScrollAnimationState.hidden:
                if (targetState != UIScrollAnimationState.hidden)
                    StartAnimation(UIScrollAnimation.HiddenToClosed);
                break;
            case UIScrollAnimationState.closed:
                if (targetState == UIScrollAnimationState.open)
                {
                    SoundManager.instance.PlaySFX(SFXName.ScrollOpen);
                    StartAnimation(UIScrollAnimation.ClosedToOpen);
                }
                else if (targetState == UIScrollAnimationState.hidden)
                    StartAnimation(UIScrollAnimation.ClosedToHidden);
                break;
            case UIScrollAnimationState.open:
                if (targetState != UIScrollAnimationState.open || reopening)
                {
                    SoundManager.instance.PlaySFX(SFXName.ScrollClose);
                    StartAnimation(UIScrollAnimation.OpenToClosed);
                }
                break;
        }
    }

    private void StartAnimation(UIScrollAnimation animation)
    {
        currentAnimation = animation;
        timer = 0;
    }

    private void SetScrollScale(float scale)
    {
        scrollTransform.localScale = new Vector3(scale, scale, 1);
    }

    private void SetPaperScale(float scale)
    {
        scrollPaperTransform.localScale = new Vector3(1, scale, 1);
    }
}
