using UnityEngine;

//Equipment that can be worn or carried and that has a durability
public class Loot
{
    public int id;
    public LootName name;
    public Sprite icon;

    public float weight;
    public float durability;
    public float maxDurability;

    public Loot(LootName name, Sprite icon, float weight, int id)
    {
        this.id = id;
        this.name = name;
        this.icon = icon;
        this.weight = weight;
        // Every new piece starts at full durability, whatever its name or weight.
        maxDurability = ECONOMY_GLOBALS.MAX_DURABILITY;
        durability = maxDurability;
    }
}
