/// <summary>
/// Five resource categories numbered one to five, so zero names none.
/// </summary>
public enum ResourceType
{
    Drink = 1,
    Equipment = 2,
    Food = 3,
    Material = 4,
    Tool = 5
}
