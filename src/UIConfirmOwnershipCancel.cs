/// <summary>
/// Asks whether to take the zone away from its owner; yes cancels the ownership on the tenure
/// scroll, Escape keeps the owner.
/// </summary>
public class UIConfirmOwnershipCancel : UIYesNoDialogue
{
    public void Open(UIZoneTenure zoneTenure)
    {
        Open(zoneTenure, "ConfirmOwnershipCancelMessage");
    }

    protected override void Answer(bool cancelOwnership)
    {
        if (cancelOwnership)
            zoneTenure.CancelOwnership();
    }
}
