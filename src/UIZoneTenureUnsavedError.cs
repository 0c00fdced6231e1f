using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Warns that the tenure scroll has unsaved changes and asks whether to discard them; the answer
/// goes back to the scroll.
/// </summary>
public class UIZoneTenureUnsavedError : MonoBehaviour, IUIDialogue
{
    public Text messageText;
    public Button yesButton;
    public Text yesButtonText;
    public Button noButton;
    public Text noButtonText;

    private UIZoneTenure zoneTenure;

    public void Open(UIZoneTenure zoneTenure)
    {
        this.zoneTenure = zoneTenure;

        messageText.text = LocalizationManager.instance.GetUIText("ZoneUnsavedErrorMessage");
        yesButtonText.text = LocalizationManager.instance.GetUIText("YesLabel");
        noButtonText.text = LocalizationManager.instance.GetUIText("NoLabel");

        yesButton.onClick.AddListener(() => OnAnswer(true));
        noButton.onClick.AddListener(() => OnAnswer(false));
    }

    /// <summary>
    /// Escape closes without an answer, which keeps the changes.
    /// </summary>
    public bool Close()
    {
        Destroy(gameObject);
        return true;
    }

    /// <summary>
    /// Yes discards the changes. The scroll is answered first, as it may close itself, and this
    /// dialogue closes after it.
    /// </summary>
    private void OnAnswer(bool changesAborted)
    {
        zoneTenure.OnZoneUnsavedErrorDialogueResolved(changesAborted);
        UIManager.instance.CloseUIDialogue(this);
    }
}
