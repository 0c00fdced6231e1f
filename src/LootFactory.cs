/*
 * Builds Loot objects from a LootName, pairing each name with a fixed weight and an icon sprite
 * and stamping it with a running ID. The constructor fills both lookup tables once. CreateLoot and
 * CreateLootFromResource then read those tables and advance the shared counter, so IDs are unique
 * within one factory instance. CreateLootFromResource maps a Resource to the LootName with
 * identical text and returns null when none matches.
 */
using System.Collections.Generic;
using UnityEngine;

//Create the items when index is call

public class LootFactory
{
    Dictionary<LootName, float> lootWeightLib;
    Dictionary<LootName, Sprite> lootSpriteLib;

    /// <summary>
    /// Next ID to hand out, starting at 0. Each call to either Create method uses one up, even when
    /// CreateLootFromResource then returns null.
    /// </summary>
    int lootIDCounter = 0;

    public LootFactory()
    {
        CreateLootWeightLib();
        CreateLootSpriteLib();
    }
    /// <summary>
    /// Weights are fixed per name. A LootName missing from this table makes CreateLoot throw on
    /// lootWeightLib[name].
    /// </summary>
    void CreateLootWeightLib()
    {
        lootWeightLib = new Dictionary<LootName, float>();

        lootWeightLib.Add(LootName.Bow, 0.3f);
        lootWeightLib.Add(LootName.Clothes, 0.2f);
        lootWeightLib.Add(LootName.Crossbow, 2f);
        lootWeightLib.Add(LootName.FineClothes, 0.2f);
        lootWeightLib.Add(LootName.HeavyLeatherArmor, 25.0f);
        lootWeightLib.Add(LootName.Helmet, 3.0f);
        lootWeightLib.Add(LootName.ChainMail, 35.0f);
        lootWeightLib.Add(LootName.Jewelery, 0.1f);
        lootWeightLib.Add(LootName.LeatherArmor, 15.0f);
        lootWeightLib.Add(LootName.LeatherShield, 10.0f);
        lootWeightLib.Add(LootName.PlateArmour, 60.0f);
        lootWeightLib.Add(LootName.Spear, 5.0f);
        lootWeightLib.Add(LootName.SteelShield, 15.0f);
        lootWeightLib.Add(LootName.Sword, 10.0f);
        lootWeightLib.Add(LootName.Warhammer, 25.0f);
        lootWeightLib.Add(LootName.Axe, 6.0f);
        lootWeightLib.Add(LootName.Flail, 8.0f);
        lootWeightLib.Add(LootName.Hammer, 4.0f);
        lootWeightLib.Add(LootName.Knife, 2.0f);
        lootWeightLib.Add(LootName.Pickaxe, 6.0f);
        lootWeightLib.Add(LootName.Rake, 2.0f);
        lootWeightLib.Add(LootName.Rope, 0.5f);
        lootWeightLib.Add(LootName.Scythe, 2.0f);
        lootWeightLib.Add(LootName.Shovel, 2.0f);
        lootWeightLib.Add(LootName.Saw, 3.0f);
    }
    void CreateLootSpriteLib()
    {
        lootSpriteLib = new Dictionary<LootName, Sprite>();
        Sprite lootSprite;
        string lootSpriteString;

        foreach (LootName x in System.Enum.GetValues(typeof(LootName)))
        {
            // Every sprite under a Resources folder's Sprites/UI/Icons is loaded and searched for
            // the name IR_ plus the enum name, so LootName.Sword looks for IR_Sword.
            Sprite[] resIcons = Resources.LoadAll<Sprite>("Sprites/UI/Icons");
            lootSpriteString = "IR_" + x.ToString();
            lootSprite = null;
            foreach (Sprite resIcon in resIcons)
            {
                if (resIcon.name == lootSpriteString)
                {
                    lootSprite = resIcon;
                    break;
                }
            }
            // A name without a sprite is logged and left out of lootSpriteLib, so a later
            // CreateLoot or GetLootIcon for it throws KeyNotFoundException.
            if (lootSprite == null)
            {
                Debug.LogError("Sprite for resource " + lootSpriteString + " is missing");
            }
            else
                lootSpriteLib.Add(x, lootSprite);
        }
    }

    public Loot CreateLoot(LootName name)
    {
        int id = lootIDCounter;
        lootIDCounter++;
        return new Loot(name, lootSpriteLib[name], lootWeightLib[name], id);
    }

    public Loot CreateLootFromResource(Resource fromResource)
    {
        int id = lootIDCounter;
        lootIDCounter++;

        LootName name = LootName.Bow;
        bool nameFound = false;
        // The resource's name is compared as text with each LootName, so a shared item must be
        // spelled identically in both.
        string inputResourceString = fromResource.name.ToString();

        //converting resource name to loot name - if not magically same
        foreach (LootName x in System.Enum.GetValues(typeof(LootName)))
        {
            if (inputResourceString == x.ToString())
            {
                name = x;
                nameFound = true;
            }
        }

        if (!nameFound)
        {
            Debug.LogError("Could not match ResourceName to LootName");
            return null;
        }
        return new Loot(name, lootSpriteLib[name], lootWeightLib[name], id);
    }

    public Sprite GetLootIcon(LootName name)
    {
        return lootSpriteLib[name];
    }
}
