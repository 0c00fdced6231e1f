/// <summary>
/// Thirteen tree and plant names, including TreeStomp and TreePollard entries.
/// </summary>
public enum TreeName
{
    AcornTree,
    AppleTree,
    BlueberryBush,
    BlueHerb,
    YellowHerb,
    RedHerb,
    LindenTree,
    Mushrooms,
    PearTree,
    Shrub,
    Spruce,
    TreeStomp,
    TreePollard
}
