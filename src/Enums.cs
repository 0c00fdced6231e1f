using UnityEngine;
using UnityEngine.Tilemaps;
using System.Collections.Generic;

/// <summary>
/// Values run from ManHair = 0 to Head = 10 by position. Moving a member changes which library a
/// stored number maps to.
/// </summary>
public enum AnimCollectionLibraryType
{
    ManHair, WomanHair, Beard, Body, ManPeasantClothes, ManNobleClothes, WomanPeasantClothes, WomanNobleClothes, ClergyClothes, AdventurerClothes, Head
}

/// <summary>
/// Floor is 0, so an asset type that was never set falls on the Floor tab.
/// </summary>
public enum BuildMenuAssetType
{
    Floor, Wall, Structure, Zone
}

/// <summary>
/// Members get implicit values from 0 upward in declaration order, so Floors is 0 and Zones is 6.
/// Inserting or moving a member renumbers every later one and changes any value cast to int from
/// this enum.
/// </summary>
public enum ContentLayerOrder
{
    Floors,

    Walls,

    CropFields,

    PlantsAndNPCs,

    Objects,
    Overlay,

    Zones
}

/// <summary>
/// Values are implicit, from Cabbage = 0 to Corn = 10. If these numbers are stored or used as
/// indexes, add new crops at the end so existing ones keep their numbers.
/// </summary>
public enum CropName
{
    Cabbage, Parsnip, Melon, Carrot, Potato
    , Wheat, Barley, Oat, Rye, Rice, Corn
}

/// <summary>
/// Idle is 0, so a CursorModes field left unset starts in Idle.
/// </summary>
public enum CursorModes
{
    Idle,
    IdleSelection,
    IdleHighlightRoom,
    DrawSingleObject,
    DrawRectangle, // big O or other similar shapes only highlighted on the border and can be empty inside
               // not dependant on the actual rotation
               // useful for zones, walls, beams, platforms
    DrawRectangleCentered,

    DrawFilledRectangle, // 'rectangles' or other similar big object that are filled when highlighted.
                 // dependant on the asset rotation/premutted size (like structures).
    DrawFilledRectangleCentered, // When even the input grid cell is not at some corner

    DrawCursorFromBuilding
}

public static class ECONOMY_GLOBALS
{
    /// <summary>
    /// A const is copied into each compiled use site, so code that uses it sees a changed value
    /// only after it is rebuilt as well.
    /// </summary>
    public const int MAX_DURABILITY = 100;
}

/// <summary>
/// WorldHasChanged is 0 and so is the default of an unset EventName. An uninitialized field
/// therefore names this event rather than no event.
/// </summary>
public enum EventName
{
    /// <summary>
    /// Zone, Structure, Roof or Terrain
    /// </summary>
    WorldHasChanged,

    LanguageChanged
    , CursorPositionChanged
}

/// <summary>
/// Numbered by position, from DarkWoodFloor = 0 to Bridge = 11. Appending keeps existing numbers
/// intact, while inserting shifts every later floor.
/// </summary>
public enum FloorName
{
    DarkWoodFloor, WhiteWoodFloor, BrownWoodFloor, OakWoodFloor, RoughStoneFloor, StoneBlocksFloor, StoneTileFloor, CastleStoneFloor, LimeStoneFloor, LimeStonePaving, StonePaving, Bridge
}

/// <summary>
/// BuildMenu mode that uses this implementation
/// </summary>
public interface IBuildMenuAsset
{
    /// <summary>
    /// Returns the Asset title,
    /// which can for example be shown in the build menu
    /// </summary>
    public string GetName();

    /// <summary>
    /// Returns the Sprite of the Asset,
    /// which can for example be shown in the build menu
    /// </summary>
    public Sprite GetMenuGraphics();

    /// <summary>
    /// Returns the description,
    /// which can for example be shown in the build menu
    /// </summary>
    public string GetUIFlavorText();

    /// <summary>
    /// Returns the requirement to be available,
    /// which can for example be shown in the build menu
    /// </summary>
    public List<NPCProfessionName> GetRequiredProfessions();

    /// <summary>
    /// Returns the material,
    /// which can for example be shown in the build menu
    /// </summary>
    public List<ResourceAmountPair> GetResourceCost();

    /// <summary>
    /// Returns the materials which are used,
    /// which can for example be shown in the build menu
    /// </summary>
    public List<ResourceAmountPair> GetResourceUsage();

