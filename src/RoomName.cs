/// <summary>
/// Order matters if values are stored as integers: inserting a name shifts every later value.
/// </summary>
public enum RoomName{
    Farmland,     //Rolników - Rolniczy chłop -    Orkan 0
    Windmill,     //Rolników - Rolniczy chłop -    Orkan 0
    Bakery,       //Rzemieślników - Pekarz -       Orkan 0
    Lodge,        //Profesji -  Chata myśliwego -  Orkan 0
    Furnace,      //Rzemieślników - Wytapianie -   Orkan 1
    Blacksmithery,//Rzemieślników - Kuźnia -       Orkan 1
    MiningField,  //Surowców - Naturalna kopalnia -Orkan 1
    LumberMill,   //Surowców - Naturalna drwalnia -Orkan 1
    FishingPool,  //Surowców - Naturalna łowisko - Orkan 1
    Masonry,      //Rzemieślników - Kamieniarz -   Orkan 1
    Carpentry,    //Rzemieślników - Stolarz -      Orkan 1
    Butchery,     //Rzemieślników - Rzeźnik -      Orkan 1
    Tannery,      //Rzemieślników - Garbarz -      Orkan 2
    Tailoring,    //Rzemieślników - Szewc -        Orkan 2
    Brewery,      //Rzemieślników - Browar -       Orkan 2
    Inn,          //Rzemieślników - Obiekt -       Orkan 2
    Courtyard,    //Obiekt   -                     Orkan 2
    Warehouse,    //Obiekt   -                     Orkan 2
    TrainingGrounds,//Obiekt   -                   Orkan 2
    Kitchen,      //Plemię   -                     Orkan 2
    CityHall,     //Obiekt - Komnanta   -          Orkan 2
    Barracks,     //Obiekt - Dowódcy -             Orkan 2
    Garden,       //Religii - Ogród modlitwy -     ~20 tier
    Stables,      //Profesji - Tor wyścigowy -     ~25 tier
    Jail,         //Sprawiedliwości - Więzienie -  ~25 tier
    Treasury,     //Sprawiedliwości - Skarbiec -   ~28 tier
    Church,       //Religii - Kościół -            ~28 tier
    School,       //Religii - Szkółka religijna -  ~29 tier
    Cellar,       //Religii - Piwniczka -          ~29 tier
    Cemetery,     //Religii - Cmentarz -           ~30 tier
    Library,      //Rzemieślników - Obiekt -       ~30 tier
    Hospital,     //Rzemieślników - Obiekt -       ~31 tier
    Apothecary,   //Rzemieślników - Obiekt -       ~31 tier
    Household,    //Rzeźbiarza - Domostwo -        ~35 tier
    PaperMill,    //Surowców - Sztuczna kopalnia    ~36 tier
    AnimalArea,   //Profesji - Wiwarium -          ~36 tier
    GlassMill,    //Surowców - Sztuczna kopalnia    ~36 tier
    RopeMill,     //Surowców - Sztuczna kopalnia - ~37 tier
    Scribery      //Szkółką Piśmiennicza -         ~38 tier
}
