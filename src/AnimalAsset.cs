/*
 * Asset type holding one AnimalName, creatable from the Create menu.
 */
using UnityEngine;


[CreateAssetMenu(fileName = "Animal", menuName = "Animal")]
public class AnimalAsset : ScriptableObject
{
    public AnimalName animalName;
}