    /// <summary>
    /// Returns the materials which are produced,
    /// which can for example be shown in the build menu
    /// </summary>
    public List<ResourceAmountPair> GetResourceProduction();

    /// <summary>
    /// Returns the structures which are required,
    /// which can for example be shown in the build menu
    /// </summary>
    public List<StructureAsset> GetRequiredStructures();

    /// <summary>
    /// Returns the state where the player manager
    /// needs to be in to use this menu item
    /// which can for example be shown in the build menu
    /// </summary>
    public PlayerManagerState GetBuildState();

    /// <summary>
    /// Returns the rotation settings,
    /// which can for example be shown in the build menu
    /// </summary>
    public RotationSettings GetRotationSettings();

    /// <summary>
    /// Returns the type of this asset so it can be checked
    /// on which tab in the build menu it has to be placed
    /// </summary>
    public BuildMenuAssetType GetBuildMenuAssetType();

    /// <summary>
    /// Used to get the color of the demo tile in the build menu
    /// </summary>
    public Color GetTileSpriteColor();

    /// <summary>
    /// Used to get the instance of the demo tile in the build menu
    /// </summary>
    public Tile GetInstanceOfTile();

    /// <summary>
    /// Used to instantiate this asset when a building session has started of an asset in the build menu
    /// </summary>
    public void InstantiateFromList(List<Vector3Int> posList);

    /// <summary>
    /// Can be used to disable functionality for the DEMO
    /// </summary>
    public bool IsInDemo();
}

/// <summary>
/// BuildingModule where the structures must have no goal but can have an idle activity
/// or when NPCs are using it and have an job. 
/// It must have a StructureAssetBehavior script and a prefab reference is used.
/// As example the Well, you can not click on it but NPCs will use the activities 'drawWater' and 'doNothing'
/// </summary>
public interface IStructureBehavior
{
    public List<NPCActivityName> GetStructureActivities();

    /// <summary>
    /// Clean up registered variables before this structure will be destroyed
    /// </summary>
    public void OnDestroy();
}

public interface IUIDialogue
{
    /// <summary>
    /// Registered to a close button to close a dialogue
    /// </summary>
    public bool Close();
}

/// <summary>
/// Used to spawn in a given parent a hover item (like a text)
/// </summary>
public interface IUIHoverItem
{
    public void Spawn(GameObject parent, Vector2 anchoredPosition);
}

/// <summary>
///  In CSA there are many areas and activities. 
///  But in order for an NPC to do something, 
/// the NPC must somehow find out which activities are possible where.
/// This is done by preprogrammed goals. 
/// Goals are blueprints which identify special places in where an NPC can do something.
/// ZoneBehaviors are scripts without any monobehavior functionality assigned to structures
/// which are used to update the memory variables given by NPCGoal 
/// in an Zone (a sorted array of tiles containing the referring zone structure)
/// 
/// Each Zone/Structure has its own behavior if it has an activity on his own or not
/// 
/// You can create your own Zones/Structures in the CSAEditor and create a behavior (and maybe a goal)
/// 
/// Each Zone/Structure must have a VisualAsset as blueprint PLUS an corresponing scriptableobject 
/// in order for the computer to spawn in the right behavior script
///
/// ZoneBehaviors are scripts without any monobehavior functionality assigned to structures
/// which are used to update the memory variables given by NPCGoal.
/// 
/// Some following rules applies for a zone:
/// 
/// The priority variable (int. higher = first)
/// returns the memory variable (token) of the [key, value] pair 
/// that is used to find the used position in the associated zone.
///     
/// A note that the return value from the &#60;NPCMemoryKeyValuePair;
/// has to be a 'map' with the same size and where the corresponding value change is binded to the NPCActivities.
/// Where the activity index is defined as in the scriptable object SONPCActivityContainer.
/// 
/// </summary>
public interface IZoneBehavior
{
    public List<NPCGoal> GetZoneGoals();
}

public enum InventoryType
{
    /// <summary>
    /// None is 0, the default for an unassigned InventoryType field or a new array element, so an
    /// inventory whose kind was never set reads as None.
    /// </summary>
    None,

    NPC,

    Chest,

    Regal,

    Bag,

    Barrel,

    Cask,

    Stone,

    Wood,

    Player
}
