/*
 * Plain record that ties a resource name to its type and the sprite shown for it.
 */
using UnityEngine;

public class ResourceDef
{
    public ResourceType resourceType;
    public ResourceName resourceName;
    public Sprite resourceSprite;

    public ResourceDef(ResourceType type, ResourceName name, Sprite sprite)
    {
        resourceType = type;
        resourceName = name;
        resourceSprite = sprite;
    }
}
