/*
 * Holds lookup tables for every resource, giving its category, weight, icon and the storage types
 * that accept it, and builds Resource and Inventory objects from them. The constructor fills the
 * four tables in turn. After that, CreateResource reads one entry for a name from each table, and
 * CreateInventory calls CreateResource for every resource its inventory type accepts. Types and
 * weights are listed by hand, and icons are found by name in the Resources folder. The two
 * inventory tables are filled in both directions from one list per storage type. No method shown
 * writes to the tables after construction.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ResourceFactory
{
    /// <summary>
    /// Category of each resource, filled by hand. A ResourceName missing here makes CreateResource
    /// throw KeyNotFoundException for that name.
    /// </summary>
    private Dictionary<ResourceName, ResourceType> resourceTypeLib;

    /// <summary>
    /// Weight per resource, also listed by hand. It must hold the same names as resourceTypeLib,
    /// because CreateResource indexes both with one name.
    /// </summary>
    private Dictionary<ResourceName, float> resourceWeightLib;

    /// <summary>
    /// Icon per resource. It holds only the resources whose IR_-prefixed sprite was found, so it
    /// can have fewer keys than the enum.
    /// </summary>
    private Dictionary<ResourceName, Sprite> resourceSpriteLib;

    /// <summary>
    /// Storage types that accept each resource. Every ResourceName has a list here, and the list
    /// may be empty.
    /// </summary>
    private Dictionary<ResourceName, List<InventoryType>> resourceInventoryLib;
    /// <summary>
    /// Reverse of resourceInventoryLib: the resources accepted by each storage type. NPC and Player
    /// have no entry here; CreateInventory gives them every resource instead.
    /// </summary>
    private Dictionary<InventoryType, List<ResourceName>> inventoryResourceLib;

    public ResourceFactory()
    {
        // None of the builders reads another table, so their order does not matter. All four must
        // finish before CreateResource or CreateInventory can succeed.
        CreateResourceTypeLib();
        CreateResourceWeightLib();
        CreateResourceSpriteLib();
        CreateInventoryLib();
    }

    /// <summary>
    /// Gives each resource one ResourceType, which becomes the category of every Resource that
    /// CreateResource builds for it.
    /// </summary>
    private void CreateResourceTypeLib()
    {
        // Each ResourceName may be added only once, because Dictionary.Add throws
        // ArgumentException on a repeated key. A name left out here fails later in CreateResource
        // instead.
        resourceTypeLib = new Dictionary<ResourceName, ResourceType>();

        // Drinks //

        resourceTypeLib.Add(ResourceName.Beer, ResourceType.Drink);

        // Seven resources map to Drink: Beer, the three potions, Mead, Milk and Wine.
        resourceTypeLib.Add(ResourceName.HealthPotion, ResourceType.Drink);
        resourceTypeLib.Add(ResourceName.MagicPotion, ResourceType.Drink);
        resourceTypeLib.Add(ResourceName.Mead, ResourceType.Drink);
        resourceTypeLib.Add(ResourceName.Milk, ResourceType.Drink);
        resourceTypeLib.Add(ResourceName.StaminaPotion, ResourceType.Drink);

        resourceTypeLib.Add(ResourceName.Wine, ResourceType.Drink);

        // Equipment //

        resourceTypeLib.Add(ResourceName.Bow, ResourceType.Equipment);
        resourceTypeLib.Add(ResourceName.Clothes, ResourceType.Equipment);
        resourceTypeLib.Add(ResourceName.Crossbow, ResourceType.Equipment);
        resourceTypeLib.Add(ResourceName.FineClothes, ResourceType.Equipment);
        resourceTypeLib.Add(ResourceName.HeavyLeatherArmor, ResourceType.Equipment);
        resourceTypeLib.Add(ResourceName.Helmet, ResourceType.Equipment);
        resourceTypeLib.Add(ResourceName.ChainMail, ResourceType.Equipment);
        resourceTypeLib.Add(ResourceName.Jewelery, ResourceType.Equipment);
        resourceTypeLib.Add(ResourceName.LeatherArmor, ResourceType.Equipment);
        resourceTypeLib.Add(ResourceName.LeatherShield, ResourceType.Equipment);
        resourceTypeLib.Add(ResourceName.PlateArmour, ResourceType.Equipment);
        resourceTypeLib.Add(ResourceName.Spear, ResourceType.Equipment);
        resourceTypeLib.Add(ResourceName.SteelShield, ResourceType.Equipment);
        resourceTypeLib.Add(ResourceName.Sword, ResourceType.Equipment);
        resourceTypeLib.Add(ResourceName.Warhammer, ResourceType.Equipment);

        // Food //

        resourceTypeLib.Add(ResourceName.Acorns, ResourceType.Food);
        resourceTypeLib.Add(ResourceName.Apples, ResourceType.Food);
        resourceTypeLib.Add(ResourceName.Barley, ResourceType.Food);
        resourceTypeLib.Add(ResourceName.Blueberries, ResourceType.Food);

        resourceTypeLib.Add(ResourceName.Bread, ResourceType.Food);
        resourceTypeLib.Add(ResourceName.Butter, ResourceType.Food);
        resourceTypeLib.Add(ResourceName.Cabbage, ResourceType.Food);
        resourceTypeLib.Add(ResourceName.Carrot, ResourceType.Food);
        resourceTypeLib.Add(ResourceName.Corn, ResourceType.Food);

        resourceTypeLib.Add(ResourceName.Egg, ResourceType.Food);

        resourceTypeLib.Add(ResourceName.ExcellentMeal, ResourceType.Food);

        resourceTypeLib.Add(ResourceName.Fish, ResourceType.Food);
        resourceTypeLib.Add(ResourceName.Flour, ResourceType.Food);

        resourceTypeLib.Add(ResourceName.GoodMeal, ResourceType.Food);
        resourceTypeLib.Add(ResourceName.Grain, ResourceType.Food);

        resourceTypeLib.Add(ResourceName.Grapes, ResourceType.Food);

        resourceTypeLib.Add(ResourceName.Honey, ResourceType.Food);
        resourceTypeLib.Add(ResourceName.Hops, ResourceType.Food);

        resourceTypeLib.Add(ResourceName.Cheese, ResourceType.Food);

        resourceTypeLib.Add(ResourceName.Meal, ResourceType.Food);
        resourceTypeLib.Add(ResourceName.Meat, ResourceType.Food);
        resourceTypeLib.Add(ResourceName.Melon, ResourceType.Food);
        resourceTypeLib.Add(ResourceName.Mushrooms, ResourceType.Food);
        resourceTypeLib.Add(ResourceName.Oat, ResourceType.Food);
        resourceTypeLib.Add(ResourceName.Parsnip, ResourceType.Food);
        resourceTypeLib.Add(ResourceName.Pears, ResourceType.Food);
        resourceTypeLib.Add(ResourceName.Potato, ResourceType.Food);
        resourceTypeLib.Add(ResourceName.Rice, ResourceType.Food);
        resourceTypeLib.Add(ResourceName.RiceStraw, ResourceType.Food);
        resourceTypeLib.Add(ResourceName.Rye, ResourceType.Food);

        resourceTypeLib.Add(ResourceName.Sausage, ResourceType.Food);

        resourceTypeLib.Add(ResourceName.Wheat, ResourceType.Food);

        // Material //

        resourceTypeLib.Add(ResourceName.Art, ResourceType.Material);
        resourceTypeLib.Add(ResourceName.Book, ResourceType.Material);
        resourceTypeLib.Add(ResourceName.Brick, ResourceType.Material);

        resourceTypeLib.Add(ResourceName.BronzeIngot, ResourceType.Material);
        resourceTypeLib.Add(ResourceName.BronzeOre, ResourceType.Material);
        resourceTypeLib.Add(ResourceName.BronzeStatue, ResourceType.Material);

        resourceTypeLib.Add(ResourceName.Clay, ResourceType.Material);
        resourceTypeLib.Add(ResourceName.Coal, ResourceType.Material);

        resourceTypeLib.Add(ResourceName.Cure, ResourceType.Material);

        resourceTypeLib.Add(ResourceName.Glass, ResourceType.Material);

        resourceTypeLib.Add(ResourceName.GoldCoins, ResourceType.Material);
        resourceTypeLib.Add(ResourceName.GoldIngot, ResourceType.Material);
        resourceTypeLib.Add(ResourceName.GoldOre, ResourceType.Material);
        resourceTypeLib.Add(ResourceName.GoldStatue, ResourceType.Material);

        resourceTypeLib.Add(ResourceName.Herbs, ResourceType.Material);
        resourceTypeLib.Add(ResourceName.Hide, ResourceType.Material);
        resourceTypeLib.Add(ResourceName.HorseSaddle, ResourceType.Material);
        resourceTypeLib.Add(ResourceName.Horseshoe, ResourceType.Material);
        resourceTypeLib.Add(ResourceName.IronOre, ResourceType.Material);
        resourceTypeLib.Add(ResourceName.Leather, ResourceType.Material);

        resourceTypeLib.Add(ResourceName.LimestoneTile, ResourceType.Material);
        resourceTypeLib.Add(ResourceName.Limestone, ResourceType.Material);
        resourceTypeLib.Add(ResourceName.LimestoneBlock, ResourceType.Material);

        resourceTypeLib.Add(ResourceName.Paper, ResourceType.Material);
        resourceTypeLib.Add(ResourceName.Rag, ResourceType.Material);
        resourceTypeLib.Add(ResourceName.RawStone, ResourceType.Material);
        resourceTypeLib.Add(ResourceName.Sand, ResourceType.Material);
        resourceTypeLib.Add(ResourceName.Scroll, ResourceType.Material);
        resourceTypeLib.Add(ResourceName.Silk, ResourceType.Material);

        resourceTypeLib.Add(ResourceName.SilverIngot, ResourceType.Material);
        resourceTypeLib.Add(ResourceName.SilverOre, ResourceType.Material);
        resourceTypeLib.Add(ResourceName.SilverStatue, ResourceType.Material);

        resourceTypeLib.Add(ResourceName.SteelIngot, ResourceType.Material);
        resourceTypeLib.Add(ResourceName.SteelPlate, ResourceType.Material);
        resourceTypeLib.Add(ResourceName.SteelRod, ResourceType.Material);

        resourceTypeLib.Add(ResourceName.StoneBlock, ResourceType.Material);
        resourceTypeLib.Add(ResourceName.StoneStatue, ResourceType.Material);
        resourceTypeLib.Add(ResourceName.StoneTile, ResourceType.Material);

        resourceTypeLib.Add(ResourceName.Straw, ResourceType.Material);

        resourceTypeLib.Add(ResourceName.Wood, ResourceType.Material);
        resourceTypeLib.Add(ResourceName.WoodPlank, ResourceType.Material);
        resourceTypeLib.Add(ResourceName.WoodRod, ResourceType.Material);

        resourceTypeLib.Add(ResourceName.Wool, ResourceType.Material);
        resourceTypeLib.Add(ResourceName.Yarn, ResourceType.Material);

        // Tools //

        resourceTypeLib.Add(ResourceName.Axe, ResourceType.Tool);
        // Ten resources map to Tool, from Axe to Saw.
        resourceTypeLib.Add(ResourceName.Flail, ResourceType.Tool);
        resourceTypeLib.Add(ResourceName.Hammer, ResourceType.Tool);
        resourceTypeLib.Add(ResourceName.Knife, ResourceType.Tool);
        resourceTypeLib.Add(ResourceName.Pickaxe, ResourceType.Tool);
        resourceTypeLib.Add(ResourceName.Rake, ResourceType.Tool);
        resourceTypeLib.Add(ResourceName.Rope, ResourceType.Tool);
        resourceTypeLib.Add(ResourceName.Scythe, ResourceType.Tool);
        resourceTypeLib.Add(ResourceName.Shovel, ResourceType.Tool);
        resourceTypeLib.Add(ResourceName.Saw, ResourceType.Tool);
    }

    /// <summary>
    /// Holds a float weight per resource, covering the same names as resourceTypeLib. The headings
    /// group entries the same way as in that table.
    /// </summary>
    private void CreateResourceWeightLib()
    {
        resourceWeightLib = new Dictionary<ResourceName, float>();

        // Drinks //

        resourceWeightLib.Add(ResourceName.Beer, .5f);

        resourceWeightLib.Add(ResourceName.HealthPotion, .5f);
        resourceWeightLib.Add(ResourceName.MagicPotion, .5f);
        resourceWeightLib.Add(ResourceName.Mead, .5f);
        resourceWeightLib.Add(ResourceName.Milk, .5f);
        resourceWeightLib.Add(ResourceName.StaminaPotion, .5f);

        resourceWeightLib.Add(ResourceName.Wine, .5f);

        // Equipment //

        resourceWeightLib.Add(ResourceName.Bow, .3f);
        resourceWeightLib.Add(ResourceName.Clothes, .2f);
        // Whole-number literals convert implicitly to float, so Crossbow is stored as 2.0.
        resourceWeightLib.Add(ResourceName.Crossbow, 2);
        resourceWeightLib.Add(ResourceName.FineClothes, .2f);
        resourceWeightLib.Add(ResourceName.HeavyLeatherArmor, 25);
        resourceWeightLib.Add(ResourceName.Helmet, 3);
        resourceWeightLib.Add(ResourceName.ChainMail, 35);
        resourceWeightLib.Add(ResourceName.Jewelery, .1f);
        resourceWeightLib.Add(ResourceName.LeatherArmor, 15);
        resourceWeightLib.Add(ResourceName.LeatherShield, 10);
        // PlateArmour has the largest weight in the table, 60.
        resourceWeightLib.Add(ResourceName.PlateArmour, 60);
        resourceWeightLib.Add(ResourceName.Spear, 5);
        resourceWeightLib.Add(ResourceName.SteelShield, 15);
        resourceWeightLib.Add(ResourceName.Sword, 10);
        resourceWeightLib.Add(ResourceName.Warhammer, 25);

        // Food //

        resourceWeightLib.Add(ResourceName.Acorns, .1f);
        resourceWeightLib.Add(ResourceName.Apples, .1f);

        resourceWeightLib.Add(ResourceName.Barley, 1);

        resourceWeightLib.Add(ResourceName.Blueberries, .2f);
        resourceWeightLib.Add(ResourceName.Bread, .5f);
        resourceWeightLib.Add(ResourceName.Butter, .2f);

        resourceWeightLib.Add(ResourceName.Cabbage, .3f);
        resourceWeightLib.Add(ResourceName.Carrot, .2f);

        resourceWeightLib.Add(ResourceName.Corn, .1f);
        resourceWeightLib.Add(ResourceName.Egg, .05f);

        resourceWeightLib.Add(ResourceName.ExcellentMeal, .5f);

        resourceWeightLib.Add(ResourceName.Fish, .2f);
        resourceWeightLib.Add(ResourceName.Flour, 1);

        resourceWeightLib.Add(ResourceName.GoodMeal, .5f);
        resourceWeightLib.Add(ResourceName.Grain, 1);

        resourceWeightLib.Add(ResourceName.Grapes, .2f);

        resourceWeightLib.Add(ResourceName.Honey, .3f);
        resourceWeightLib.Add(ResourceName.Hops, .5f);

        resourceWeightLib.Add(ResourceName.Cheese, .5f);

        resourceWeightLib.Add(ResourceName.Meal, .5f);
        resourceWeightLib.Add(ResourceName.Meat, .5f);
        resourceWeightLib.Add(ResourceName.Melon, .5f);
        resourceWeightLib.Add(ResourceName.Mushrooms, .2f);
        resourceWeightLib.Add(ResourceName.Oat, 1f);
        resourceWeightLib.Add(ResourceName.Parsnip, .2f);
        resourceWeightLib.Add(ResourceName.Pears, .1f);
        resourceWeightLib.Add(ResourceName.Potato, .2f);
        resourceWeightLib.Add(ResourceName.Rice, 1);
        resourceWeightLib.Add(ResourceName.RiceStraw, 1);
        resourceWeightLib.Add(ResourceName.Rye, 1);

        resourceWeightLib.Add(ResourceName.Sausage, .2f);

        resourceWeightLib.Add(ResourceName.Wheat, 1);

        // Material //

        resourceWeightLib.Add(ResourceName.Art, .3f);
        resourceWeightLib.Add(ResourceName.Book, .2f);
        resourceWeightLib.Add(ResourceName.Brick, .1f);

        resourceWeightLib.Add(ResourceName.BronzeIngot, .5f);
        resourceWeightLib.Add(ResourceName.BronzeOre, 1);
        resourceWeightLib.Add(ResourceName.BronzeStatue, 15);

        resourceWeightLib.Add(ResourceName.Clay, .2f);
        resourceWeightLib.Add(ResourceName.Coal, .2f);

        resourceWeightLib.Add(ResourceName.Cure, .5f);

        resourceWeightLib.Add(ResourceName.Glass, .1f);

        // GoldCoins is the only resource given weight 0.
        resourceWeightLib.Add(ResourceName.GoldCoins, 0);
        resourceWeightLib.Add(ResourceName.GoldIngot, .5f);
        resourceWeightLib.Add(ResourceName.GoldOre, 1);
        resourceWeightLib.Add(ResourceName.GoldStatue, 15);

        resourceWeightLib.Add(ResourceName.Herbs, .1f);

        resourceWeightLib.Add(ResourceName.Hide, 3);
        resourceWeightLib.Add(ResourceName.HorseSaddle, 8);
        resourceWeightLib.Add(ResourceName.Horseshoe, .5f);

        resourceWeightLib.Add(ResourceName.IronOre, 1);

        resourceWeightLib.Add(ResourceName.Leather, 3);

        resourceWeightLib.Add(ResourceName.LimestoneTile, 3);
        resourceWeightLib.Add(ResourceName.Limestone, 8);
        resourceWeightLib.Add(ResourceName.LimestoneBlock, 5);

        // Paper and Scroll share the smallest positive weight, 0.01.
        resourceWeightLib.Add(ResourceName.Paper, .01f);

        resourceWeightLib.Add(ResourceName.Rag, 2);
        resourceWeightLib.Add(ResourceName.RawStone, 10);
        resourceWeightLib.Add(ResourceName.Sand, 1);
        resourceWeightLib.Add(ResourceName.Scroll, .01f);
        resourceWeightLib.Add(ResourceName.Silk, .2f);

        resourceWeightLib.Add(ResourceName.SilverIngot, .5f);
        resourceWeightLib.Add(ResourceName.SilverOre, 1);
        resourceWeightLib.Add(ResourceName.SilverStatue, 15);

        resourceWeightLib.Add(ResourceName.SteelIngot, .5f);
        resourceWeightLib.Add(ResourceName.SteelPlate, 1);
        resourceWeightLib.Add(ResourceName.SteelRod, .3f);

        resourceWeightLib.Add(ResourceName.StoneBlock, 5);
        resourceWeightLib.Add(ResourceName.StoneStatue, 30);
        resourceWeightLib.Add(ResourceName.StoneTile, 3);

        resourceWeightLib.Add(ResourceName.Straw, 1);

        resourceWeightLib.Add(ResourceName.Wood, 10);
        resourceWeightLib.Add(ResourceName.WoodPlank, 3);
        resourceWeightLib.Add(ResourceName.WoodRod, .5f);

        resourceWeightLib.Add(ResourceName.Wool, .3f);
        resourceWeightLib.Add(ResourceName.Yarn, .3f);

        // Tools //

        resourceWeightLib.Add(ResourceName.Axe, 6);
        resourceWeightLib.Add(ResourceName.Flail, 8);
        resourceWeightLib.Add(ResourceName.Hammer, 4);
        resourceWeightLib.Add(ResourceName.Knife, 2);
        resourceWeightLib.Add(ResourceName.Pickaxe, 6);
        resourceWeightLib.Add(ResourceName.Rake, 2);
        resourceWeightLib.Add(ResourceName.Rope, .5f);
        resourceWeightLib.Add(ResourceName.Scythe, 2);
        resourceWeightLib.Add(ResourceName.Shovel, 2);
        resourceWeightLib.Add(ResourceName.Saw, 3);
    }

    /// <summary>
    /// Uses the same name lookup as the profession icons but with the prefix IR_. For example, for
    /// ResourceName.Wood the loop looks for a sprite named exactly IR_Wood.
    /// </summary>
    private void CreateResourceSpriteLib()
    {
        resourceSpriteLib = new Dictionary<ResourceName, Sprite>();

        foreach (ResourceName resource in Enum.GetValues(typeof(ResourceName)))
        {
            // The icon folder is loaded again for each resource and scanned in order. The first
            // sprite whose name matches exactly is used.
            Sprite[] icons = Resources.LoadAll<Sprite>("Sprites/UI/Icons");
            string fileName = "IR_" + resource.ToString();

            Sprite icon = null;
            foreach (Sprite sprite in icons)
            {
                if (sprite.name == fileName)
                {
                    icon = sprite;
                    break;
                }
            }

            // A missing sprite only logs an error and leaves the resource out of
            // resourceSpriteLib. CreateResource and GetResourceIcon then throw
            // KeyNotFoundException for it, and so does CreateInventory for any storage type whose
            // list includes it.
            if (icon == null)
            {
                Debug.LogError("Sprite for resource " + fileName + " is missing");
            }
            else
            {
                resourceSpriteLib.Add(resource, icon);
            }
        }
    }

    /// <summary>
    /// Builds both directions of the resource-to-storage relation from one hand-written list per
    /// storage type.
    /// </summary>
    private void CreateInventoryLib()
    {
        // The seeding loop below must run before the blocks, because each block appends to
        // resourceInventoryLib[name], and that indexer throws for a key that was never added.
        resourceInventoryLib = new Dictionary<ResourceName, List<InventoryType>>();
        inventoryResourceLib = new Dictionary<InventoryType, List<ResourceName>>();

        foreach (ResourceName resource in Enum.GetValues(typeof(ResourceName)))
        {
            // this way we ensure that all resources are initialised
            // even the ones we don't add down below
            resourceInventoryLib.Add(resource, new List<InventoryType>());
        }

        // Chest Inventory

        List<ResourceName> names = new List<ResourceName>();

        // Each block builds a list for one storage type and stores it in inventoryResourceLib. It
        // then appends that type to the entry of every listed resource in resourceInventoryLib. A
        // name repeated within one block would appear twice in the list and would get the type
        // twice.
        names.Add(ResourceName.HealthPotion);
        names.Add(ResourceName.MagicPotion);
        names.Add(ResourceName.Mead);
        names.Add(ResourceName.StaminaPotion);
        names.Add(ResourceName.Wine);

        names.Add(ResourceName.Bow);
        names.Add(ResourceName.Clothes);
        names.Add(ResourceName.Crossbow);
        names.Add(ResourceName.FineClothes);
        names.Add(ResourceName.HeavyLeatherArmor);
        names.Add(ResourceName.Helmet);
        names.Add(ResourceName.ChainMail);
        names.Add(ResourceName.Jewelery);
        names.Add(ResourceName.LeatherArmor);
        names.Add(ResourceName.LeatherShield);
        names.Add(ResourceName.PlateArmour);
        names.Add(ResourceName.SteelShield);
        names.Add(ResourceName.Sword);
        names.Add(ResourceName.Warhammer);

        names.Add(ResourceName.Honey);
        names.Add(ResourceName.Cheese);

        names.Add(ResourceName.Art);
        names.Add(ResourceName.Book);
        names.Add(ResourceName.Cure);
        names.Add(ResourceName.GoldCoins);
        names.Add(ResourceName.Herbs);
        names.Add(ResourceName.Hide);
        names.Add(ResourceName.HorseSaddle);
        names.Add(ResourceName.Horseshoe);
        names.Add(ResourceName.Leather);
        names.Add(ResourceName.Paper);
        names.Add(ResourceName.Scroll);
        names.Add(ResourceName.Silk);
        names.Add(ResourceName.SteelPlate);
        names.Add(ResourceName.SteelRod);
        names.Add(ResourceName.Yarn);

        names.Add(ResourceName.Knife);
        names.Add(ResourceName.Rope);

        // Dictionary.Add stores this list object itself. CreateInventory later iterates this same
        // object for Chest.
        inventoryResourceLib.Add(InventoryType.Chest, names);

        foreach (ResourceName name in names)
        {
            // A resource can belong to several types. For example, Mead ends with the list [Chest,
            // Regal, Cask], in the order the blocks run.
            resourceInventoryLib[name].Add(InventoryType.Chest);
        }
        
        // Regal Inventory

        names = new List<ResourceName>();

        // Regal mostly takes drinks and prepared food, plus a few items that also appear in Chest,
        // such as Helmet, Jewelery, Book, Cure, HorseSaddle and Knife.
        names.Add(ResourceName.Beer);
        names.Add(ResourceName.HealthPotion);
        names.Add(ResourceName.MagicPotion);
        names.Add(ResourceName.Mead);
        names.Add(ResourceName.Milk);
        names.Add(ResourceName.StaminaPotion);
        names.Add(ResourceName.Wine);

        names.Add(ResourceName.Helmet);

        names.Add(ResourceName.Jewelery);

        names.Add(ResourceName.Bread);
        names.Add(ResourceName.Butter);

        names.Add(ResourceName.Egg);

        names.Add(ResourceName.ExcellentMeal);

        names.Add(ResourceName.GoodMeal);
        names.Add(ResourceName.Honey);

        names.Add(ResourceName.Cheese);

        names.Add(ResourceName.Meal);
        names.Add(ResourceName.Meat);

        names.Add(ResourceName.Mushrooms);

        names.Add(ResourceName.Sausage);

        names.Add(ResourceName.Book);
        names.Add(ResourceName.Cure);
        names.Add(ResourceName.HorseSaddle);

        names.Add(ResourceName.WoodPlank);

        names.Add(ResourceName.Knife);

        inventoryResourceLib.Add(InventoryType.Regal, names);

        foreach (ResourceName name in names)
        {
            // Resources listed in both Chest and Regal, such as Honey or Knife, now hold [Chest,
            // Regal].
            resourceInventoryLib[name].Add(InventoryType.Regal);
        }
       
        // Bag Inventory

        names = new List<ResourceName>();

        // Bag takes loose goods: grains, Flour, Hops, Acorns, Apples, Sand and Straw.
        names.Add(ResourceName.Acorns);
        names.Add(ResourceName.Apples);
        names.Add(ResourceName.Barley);
        names.Add(ResourceName.Flour);
        names.Add(ResourceName.Grain);
        names.Add(ResourceName.Hops);
        names.Add(ResourceName.Oat);
        names.Add(ResourceName.Rice);
        names.Add(ResourceName.RiceStraw);
        names.Add(ResourceName.Rye);
        names.Add(ResourceName.Wheat);

        names.Add(ResourceName.Sand);
        names.Add(ResourceName.Straw);

        inventoryResourceLib.Add(InventoryType.Bag, names);

        foreach (ResourceName name in names)
        {
            resourceInventoryLib[name].Add(InventoryType.Bag);
        }

        // Barrel Inventory

        names = new List<ResourceName>();

        // Barrel mixes categories: some weapons, produce, ores, ingots and most tools.
        names.Add(ResourceName.Crossbow);
        names.Add(ResourceName.ChainMail);
        names.Add(ResourceName.Spear);
        names.Add(ResourceName.Sword);
        names.Add(ResourceName.Warhammer);

        names.Add(ResourceName.Apples);
        names.Add(ResourceName.Blueberries);
        names.Add(ResourceName.Cabbage);
        names.Add(ResourceName.Carrot);
        names.Add(ResourceName.Corn);
        names.Add(ResourceName.Fish);
        names.Add(ResourceName.Grapes);
        names.Add(ResourceName.Melon);
        names.Add(ResourceName.Parsnip);
        names.Add(ResourceName.Pears);
        names.Add(ResourceName.Potato);
        // Sausage is also in Regal, so its list becomes [Regal, Barrel].
        names.Add(ResourceName.Sausage);

        names.Add(ResourceName.BronzeIngot);
        names.Add(ResourceName.BronzeOre);
        names.Add(ResourceName.Clay);
        names.Add(ResourceName.Coal);
        names.Add(ResourceName.Glass);
        names.Add(ResourceName.GoldIngot);
        names.Add(ResourceName.GoldOre);
        names.Add(ResourceName.IronOre);
        names.Add(ResourceName.Rag);
        names.Add(ResourceName.SilverIngot);
        names.Add(ResourceName.SilverOre);
        names.Add(ResourceName.SteelIngot);
        names.Add(ResourceName.WoodRod);
        names.Add(ResourceName.Wool);

        names.Add(ResourceName.Axe);
        names.Add(ResourceName.Flail);
        names.Add(ResourceName.Hammer);
        names.Add(ResourceName.Pickaxe);
        names.Add(ResourceName.Rake);
        names.Add(ResourceName.Scythe);
        names.Add(ResourceName.Shovel);
        names.Add(ResourceName.Saw);

        inventoryResourceLib.Add(InventoryType.Barrel, names);

        foreach (ResourceName name in names)
        {
            resourceInventoryLib[name].Add(InventoryType.Barrel);
        }

        // Cask Inventory

        names = new List<ResourceName>();

        // Cask accepts only Beer, Mead and Wine, all three of which Regal also accepts.
        names.Add(ResourceName.Beer);
        names.Add(ResourceName.Mead);
        names.Add(ResourceName.Wine);

        inventoryResourceLib.Add(InventoryType.Cask, names);

        foreach (ResourceName name in names)
        {
            resourceInventoryLib[name].Add(InventoryType.Cask);
        }

        // Stone Inventory

        names = new List<ResourceName>();

        // The bronze, gold and silver statues appear in no block, so their resourceInventoryLib
        // lists stay empty.
        names.Add(ResourceName.Brick);
        names.Add(ResourceName.LimestoneTile);
        names.Add(ResourceName.Limestone);
        names.Add(ResourceName.LimestoneBlock);
        names.Add(ResourceName.RawStone);
        names.Add(ResourceName.StoneBlock);
        names.Add(ResourceName.StoneStatue);
        names.Add(ResourceName.StoneTile);

        inventoryResourceLib.Add(InventoryType.Stone, names);

        foreach (ResourceName name in names)
        {
            resourceInventoryLib[name].Add(InventoryType.Stone);
        }

        // Wood Inventory

        names = new List<ResourceName>();

        // Wood accepts only raw Wood. WoodPlank goes to Regal and WoodRod to Barrel.
        names.Add(ResourceName.Wood);

        inventoryResourceLib.Add(InventoryType.Wood, names);

        foreach (ResourceName name in names)
        {
            resourceInventoryLib[name].Add(InventoryType.Wood);
        }
    }

    /// <summary>
    /// Builds an inventory holding one Resource per name the given type accepts.
    /// </summary>
    public Inventory CreateInventory(InventoryType type)
    {
        Dictionary<ResourceName, Resource> lib = new Dictionary<ResourceName, Resource>();

        List<ResourceName> names;

        // NPC and Player have no entry in inventoryResourceLib, so their name list is built from
        // every ResourceName. This needs every enum value to have type, weight and sprite entries,
        // or CreateResource throws.
        if (type == InventoryType.NPC || type == InventoryType.Player)
        {
            names = new List<ResourceName>();
            foreach (ResourceName name in Enum.GetValues(typeof(ResourceName)))
            {
                names.Add(name);
            }
        } else
        {
            // Any other type must have an entry from CreateInventoryLib. Otherwise this indexer
            // throws KeyNotFoundException before the switch below is reached.
            names = inventoryResourceLib[type];
        }

        foreach (ResourceName name in names)
        {
            // Each Resource gets amount 0 and reserved 0 from CreateResource's defaults. For
            // example, Cask yields a map with exactly Beer, Mead and Wine, each at amount 0.
            lib.Add(name, CreateResource(name));
        }

        // The third Inventory argument is true for NPC, Chest and Barrel and false for the other
        // types.
        switch(type)
        {
            case InventoryType.Player:
                return new Inventory(InventoryType.Player, lib, false);
            case InventoryType.NPC:
                return new Inventory(InventoryType.NPC, lib, true);
            case InventoryType.Chest:
                return new Inventory(InventoryType.Chest, lib, true);
            case InventoryType.Regal:
                return new Inventory(InventoryType.Regal, lib, false);
            case InventoryType.Bag:
                return new Inventory(InventoryType.Bag, lib, false);
            case InventoryType.Barrel:
                return new Inventory(InventoryType.Barrel, lib, true);
            case InventoryType.Cask:
                return new Inventory(InventoryType.Cask, lib, false);
            case InventoryType.Stone:
                return new Inventory(InventoryType.Stone, lib, false);
            case InventoryType.Wood:
                return new Inventory(InventoryType.Wood, lib, false);
            // Every type that gets past the lookup above has a case here, so null is returned only
            // for a type that has an inventoryResourceLib entry but no case.
            default:
                return null;
        }
    }

    /// <summary>
    /// Looks up the same name in all four tables, and a name missing from any of them throws
    /// KeyNotFoundException. The inventory-type list passed on is the one stored in
    /// resourceInventoryLib; this method does not copy it.
    /// </summary>
    public Resource CreateResource(ResourceName name, int amount = 0, int reserved = 0)
    {
        return new Resource(name, resourceTypeLib[name], resourceSpriteLib[name], resourceWeightLib[name], resourceInventoryLib[name], amount, reserved);
    }

    /// <summary>
    /// Reads the same table as CreateResource, so it returns the same Sprite object that Resources
    /// built for this name were given.
    /// </summary>
    public Sprite GetResourceIcon(ResourceName name)
    {
        return resourceSpriteLib[name];
    }
}
