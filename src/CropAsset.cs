/*
 * Asset-menu data for one crop: its name, menu sprite and sprite array.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Crop Asset", menuName = "Build Objects/Crop Asset", order = 5)]
public class CropAsset : ScriptableObject {
    public Sprite menuSprite;
    public CropName cropName;
    public Sprite[] sprites;
}
