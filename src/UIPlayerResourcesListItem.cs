using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the player's resource HUD: the resource icon and the amount held.
/// </summary>
public class UIPlayerResourcesListItem : MonoBehaviour
{
    public Image icon;
    public Text amount;

    public void SetResourceAndAmount(Resource resource)
    {
        icon.sprite = resource.icon;
        amount.text = resource.amount.ToString();
    }
}
