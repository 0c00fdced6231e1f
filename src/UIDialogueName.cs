/// <summary>
/// Six dialogue names covering zone, NPC, inventory and ownership dialogs.
/// </summary>
public enum UIDialogueName
{
    ZoneTenure,
    NPCDetail,
    ConfirmZoneChange,
    ZoneUnsavedError,
    InventoryDetail,
    ConfirmOwnershipCancel
}
