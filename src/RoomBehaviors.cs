/*
 * Declares one empty room behavior class for each kind of room. Each class is a ScriptableObject
 * that implements IRoomBehavior and adds no members, so the classes differ only by type. RoomType
 * holds an IRoomBehavior field that an instance of one of these classes can fill.
 */
using UnityEngine;

public class Farmland : ScriptableObject, IRoomBehavior { }
public class Windmill : ScriptableObject, IRoomBehavior { }
public class Bakery : ScriptableObject, IRoomBehavior { }
public class Lodge : ScriptableObject, IRoomBehavior { }
public class Furnace : ScriptableObject, IRoomBehavior { }
public class Blacksmithery : ScriptableObject, IRoomBehavior { }
/// <summary>
/// Mining_field, Lumber_mill, Fishing_pool, Training_grounds and City_Hall use underscores, unlike
/// the RoomName members MiningField, LumberMill, FishingPool, TrainingGrounds and CityHall. Their
/// type names therefore do not equal the enum names as strings.
/// </summary>
public class Mining_field : ScriptableObject, IRoomBehavior { }
public class Lumber_mill : ScriptableObject, IRoomBehavior { }
public class Fishing_pool : ScriptableObject, IRoomBehavior { }
public class Masonry : ScriptableObject, IRoomBehavior { }
public class Carpentry : ScriptableObject, IRoomBehavior { }
public class Butchery : ScriptableObject, IRoomBehavior { }
public class Tannery : ScriptableObject, IRoomBehavior { }
public class Tailoring : ScriptableObject, IRoomBehavior { }
public class Brewery : ScriptableObject, IRoomBehavior { }
public class Inn : ScriptableObject, IRoomBehavior { }
public class Courtyard : ScriptableObject, IRoomBehavior { }
public class Warehouse : ScriptableObject, IRoomBehavior { }
public class Training_grounds : ScriptableObject, IRoomBehavior { }
public class Kitchen : ScriptableObject, IRoomBehavior { }
public class City_Hall : ScriptableObject, IRoomBehavior { }
public class Barracks : ScriptableObject, IRoomBehavior { }
public class Garden : ScriptableObject, IRoomBehavior { }
public class Stables : ScriptableObject, IRoomBehavior { }
public class Jail : ScriptableObject, IRoomBehavior { }
public class Treasury : ScriptableObject, IRoomBehavior { }
public class Church : ScriptableObject, IRoomBehavior { }
public class School : ScriptableObject, IRoomBehavior { }
public class Cellar : ScriptableObject, IRoomBehavior { }
public class Cemetery : ScriptableObject, IRoomBehavior { }
public class Library : ScriptableObject, IRoomBehavior { }
public class Hospital : ScriptableObject, IRoomBehavior { }
public class Apothecary : ScriptableObject, IRoomBehavior { }
public class Household : ScriptableObject, IRoomBehavior { }
public class AnimalArea : ScriptableObject, IRoomBehavior { }
