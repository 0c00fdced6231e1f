/// <summary>
/// Speech bubble animation phases: opening, idling while open, then closing.
/// </summary>
public enum SpeechBubbleAnimState
{
    opening,
    openIdle,
    closing
}
