using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Small table under a header listing structures (icon and name), e.g. those a zone requires.
/// </summary>
public class BuildItemHoverTable : MonoBehaviour
{
    public Text header;
    public Transform tableContent;
    public GameObject tableItemPrefab;

    /// <summary>
    /// Adds one row per structure under tableContent; a null list adds no rows.
    /// </summary>
    public void SetTableContent(List<StructureAsset> structures, string header)
    {
        this.header.text = header;

        if (structures == null)
            return;

        foreach (StructureAsset structure in structures)
        {
            BuildItemHoverTableItem item = Instantiate(tableItemPrefab, tableContent).GetComponent<BuildItemHoverTableItem>();
            item.SetListItem(structure.GetMenuGraphics(), structure.GetName());
        }
    }
}
