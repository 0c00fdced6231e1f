using UnityEngine;

/// <summary>
/// Bubble over an NPC showing an icon for a while. It grows in (opening), stays (openIdle) and
/// shrinks away (closing), then hides its object. All times are game seconds, so the bubble
/// follows the game speed.
/// </summary>
public class SpeechBubble : MonoBehaviour
{
    public SpriteRenderer iconRenderer;
    private float openingTime = 60f;
    private float closingTime = 60f;

    private SpeechBubbleAnimState animState;
    private float openIdleTime;
    private float timer;

    /// <summary>
    /// Called by NPCFactory right after the bubble is created, while the NPC is still inactive:
    /// the bubble starts hidden.
    /// </summary>
    public void SetupSpeechBubble()
    {
        animState = SpeechBubbleAnimState.opening;
        SetScale(0);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows icon for time game seconds after the opening; a bubble already showing starts again
    /// with the new icon.
    /// </summary>
    public void OpenForATime(int time, Sprite icon)
    {
        iconRenderer.sprite = icon;
        openIdleTime = time;
        timer = 0;
        animState = SpeechBubbleAnimState.opening;
        SetScale(0);
        gameObject.SetActive(true);
    }

    void Update()
    {
        timer += GameManager.instance.GetGameTimeSecondsDelta();

        switch (animState)
        {
            case SpeechBubbleAnimState.opening:
                if (timer >= openingTime)
                {
                    SetScale(1);
                    timer = 0;
                    animState = SpeechBubbleAnimState.openIdle;
                }
                else
                    SetScale(timer / openingTime);
                break;

            case SpeechBubbleAnimState.openIdle:
                if (timer >= openIdleTime)
                {
                    timer = 0;
                    animState = SpeechBubbleAnimState.closing;
                }
                break;

            case SpeechBubbleAnimState.closing:
                if (timer >= closingTime)
                {
                    SetScale(0);
                    animState = SpeechBubbleAnimState.opening;
                    gameObject.SetActive(false);
                }
                else
                    SetScale(1 - timer / closingTime);
                break;
        }
    }

    private void SetScale(float scale)
    {
        transform.localScale = new Vector3(scale, scale, 1);
    }
}
