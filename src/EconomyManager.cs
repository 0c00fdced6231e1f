/*
 * Persistent singleton that owns the player's inventory and the resource and loot factories. Awake
 * builds the factories and the inventory, and Start seeds the starting stock and sets matching
 * "has" plus resource-name flags in WorldManager's shared world states, adding more resources when
 * debugging is on. Gaining or spending resources updates the inventory and those flags, then
 * spawns one floating label per resource, stacked one unit apart upward. The remaining methods
 * pass calls straight through to the factories.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EconomyManager : MonoBehaviour
{
    public static EconomyManager instance = null;

    public Inventory playerInventory;
    public GameObject resourceSpentItem;

    ResourceFactory resourceFactory;
    LootFactory lootFactory;

    void Awake()
    {
        if (instance == null)
            instance = this;
        else if (instance != this)
            Destroy(gameObject);

        resourceFactory = new ResourceFactory();
        lootFactory = new LootFactory();

        // Created in Awake, so the inventory already exists when other objects run Start.
        playerInventory = resourceFactory.CreateInventory(InventoryType.Player);

        DontDestroyOnLoad(gameObject);
        DontDestroyOnLoad(instance);
    }

    void Start()
    {
        // Each seeded resource gets a flag below, with a key built the same way as "has" plus the
        // resource name in GainPlayerResources and SpendPlayerResources.
        playerInventory.AddResource(ResourceName.Wood, 100); 
        playerInventory.AddResource(ResourceName.WoodPlank, 100); 
        playerInventory.AddResource(ResourceName.StoneBlock, 100); 
        playerInventory.AddResource(ResourceName.Wool, 200); 
        playerInventory.AddResource(ResourceName.Silk, 10); 
        playerInventory.AddResource(ResourceName.Yarn, 10); 
        playerInventory.AddResource(ResourceName.Meal, 100);
 

        WorldManager.instance.sharedWorldStates["hasWood"] = true;
        WorldManager.instance.sharedWorldStates["hasWoodPlank"] = true;
        WorldManager.instance.sharedWorldStates["hasStoneBlock"] = true;
        WorldManager.instance.sharedWorldStates["hasWool"] = true;
        WorldManager.instance.sharedWorldStates["hasSilk"] = true;
        WorldManager.instance.sharedWorldStates["hasYarn"] = true;
        WorldManager.instance.sharedWorldStates["hasMeal"] = true;

        if (DebugConfig.DEBUG_ON)
        {
            playerInventory.AddResource(ResourceName.IronOre, 100);
            playerInventory.AddResource(ResourceName.SteelPlate, 100);
            playerInventory.AddResource(ResourceName.SteelIngot, 100);
            playerInventory.AddResource(ResourceName.Coal, 100);

            WorldManager.instance.sharedWorldStates["hasIronOre"] = true;
            WorldManager.instance.sharedWorldStates["hasSteelPlate"] = true;
            WorldManager.instance.sharedWorldStates["hasSteelIngot"] = true;
            WorldManager.instance.sharedWorldStates["hasCoal"] = true;
        }
    }

	/// <summary>
	/// Always returns true; an empty list changes nothing. Labels go at worldPosition raised by
	/// startingY plus the item's index, so three gains with startingY 1 land at y+1, y+2 and y+3.
	/// </summary>
	public bool GainPlayerResources(List<ResourceAmountPair> gains, Vector3 worldPosition, float startingY = 1f)
	{
		float posY = startingY;
		foreach (ResourceAmountPair gain in gains)
		{
			playerInventory.AddResource(gain.name, gain.amount);
			WorldManager.instance.sharedWorldStates["has"+gain.name.ToString()] = true;
			GameObject spentResourceItemObj = Instantiate(resourceSpentItem);
			Vector3 resourceSpentItemPosition = new Vector3(worldPosition.x, worldPosition.y+posY, worldPosition.z);
			spentResourceItemObj.GetComponent<UISpendingLabel>().SetResource(gain, resourceSpentItemPosition, false);
			posY++;
		}
		return true;
	}

    public bool SpendPlayerResources(List<ResourceAmountPair> costs, Vector3 worldPosition, float startingY = 1f)
    {
        float posY = startingY;
        // If the reservation fails, nothing is spent, no label appears and the method returns
        // false.
        if (playerInventory.ReserveResources(costs))
        {
            foreach (ResourceAmountPair cost in costs)
            {
                playerInventory.SpendResource(cost.name, cost.amount);
                
                // The flag is cleared only once the inventory no longer has any of that resource.
                if (!playerInventory.HasResource(cost.name))
                    WorldManager.instance.sharedWorldStates["has" + cost.name.ToString()] = false;

				GameObject spentResourceItemObj = Instantiate(resourceSpentItem);
				Vector3 resourceSpentItemPosition = new Vector3(worldPosition.x, worldPosition.y+posY, worldPosition.z);
				spentResourceItemObj.GetComponent<UISpendingLabel>().SetResource(cost, resourceSpentItemPosition);
                posY++;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// These pass-throughs rely on the factories made in Awake.
    /// </summary>
    public Inventory CreateInventory(InventoryType type)
    {
        return resourceFactory.CreateInventory(type);
    }

    public Resource CreateResource(ResourceName name, int amount = 0)
    {
        return resourceFactory.CreateResource(name, amount);
    }

    public Sprite GetResourceIcon(ResourceName name)
    {
        return resourceFactory.GetResourceIcon(name);
    }

    public Loot CreateLoot(LootName name)
    {
        return lootFactory.CreateLoot(name);
    }

    public Loot CreateLootFromResource(Resource resource)
    {
        return lootFactory.CreateLootFromResource(resource);
    }

    public Sprite GetLootIcon(LootName name)
    {
        return lootFactory.GetLootIcon(name);
    }
}
