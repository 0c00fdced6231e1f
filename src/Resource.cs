/*
 * Tracks a stock of one resource as a total amount plus a reserved share, so amount minus reserved
 * is what is free. Reserve sets free units aside and Free releases them. Spend and Take consume
 * only reserved units, while SpendImmediately consumes free units directly. Take also returns the
 * consumed units as a new Resource.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Resource
{
    public ResourceName name;
    public ResourceType type;
    public List<InventoryType> viableInventoryTypes;

    public Sprite icon;
    public float weightPerUnit;

    public int amount;
    public int reserved;

    public Resource(Resource res, int amount = 0)
    {
        name = res.name;
        type = res.type;
        icon = res.icon;
        weightPerUnit = res.weightPerUnit;
        // The list reference is shared with res, not copied, so changes to it show in both
        // objects.
        viableInventoryTypes = res.viableInventoryTypes;
        this.amount = amount;
        reserved = 0;
    }
    public Resource(ResourceName name, ResourceType type, Sprite icon, float weightPerUnit, List<InventoryType> viableInventoryTypes, int amount = 0, int reserved = 0)
    {
        this.name = name;
        this.type = type;
        this.icon = icon;
        this.weightPerUnit = weightPerUnit;
        this.viableInventoryTypes = viableInventoryTypes;
        this.amount = amount;
        this.reserved = reserved;

        // Clamps reserved to amount, e.g. amount 5 and reserved 8 store reserved 5.
        if(reserved > amount)
            this.reserved = this.amount;
    }

    public bool Reserve(int toReserve)
    {
        // With amount 10 and reserved 4, six units are free: Reserve(6) succeeds, Reserve(7)
        // fails.
        if (amount - reserved >= toReserve)
        {
            reserved += toReserve;
            return true;
        }
        else
            return false;
    }

    public bool Free(int toFree)
    {
        if (reserved >= toFree)
        {
            reserved -= toFree;
            return true;
        }
        else
        {
            Debug.LogError("Something tried to free resources that do not exist");
            return false;
        }
    }

    public bool Spend(int toSpend)
    {
        // Both counts drop together, so the free count stays unchanged.
        if (amount >= toSpend && reserved >= toSpend)
        {
            amount -= toSpend;
            reserved -= toSpend;
            return true;
        }
        else
        {
            Debug.LogError("Something tried to spend resources that do not exist");
            return false;
        }
    }

    public bool SpendImmediately(int toSpend)
    {
        // Reserved units stay untouched here.
        if (amount - reserved >= toSpend)
        {
            amount -= toSpend;
            return true;
        }
        else
        {
            Debug.LogError("Something tried to spend resources that do not exist");
            return false;
        }
    }

    public Resource Take(int toTake)
    {
        if (amount >= toTake && reserved >= toTake)
        {
            // Spend checks the same condition as above, so it succeeds here.
            Spend(toTake);

            return new Resource(this, toTake);
        }
        else
        {
            Debug.LogError("Something tried to take resources that do not exist");
            return null;
        }
    }

    public bool Gain(int toGain)
    {
        // No upper limit or check on negative input.
        amount += toGain;
        return true;
    }
}
