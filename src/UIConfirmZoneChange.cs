/// <summary>
/// Asks whether to seal the changes made on the tenure scroll; the answer goes back to it.
/// </summary>
public class UIConfirmZoneChange : UIYesNoDialogue
{
    public void Open(UIZoneTenure zoneTenure)
    {
        Open(zoneTenure, "ConfirmZoneChangeMessage");
    }

    protected override void Answer(bool changesConfirmed)
    {
        zoneTenure.OnConfirmZoneChangeDialogueResolved(changesConfirmed);
    }
}
