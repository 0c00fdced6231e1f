/// <summary>
/// Five farm animal names, Chicken through Sheep, in declaration order.
/// </summary>
public enum AnimalName
{
    Chicken,
    Cow,
    Goat,
    Horse,
    Sheep
}
