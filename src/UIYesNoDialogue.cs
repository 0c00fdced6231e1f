using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A yes/no question about the tenure scroll: the answer goes back to the scroll, then the
/// dialogue closes through UIManager.
/// </summary>
public abstract class UIYesNoDialogue : MonoBehaviour, IUIDialogue
{
    public Text messageText;
    public Button yesButton;
    public Text yesButtonText;
    public Button noButton;
    public Text noButtonText;

    protected UIZoneTenure zoneTenure;

    protected void Open(UIZoneTenure zoneTenure, string messageKey)
    {
        this.zoneTenure = zoneTenure;

        messageText.text = LocalizationManager.instance.GetUIText(messageKey);
        yesButtonText.text = LocalizationManager.instance.GetUIText("YesLabel");
        noButtonText.text = LocalizationManager.instance.GetUIText("NoLabel");

        yesButton.onClick.AddListener(() => OnAnswer(true));
        noButton.onClick.AddListener(() => OnAnswer(false));
    }

    /// <summary>
    /// Escape closes without an answer, which leaves the scroll as it is.
    /// </summary>
    public bool Close()
    {
        Destroy(gameObject);
        return true;
    }

    /// <summary>
    /// The scroll is answered first, as it may close itself, and this dialogue closes after it.
    /// </summary>
    private void OnAnswer(bool yes)
    {
        Answer(yes);
        UIManager.instance.CloseUIDialogue(this);
    }

    protected abstract void Answer(bool yes);
}
