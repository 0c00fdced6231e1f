using System.Collections.Generic;

public class Inventory
{
    private InventoryType type;
    private Dictionary<ResourceName, Resource> resourceContent;
    private Dictionary<int, Loot> equipmentContent;
    private bool canHaveLoot;
    private float totalWeight;
    private float capacity;

    public Inventory(InventoryType type, Dictionary<ResourceName, Resource> resourceContent, bool canHaveLoot)
    {
        this.type = type;
        this.resourceContent = resourceContent;
        this.canHaveLoot = canHaveLoot;

        //Decide capacity depending on the type
        if (type == InventoryType.Player) capacity = 100000000000f;
        else capacity = 30f;

        equipmentContent = new Dictionary<int, Loot>();
    }

    public InventoryType GetType() { return type; }
    public Dictionary<ResourceName, Resource> GetResourceContent() { return resourceContent; }
    public Dictionary<int, Loot> GetLootContent() { return equipmentContent; }
    public float GetTotalWeight() { return totalWeight; }
    public float GetCapacity() { return capacity; }
    public bool CanHaveLoot() { return canHaveLoot; }

    //Resets capacity, you cannot change capacity is lower than the amount of resources you carry
    public bool SetCapacity(float newCapacity)
    {
        // Equal to the current weight is allowed: with 25 carried, SetCapacity(25) succeeds and
        // SetCapacity(20) is refused.
        if (totalWeight > newCapacity)  return false;
        else
        {
            capacity = newCapacity;
            return true;
        }
    }

    //Add loot (if there is room for it...)
    public bool AddLoot(Loot item)
    {
        // A duplicate id makes Dictionary.Add throw before totalWeight is raised, so the weight is
        // left unchanged.
        if (canHaveLoot && totalWeight + item.weight <= capacity)
        {
            equipmentContent.Add(item.id, item);
            totalWeight += item.weight;
            return true;
        }
        else return false;
    }

    //Does the inventory have this resource?
    public bool HasResource(ResourceName name)
    {
        if (resourceContent.ContainsKey(name))
        {
            // Reserved units still count as held; only an amount of zero reads as absent.
            if (resourceContent[name].amount != 0) return true;
            else return false;
        }
        else return false;
    }

    //Take this out of the inventory and send it
    public Loot TakeEquipment(int id)
    {
        if (canHaveLoot && equipmentContent.ContainsKey(id))
        {
            Loot temp = equipmentContent[id];
            equipmentContent.Remove(id);
            totalWeight -= temp.weight;
            return temp;
        }
        else return null;
    }

    //Add resource (if there is room for it...)
    public bool AddResource(ResourceName name, int amount)
    {
        if (resourceContent.ContainsKey(name))
        {
            // Only names already keyed in resourceContent are accepted. For example, 0.5 per unit
            // times 4 units adds 2 to the weight.
            if (resourceContent[name].weightPerUnit * amount + totalWeight <= capacity)
            {
                resourceContent[name].Gain(amount);
                totalWeight += resourceContent[name].weightPerUnit * amount;
                return true;
            }
            else return false;
        }
        else return false;
    }

    //Reserve multiple resources at once, if there is not enough resource, then nothing is reserved
    public bool ReserveResources(List<ResourceAmountPair> resourcesToReserve)
    {
        // Every pair is checked before anything is reserved, so a refusal leaves all reservations
        // as they were.
        foreach (ResourceAmountPair pair in resourcesToReserve)
        {
            if (resourceContent.ContainsKey(pair.name))
            {
                if (resourceContent[pair.name].amount - resourceContent[pair.name].reserved < pair.amount) return false;
            }
            else return false;
        }

        foreach (ResourceAmountPair pair in resourcesToReserve)
        {
            ReserveResource(pair.name, pair.amount);
        }

        return true;
    }

    //Reserves this amount of resource (it wont be able to spend it until it is freed)
    public bool ReserveResource(ResourceName name, int amount)
    {
        if (resourceContent.ContainsKey(name))
        {
            if (resourceContent[name].Reserve(amount)) return true;
            else return false;
        }
        else return false;
    }

    //Free previously reserved resource
    public bool FreeResource(ResourceName name, int amount)
    {
        if (resourceContent.ContainsKey(name))
        {
            if (resourceContent[name].Free(amount)) return true;
            else return false;
        }
        else return false;
    }

    //Spend some resource (if it is reserved, then there must be enough reserved)
    public bool SpendResource(ResourceName name, int amount)
    {
        if (resourceContent.ContainsKey(name))
        {
            if (resourceContent[name].Spend(amount))
            {
                // Weight drops only after Resource.Spend reports success.
                totalWeight -= resourceContent[name].weightPerUnit * amount;
                return true;
            }
            else return false;
        }
        else return false;
    }

    //Transfer resource to an other inventory
    public bool TransferResourceToInventory(Inventory inventory, ResourceName name, int amount)
    {
        // Spending first frees the weight that lets the goods be put back here if the receiver
        // refuses them.
        if (SpendResource(name, amount))
        {
            if (inventory.AddResource(name, amount)) return true;
            else
            {
                AddResource(name, amount);
                return false;
            }
        }
        else return false;
    }

    //Transfer loot to an other inventory
    public bool TransferEquipmentToInventory(Inventory inventory, int id)
    {
        // Taking before adding means a refused piece comes back through AddLoot, using the weight
        // its removal just freed.
        Loot loot = TakeEquipment(id);

        if (loot != null)
        {
            if (inventory.AddLoot(loot)) return true;
            else
            {
                AddLoot(loot);
                return false;
            }
        }
        else return false;
    }

    //Transfer all the content of an inventory into this inventory
    public bool TakeAllContentFromInventory(Inventory invToMerge)
    {
        // All or nothing on capacity, and only between inventories of the same type. Every
        // resource name in the other inventory must be keyed here and no loot id may repeat, or
        // the lookup or Add throws partway through.
        if (totalWeight + invToMerge.totalWeight <= capacity && type == invToMerge.type)
        {
            foreach (KeyValuePair<ResourceName, Resource> pair in invToMerge.resourceContent)
            {
                resourceContent[pair.Key].Gain(pair.Value.amount);
            }

            foreach (KeyValuePair<int, Loot> pair in invToMerge.equipmentContent)
            {
                equipmentContent.Add(pair.Key, pair.Value);
            }

            totalWeight += invToMerge.totalWeight;

            // Clearing removes the resource keys too, so AddResource on the emptied inventory is
            // refused for every name.
            invToMerge.resourceContent.Clear();
            invToMerge.equipmentContent.Clear();
            invToMerge.totalWeight = 0f;

            return true;
        }
        else return false;
    }
}
