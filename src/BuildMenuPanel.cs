using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The build menu panel that BuildMenuToggle shows: on its first showing it loads the floor,
/// wall, structure and zone assets from Resources and makes one BuildMenuButton for each, in
/// that order, under the content transform.
/// </summary>
public class BuildMenuPanel : MonoBehaviour
{
    public GameObject buildMenuButtonPrefab;
    public Transform content;

    /// <summary>
    /// Paths are relative to a Resources folder, beside the crops and trees BuildManager loads;
    /// the button ids run from 0 in the order the buttons are made, and each button is named
    /// after its asset.
    /// </summary>
    void Start()
    {
        List<IBuildMenuAsset> menuAssets = new List<IBuildMenuAsset>();
        menuAssets.AddRange(Resources.LoadAll<FloorAsset>("Assets/Build Menu/Floors/"));
        menuAssets.AddRange(Resources.LoadAll<WallAsset>("Assets/Build Menu/Walls/"));
        menuAssets.AddRange(Resources.LoadAll<StructureAsset>("Assets/Build Menu/Structures/"));
        menuAssets.AddRange(Resources.LoadAll<ZoneAsset>("Assets/Build Menu/Zones/"));

        for (int i = 0; i < menuAssets.Count; i++)
        {
            GameObject button = Instantiate(buildMenuButtonPrefab, content);
            button.name = menuAssets[i].GetName();
            button.GetComponent<BuildMenuButton>().Setup(menuAssets[i], i);
        }
    }
}
