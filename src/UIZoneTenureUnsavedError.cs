/// <summary>
/// Warns that the tenure scroll has unsaved changes and asks whether to discard them; the answer
/// goes back to the scroll. Escape keeps the changes.
/// </summary>
public class UIZoneTenureUnsavedError : UIYesNoDialogue
{
    public void Open(UIZoneTenure zoneTenure)
    {
        Open(zoneTenure, "ZoneUnsavedErrorMessage");
    }

    /// <summary>
    /// Yes discards the changes.
    /// </summary>
    protected override void Answer(bool changesAborted)
    {
        zoneTenure.OnZoneUnsavedErrorDialogueResolved(changesAborted);
    }
}
