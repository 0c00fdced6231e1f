/// <summary>
/// Six buildable categories, from walls and floors up to whole buildings.
/// </summary>
public enum BuildType
{
    Wall,
    Floor,
    Room,
    ProductionObject,
    Furniture,
    Building
}
