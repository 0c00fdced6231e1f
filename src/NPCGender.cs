/// <summary>
/// Two NPC genders; Male is zero and therefore the default.
/// </summary>
public enum NPCGender
{
    Male, Female
}
