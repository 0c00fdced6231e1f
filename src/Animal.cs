/*
 * Unity component that holds a private AnimalAsset reference on a game object.
 */
using UnityEngine;

public class Animal : MonoBehaviour
{
    private AnimalAsset animalType;
}
