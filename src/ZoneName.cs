/// <summary>
/// Forty zone names, Farmland as zero through ArtistsWorkshop as thirty-nine; values come from
/// position, so reordering or inserting names changes the integer values of all later zones.
/// </summary>
public enum ZoneName
{
    Farmland,
    Windmill,
    Bakery,
    LeatherworkersWorkshop,
    Furnace,
    Blacksmithery,
    MiningField,
    RoyalForest, 
    FishingPool,
    Masonry,
    Carpentry,
    Butchery,
    Tannery,
    TailorsWorkshop,
    Brewery,
    Inn,
    Courtyard,
    Warehouse,
    JewelersWorkshop,
    Kitchen,
    CityHall,
    Barracks,
    Garden,
    Stables,
    Jail,
    Treasury,
    Church,
    EnchantersWorkshop,
    Cellar,
    Cemetery,
    Library,
    Hospital,
    Apothecary,
    Household,
    PaperMill,
    BowmakersWorkshop,
    GlassMill,
    RopeMill,
    Scribery,
    ArtistsWorkshop
}
