using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Asks whether to seal the changes made on the tenure scroll; the answer goes back to it.
/// </summary>
public class UIConfirmZoneChange : MonoBehaviour, IUIDialogue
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

        messageText.text = LocalizationManager.instance.GetUIText("ConfirmZoneChangeMessage");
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

    private void OnAnswer(bool changesConfirmed)
    {
        zoneTenure.OnConfirmZoneChangeDialogueResolved(changesConfirmed);
        UIManager.instance.CloseUIDialogue(this);
    }
}
