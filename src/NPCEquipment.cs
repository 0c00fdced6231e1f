/// <summary>
/// Holds one Loot per equipment slot, plus a flag for two-handed equipment.
/// </summary>
public struct NPCEquipment
{
    public Loot headEquipment;
    public Loot bodyEquipment;
    public Loot leftHandEquipment;
    public Loot rightHandEquipment;
    public Loot jewelryEquipment;
    public bool twoHandedEqupimentOn;
}
