/*
 * Fills one hover-table row with a sprite and text, then activates its GameObject to show it.
 */
using UnityEngine;
using UnityEngine.UI; 

public class BuildItemHoverTableItem : MonoBehaviour
{
    public Image icon; 
    public Text label; 


    public void SetListItem(Sprite icon, string label)
    {
        this.icon.sprite = icon; 
        this.label.text = label;
        this.gameObject.SetActive(true); 
    }
}
