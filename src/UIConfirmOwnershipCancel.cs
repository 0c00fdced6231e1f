using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Asks whether to take the zone away from its owner; yes cancels the ownership on the tenure
/// scroll.
/// </summary>
public class UIConfirmOwnershipCancel : MonoBehaviour, IUIDialogue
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

        messageText.text = LocalizationManager.instance.GetUIText("ConfirmOwnershipCancelMessage");
        yesButtonText.text = LocalizationManager.instance.GetUIText("YesLabel");
        noButtonText.text = LocalizationManager.instance.GetUIText("NoLabel");

        yesButton.onClick.AddListener(() => OnAnswer(true));
        noButton.onClick.AddListener(() => OnAnswer(false));
    }

    /// <summary>
    /// Escape closes without an answer, which keeps the owner.
    /// </summary>
    public bool Close()
    {
        Destroy(gameObject);
        return true;
    }

    private void OnAnswer(bool cancelOwnership)
    {
        if (cancelOwnership)
            zoneTenure.CancelOwnership();
        UIManager.instance.CloseUIDialogue(this);
    }
}
