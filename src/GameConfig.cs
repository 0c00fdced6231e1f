/*
 * Asset holding the chosen map type, language and number of families.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Game Config", menuName = "Game Config", order = 1)]
public class GameConfig : ScriptableObject
{
    public MapTypeName mapType;
    public LanguageID language = LanguageID.en_US;
    public int numberOfFamilies = 5;
}
