/// <summary>
/// Build menu transition: none, becoming visible, or becoming hidden.
/// </summary>
public enum BuildMenuAnimation
{
    None,
    HiddenToVisible,
    VisibleToHidden
}
