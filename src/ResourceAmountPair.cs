/*
 * Serializable pairing of a resource name with an integer amount.
 */
using System;

[Serializable]
public class ResourceAmountPair
{
    public ResourceName name;
    public int amount;

    public ResourceAmountPair(ResourceName name, int amount)
    {
        this.name = name;
        this.amount = amount;
    }
}
