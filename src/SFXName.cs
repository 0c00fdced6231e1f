/// <summary>
/// Twelve sound effect names, from ButtonClick through to Mine.
/// </summary>
public enum SFXName
{
    ButtonClick,
    PlaceObject,
    ScrollClose,
    ScrollOpen,
    CutTree,
    PlantCrop,
    Cook,
    Smite,
    Bash,
    DoorOpen,
    DoorClose,
    Mine
}
