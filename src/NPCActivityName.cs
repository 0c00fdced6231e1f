/// <summary>
/// Names every activity; each activity class sets its own value in its constructor.
/// </summary>
public enum NPCActivityName
{
    None,
    Wander,
    Sleep,
    MakeYarn,
    MakeWoodPlanks,
    MineMountain,
    PlantCrop,
    MakeSword,
    PlantTree
}
