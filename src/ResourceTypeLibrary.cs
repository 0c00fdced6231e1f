/*
 * Maps each resource name to a broad resource type through one switch with grouped case labels.
 * Each name falls through to the return of its group, so a new resource needs a case label in the
 * right group. A name that is not listed logs an error and returns the enum value 0 instead of
 * throwing.
 */
using UnityEngine;

public static class ResourceTypeLibrary
{
    public static ResourceType GetResourceType(ResourceName name)
    {
        // Grouping follows the labels, not the names. GoldOre and GoldIngot are Material while
        // Gold is a Product, and Axe and Hammer are Equipment rather than Tool.
        switch (name)
        {
            // Food covers meals, raw crops and their seeds, fruit, eggs, and ingredients such as
            // Flour and Honey. For example, Barley and BarleySeeds both return Food.
            case ResourceName.NULL:
            case ResourceName.Bread:
            case ResourceName.Sausage:
            case ResourceName.Butter:
            case ResourceName.Cheese:
            case ResourceName.Meal:
            case ResourceName.GoodMeal:
            case ResourceName.ExcellentMeal:
            case ResourceName.Fish:
            case ResourceName.WheatSeeds:
            case ResourceName.BarleySeeds:
            case ResourceName.RyeSeeds:
            case ResourceName.OatSeeds:
            case ResourceName.Rice:
            case ResourceName.CornSeeds:
            case ResourceName.Potato:
            case ResourceName.Cabbage:
            case ResourceName.Hops:
            case ResourceName.Barley:
            case ResourceName.Wheat:
            case ResourceName.Oat:
            case ResourceName.Rye:
            case ResourceName.RiceStraw:
            case ResourceName.Corn:
            case ResourceName.Apples:
            case ResourceName.Pears:
            case ResourceName.Mushrooms:
            case ResourceName.Blueberries:
            case ResourceName.Grapes:
            case ResourceName.Parsnip:
            case ResourceName.Carrot:
            case ResourceName.Melon:
            case ResourceName.Egg:
            case ResourceName.Acorns:
            case ResourceName.Flour:
            case ResourceName.Honey:
                return ResourceType.Food;
                
            // Drink includes Milk and all three potions as well as the alcoholic drinks.
            case ResourceName.Beer:
            case ResourceName.Mead:
            case ResourceName.Wine:
            case ResourceName.Milk:
            case ResourceName.StaminaPotion:
            case ResourceName.HealthPotion:
            case ResourceName.MagicPotion:
                return ResourceType.Drink;
                
            // Product covers coin, worked building parts, written items, Keg and Cure.
            case ResourceName.Gold:
            case ResourceName.WoodPlank:
            case ResourceName.WoodRod:
            case ResourceName.StoneBlock:
            case ResourceName.StoneTile:
            case ResourceName.SteelPlate:
            case ResourceName.SteelRod:
            case ResourceName.Scroll:
            case ResourceName.Book:
            case ResourceName.Keg:
            case ResourceName.Cure:
                return ResourceType.Product;
                
            // Material covers raw, mined and partly processed goods, from Hide and Wood through
            // ores, ingots, yarn and paper to bricks.
            case ResourceName.Hide:
            case ResourceName.Leather:
            case ResourceName.Straw:
            case ResourceName.Herbs:
            case ResourceName.Coal:
            case ResourceName.Wood:
            case ResourceName.RawStone:
            case ResourceName.Clay:
            case ResourceName.Glass:
            case ResourceName.IronOre:
            case ResourceName.BronzeOre:
            case ResourceName.SilverOre:
            case ResourceName.GoldOre:
            case ResourceName.BronzeIngot:
            case ResourceName.SilverIngot:
            case ResourceName.GoldIngot:
            case ResourceName.Wool:
            case ResourceName.Yarn:
            case ResourceName.Silk:
            case ResourceName.Rag:
            case ResourceName.Paper:
            case ResourceName.Limestone:
            case ResourceName.Quicklime:
            case ResourceName.LimeTile:
            case ResourceName.Brick:
                return ResourceType.Material;  
            // Tool covers the work tools plus Rope.
            case ResourceName.Pickaxe:
            case ResourceName.Scythe:
            case ResourceName.Flail:
            case ResourceName.Rake:
            case ResourceName.Shovel:
            case ResourceName.Knife:
            case ResourceName.Rope:
                return ResourceType.Tool;
            // Equipment covers clothing, armour, shields and weapons.
            case ResourceName.Clothes:
            case ResourceName.FineClothes:
            case ResourceName.LeatherArmor:
            case ResourceName.Crossbow:
            case ResourceName.Bow:
            case ResourceName.ChainMail:
            case ResourceName.PlateArmour:
            case ResourceName.SteelShield:
            case ResourceName.LeatherShield:
            case ResourceName.HeavyLeatherArmor:
            case ResourceName.Axe:
            case ResourceName.Hammer:
            case ResourceName.Spear:
            case ResourceName.Sword:
            case ResourceName.Helmet:
                return ResourceType.Equipment;
            default:
                Debug.LogError("ResourceName not listed in type library");
                // The literal 0 converts to the ResourceType member whose value is 0. Callers
                // therefore get an ordinary type here, and only the log marks that the name was
                // not found.
                return 0;
        }
    }
}
