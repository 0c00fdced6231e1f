/// <summary>
/// Three speech bubble icon names: Sleeping, Water and Bored.
/// </summary>
public enum SpeechBubbleIconName
{
    Sleeping,
    Water,
    Bored
}
