using UnityEngine;

public enum NPCType
{
    Commoner,//Peasant
    Artisan,//Rzemieślnik
    Warrior,//Lancer
    Knight,
    Mage,
    Druid,
    Necromancer,
    Priest,//Clergy
    Ranger,//Profession_hunter
    Thief,
    Assassin
}
