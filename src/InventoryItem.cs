/*
 * Component holding an item name and how many of that item there are.
 */
using UnityEngine;


public class InventoryItem : MonoBehaviour
{
    public InventoryItemName itemName;
    public int amount;
}
