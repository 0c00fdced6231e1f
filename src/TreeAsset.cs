/*
 * Editor asset for one kind of tree: its menu and growth sprites, whether it grows or can be cut
 * for wood or rods, and its level and time thresholds.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Tree Asset", menuName = "Build Objects/Tree Asset", order = 6)]
public class TreeAsset : ScriptableObject {
    public Sprite menuSprite;
    public TreeName treeName;
    public Sprite[] sprites;
    
    public bool canGrow;
    public bool canCutForWood;
    public bool canCutForWoodRods;

    public int fullGrownLvl;
    public int cutForWoodLvl;
    public int growthTimeInMinutes;
}
