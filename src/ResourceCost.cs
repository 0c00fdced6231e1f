/*
 * Serializable pair of a resource name and an integer amount of that resource.
 */
using UnityEngine;


[System.Serializable]
public struct ResourceCost {
    public ResourceName name;
    public int cost;
}
