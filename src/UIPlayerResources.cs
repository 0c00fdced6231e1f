/*
 * Builds one list row per inventory resource at Start, then rewrites every row's resource and
 * amount from the inventory each frame.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI; 

public class UIPlayerResources : MonoBehaviour
{
    public GameObject UIPlayerResourcesListItemPrefab; 
    public Dictionary<ResourceName, UIPlayerResourcesListItem> resources; 

    void Start()
    {
        RectTransform rectTransform = this.GetComponent<RectTransform>(); 
        resources = new Dictionary<ResourceName, UIPlayerResourcesListItem>(); 
        foreach(KeyValuePair<ResourceName, Resource> item in EconomyManager.instance.playerInventory.GetResourceContent())
        {
            GameObject rListItem = Instantiate(UIPlayerResourcesListItemPrefab, rectTransform);
            resources.Add(item.Key, rListItem.GetComponent<UIPlayerResourcesListItem>()); 
        }
        // This runs after all clones exist, so the rows survive and only the object they were
        // cloned from is removed.
        Destroy(UIPlayerResourcesListItemPrefab); 
        UpdateContent(); 
    }

    private void UpdateContent() {
        foreach(KeyValuePair<ResourceName, Resource> item in EconomyManager.instance.playerInventory.GetResourceContent()) {
            // Every key must already have a row from Start; a resource added later makes the
            // indexer throw KeyNotFoundException.
            resources[item.Key].SetResourceAndAmount(item.Value); 
        }
    }


    void Update()
    {
        UpdateContent(); 
    }
}
