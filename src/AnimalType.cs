/*
 * Editor-created asset that stores a single animal name.
 */
using UnityEngine;


[CreateAssetMenu(fileName = "Animal", menuName = "Animal")]
public class AnimalType : ScriptableObject
{
    public AnimalName animalName;
}
