/// <summary>
/// Twenty-five loot kinds: fifteen weapon, armor, clothing and jewelry entries, then ten more
/// starting at Axe, mostly tools.
/// </summary>
public enum LootName
{
    Bow,
    Clothes,
    Crossbow,
    FineClothes,
    HeavyLeatherArmor,
    Helmet,
    ChainMail,
    Jewelery,
    LeatherArmor,
    LeatherShield,
    PlateArmour,
    Spear,
    SteelShield,
    Sword,
    Warhammer,
    Axe,
    Flail,
    Hammer,
    Knife,
    Pickaxe,
    Rake,
    Rope,
    Scythe,
    Shovel,
    Saw
}
