/*
 * Builds NPCs for the game world. It loads sprite sheets from Resources into keyed animation
 * libraries, assembles each NPC's body, clothes, head piece, hair and beard from them, and spawns
 * an inactive NPC prefab with names, stats and starting items. The constructor must run first,
 * because every generator reads the libraries, color table and name lists it fills.
 * GenerateNewLineage is the entry point for families: it seeds a founder, grows a random family
 * tree through RecursivelyGenerateLineageNode, GeneratePartner and GenerateChild, each of which
 * creates NPCs through GenerateRandomNPC, and then groups the living members into NPCFamily
 * objects. State shared across calls includes the id counters and the last-name lists, which
 * shrink as surnames are handed out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;
using Object = UnityEngine.Object;
using static WorldManager;

/// <summary>
/// A plain C# class with no base type. One instance owns all loaded libraries and counters, so NPC
/// and lineage ids stay distinct only while the same factory keeps creating them.
/// </summary>
public class NPCFactory
{
    // NPC factory provides all getter methods to create new NPCs or instantiate existing ones
    // Therefore NPC instantiation methods require it to have access to all relevant asset data and texture manipulation logic.
    // A lot of asset data is in the Resources Folder

    #region Asset Libraries

    public Dictionary<string, AnimationCollection> manHairLib;
    public Dictionary<string, AnimationCollection> womanHairLib;
    public Dictionary<string, AnimationCollection> beardLib;
    public Dictionary<string, AnimationCollection> bodyLib;

    /// <summary>
    /// Clothing libraries keyed by texture name. CreateNPCAnimStruct picks from the one matching
    /// social type and gender, and some head-piece choices depend on exact keys here, so renaming a
    /// texture changes which hoodie an outfit gets.
    /// </summary>
    public Dictionary<string, AnimationCollection> manPeasantClothesLib;
    public Dictionary<string, AnimationCollection> manNobleClothesLib;
    public Dictionary<string, AnimationCollection> womanPeasantClothesLib;
    public Dictionary<string, AnimationCollection> womanNobleClothesLib;
    public Dictionary<string, AnimationCollection> clergyClothesLib;
    public Dictionary<string, AnimationCollection> adventurerClothesLib;

    /// <summary>
    /// hatsLib supplies optional head pieces for peasants and for outfits without a fixed hoodie.
    /// hoodiesLib is the only library loaded with the hoodie mask.
    /// </summary>
    public Dictionary<string, AnimationCollection> hatsLib;
    public Dictionary<string, AnimationCollection> hoodiesLib;

    /// <summary>
    /// armorBodyLib serves as soldier clothing; armorHeadLib is only read through its PlateMail
    /// key.
    /// </summary>
    public Dictionary<string, AnimationCollection> armorBodyLib;
    public Dictionary<string, AnimationCollection> armorHeadLib;

    // Posture Libraries - Black skin
    public Dictionary<string, AnimationCollection> youngBlackBodyPosturesLib;
    public Dictionary<string, AnimationCollection> oldBlackBodyPosturesLib;
    public Dictionary<string, AnimationCollection> kidBlackBodyPosturesLib;

    // Posture Libraries - White skin
    public Dictionary<string, AnimationCollection> youngWhiteBodyPosturesLib;
    public Dictionary<string, AnimationCollection> oldWhiteBodyPosturesLib;
    public Dictionary<string, AnimationCollection> kidWhiteBodyPosturesLib;

    #endregion

    #region Color Library

    /// <summary>
    /// Nine named hair colors. CreateNPCAnimStruct uses the Gray entry for old NPCs and draws
    /// uniformly among all keys for everyone else. Keys must stay unique because Dictionary.Add
    /// throws on a repeat.
    /// </summary>
    public Dictionary<string, Color> colorLibrary;
    /// <summary>
    /// NPCidCounter becomes each new NPC's id and NPCDatabase key and is then incremented;
    /// NPClineageIdCounter does the same for lineages in GenerateNewLineage.
    /// </summary>
    [HideInInspector] public int NPCidCounter = 0;
    [HideInInspector] public int NPCfamilyIdCounter = 0;
    [HideInInspector] public int NPClineageIdCounter = 0;

    #endregion

    #region Name data

    /// <summary>
    /// First-name lists are drawn with replacement, so a name entered twice comes up twice as
    /// often. Last-name lists are drawn without replacement: GenerateNPCLastName removes each
    /// surname it returns, so lineages drawing from the same list never share one.
    /// </summary>
    private List<string> firstPeasantNamesMan     = new List<string>();
    private List<string> firstPeasantNamesWoman   = new List<string>();
    private List<string> lastPeasantNames         = new List<string>();
    private List<string> firstNobleNamesMan       = new List<string>();
    private List<string> firstNobleNamesWoman     = new List<string>();
    private List<string> lastNobleNames           = new List<string>();
    private List<string> firstClergyNamesMan      = new List<string>();
    private List<string> firstClergyNamesWoman    = new List<string>();
    private List<string> lastClergyNames          = new List<string>();

    #endregion

    #region NPC gameobject references

    /// <summary>
    /// Prefabs handed to the constructor and cloned by GenerateRandomNPC for every NPC; the bubble
    /// and progress bar clones become children of the NPC's object.
    /// </summary>
    private GameObject NPCSpeechBubble;
    private GameObject NPCprefab;
    private GameObject NPCProgressBar;

    #endregion

    /// <summary>
    /// Loads every library in one pass, so creating a factory reads all NPC sprite folders from
    /// Resources at once.
    /// </summary>
    public NPCFactory(GameObject NPCprefab, GameObject NPCSpeechBubble, GameObject NPCProgressBarPrefab)
    {
        // Built before the libraries because hoodiesLib is loaded with it further down.
        var headMask = CreateAnimationMaskCollection(Resources.LoadAll<Sprite>("Sprites/NPC/Head/Hoodie_mask"));
        this.NPCSpeechBubble = NPCSpeechBubble;
        this.NPCprefab = NPCprefab;
        NPCProgressBar = NPCProgressBarPrefab;

        // The second argument is a prefix cut from the front of each texture name to form its key.
        // With an empty prefix the texture name is the key as it stands.
        manHairLib = LoadNPCAssetLibrary("Sprites/NPC/Hairs/Man/", "", true);
        womanHairLib = LoadNPCAssetLibrary("Sprites/NPC/Hairs/Woman/", "", true);
        // Beards are loaded without back-facing clips, so their sheets need frames only up to
        // index 8.
        beardLib = LoadNPCAssetLibrary("Sprites/NPC/Beards/", "", false);

        // Male Sprite Libraries
        manPeasantClothesLib = LoadNPCAssetLibrary("Sprites/NPC/Clothes/Man Peasant/", "", true);
        manNobleClothesLib = LoadNPCAssetLibrary("Sprites/NPC/Clothes/Man Noble/", "", true);

        // Female Sprite Libraries
        womanPeasantClothesLib = LoadNPCAssetLibrary("Sprites/NPC/Clothes/Woman Peasant/", "", true);
        womanNobleClothesLib = LoadNPCAssetLibrary("Sprites/NPC/Clothes/Woman Noble/", "", true);

        // etc clothes
        clergyClothesLib = LoadNPCAssetLibrary("Sprites/NPC/Clothes/Clergy/", "", true);
        adventurerClothesLib = LoadNPCAssetLibrary("Sprites/NPC/Clothes/Adventurer/", "", true);

        hatsLib = LoadNPCAssetLibrary("Sprites/NPC/Head/Hats/", "", true);
        // Only hoodies carry masks. The H_ prefix is stripped, so the keys CreateNPCAnimStruct
        // asks for, such as Brown, Green, Blue, White, Black and Red, must match what remains of
        // the texture names.
        hoodiesLib = LoadNPCAssetLibrary("Sprites/NPC/Head/Hoodies/", "H_", true, headMask);

        armorBodyLib = LoadNPCAssetLibrary("Sprites/NPC/Armor/Body/", "A_", true);
        // Helmets also strip H_; of this library CreateNPCAnimStruct reads only the PlateMail key.
        armorHeadLib = LoadNPCAssetLibrary("Sprites/NPC/Armor/Helmet/", "H_", true);


        // Kid bodies, which CreateNPCAnimStruct draws for NPCs under 18.
        kidBlackBodyPosturesLib = LoadNPCAssetLibrary("Sprites/NPC/Body/Kid/Black/", "KB_", true);
        kidWhiteBodyPosturesLib = LoadNPCAssetLibrary("Sprites/NPC/Body/Kid/White/", "KW_", true);

        youngBlackBodyPosturesLib = LoadNPCAssetLibrary("Sprites/NPC/Body/Young/Black/", "YB_", true);
        youngWhiteBodyPosturesLib = LoadNPCAssetLibrary("Sprites/NPC/Body/Young/White/", "YW_", true);

        oldBlackBodyPosturesLib = LoadNPCAssetLibrary("Sprites/NPC/Body/Old/Black/", "OB_", true);
        oldWhiteBodyPosturesLib = LoadNPCAssetLibrary("Sprites/NPC/Body/Old/White/", "OW_", true);

        colorLibrary = new Dictionary<string, Color>();
        colorLibrary.Add("Brown", new Color32(238, 118, 0, 255));
        colorLibrary.Add("Dark Brown", new Color32(82, 53, 25, 255));
        colorLibrary.Add("Light Brown", new Color32(231, 182, 134, 255));
        colorLibrary.Add("Red", new Color32(255, 19, 0, 255));
        colorLibrary.Add("Blonde", new Color32(255, 236, 0, 255));
        colorLibrary.Add("Gray", new Color32(255, 255, 255, 255));
        colorLibrary.Add("Green", new Color32(50, 255, 0, 255));
        colorLibrary.Add("Blue", new Color32(102, 255, 255, 255));
        colorLibrary.Add("Turquoise", new Color32(40, 255, 233, 255));

        // Name pools for GenerateNPCFirstName and GenerateNPCLastName. Adding first names only
        // widens the random choice. Each lineage permanently takes one entry from a last-name
        // list.
        firstPeasantNamesMan.Add("Adam");
        firstPeasantNamesMan.Add("Simon");
        firstPeasantNamesMan.Add("Geoffrey");
        firstPeasantNamesMan.Add("Peter");
        firstPeasantNamesMan.Add("Thomas");
        firstPeasantNamesMan.Add("Gilbert");
        firstPeasantNamesMan.Add("William");
        firstPeasantNamesMan.Add("Hugh");
        firstPeasantNamesMan.Add("Robert");
        firstPeasantNamesMan.Add("John");
        firstPeasantNamesMan.Add("Roger");
        firstPeasantNamesMan.Add("Audemar");
        firstPeasantNamesMan.Add("Ernald");
        firstPeasantNamesMan.Add("Batsuen");
        firstPeasantNamesMan.Add("Clerebald");
        firstPeasantNamesMan.Add("Farrimond");
        firstPeasantNamesMan.Add("Gaiallard");
        // This second William doubles that name's odds, since picks are uniform over list
        // positions.
        firstPeasantNamesMan.Add("William");
        firstPeasantNamesMan.Add("Ralph");
        firstPeasantNamesMan.Add("Hubert");


        firstNobleNamesMan.Add("Henry");
        firstNobleNamesMan.Add("Richard");
        firstNobleNamesMan.Add("Robert");
        firstNobleNamesMan.Add("Frederick");
        firstNobleNamesMan.Add("Theodoric");
        firstNobleNamesMan.Add("Walter");
        firstNobleNamesMan.Add("Gilbert");
        firstNobleNamesMan.Add("Charles");
        firstNobleNamesMan.Add("Barnard");
        firstNobleNamesMan.Add("Theobald");


        firstClergyNamesMan.Add("Abel");
        firstClergyNamesMan.Add("Barnabas");
        firstClergyNamesMan.Add("Christofarus");
        firstClergyNamesMan.Add("Elias");
        firstClergyNamesMan.Add("Gabriel");
        firstClergyNamesMan.Add("Jasper");
        firstClergyNamesMan.Add("Michael");
        firstClergyNamesMan.Add("Nicholas");
        firstClergyNamesMan.Add("Tobias");


        firstPeasantNamesWoman.Add("Agnes");
        firstPeasantNamesWoman.Add("Alice");
        firstPeasantNamesWoman.Add("Joan");
        firstPeasantNamesWoman.Add("Avice");
        firstPeasantNamesWoman.Add("Juliana");
        firstPeasantNamesWoman.Add("Beatrice");
        firstPeasantNamesWoman.Add("Margery");
        firstPeasantNamesWoman.Add("Cecily");
        firstPeasantNamesWoman.Add("Matilda");
        firstPeasantNamesWoman.Add("Emma");
        firstPeasantNamesWoman.Add("Rohesia");
        firstPeasantNamesWoman.Add("Aenor");
        firstPeasantNamesWoman.Add("Griselda");
        // Emma appears twice as well, so it is drawn twice as often as each single entry.
        firstPeasantNamesWoman.Add("Emma");
        firstPeasantNamesWoman.Add("Tilly");
        firstPeasantNamesWoman.Add("Roysa");

        firstNobleNamesWoman.Add("Adelaide");
        firstNobleNamesWoman.Add("Esclairmonde");
        firstNobleNamesWoman.Add("Rohesia");
        firstNobleNamesWoman.Add("Rosalind");
        firstNobleNamesWoman.Add("Yvonne");
        firstNobleNamesWoman.Add("Victoria");
        firstNobleNamesWoman.Add("Elizabeth");
        firstNobleNamesWoman.Add("Ann");
        firstNobleNamesWoman.Add("Mariabeth");
        firstNobleNamesWoman.Add("Margaret");

        firstClergyNamesWoman.Add("Anne");
        firstClergyNamesWoman.Add("Bethia");
        firstClergyNamesWoman.Add("Christina");
        firstClergyNamesWoman.Add("Eva");
        firstClergyNamesWoman.Add("Isabella");
        firstClergyNamesWoman.Add("Jacoba");
        firstClergyNamesWoman.Add("Magdalen");
        firstClergyNamesWoman.Add("Mary");
        firstClergyNamesWoman.Add("Simone");
        firstClergyNamesWoman.Add("Thiphania");


        // lastPeasantNames is shared by adventurer, peasant and soldier lineages, so all three
        // classes draw surnames from this one shrinking list.
        lastPeasantNames.Add("Ballard");
        lastPeasantNames.Add("Barkentin");
        lastPeasantNames.Add("Bachiler");
        lastPeasantNames.Add("Bosc");
        lastPeasantNames.Add("Courcy");
        lastPeasantNames.Add("Cugey");
        lastPeasantNames.Add("Caunter");
        lastPeasantNames.Add("Coliar");
        lastPeasantNames.Add("Cely");
        lastPeasantNames.Add("Canouville");
        lastPeasantNames.Add("Durville");
        lastPeasantNames.Add("Dreux");
        lastPeasantNames.Add("Durandal");
        lastPeasantNames.Add("Dyel");
        lastPeasantNames.Add("Dubosc");
        lastPeasantNames.Add("Esteney");
        lastPeasantNames.Add("Fresle");
        lastPeasantNames.Add("Fribois");
        lastPeasantNames.Add("Furnival");
        lastPeasantNames.Add("Flambard");
        lastPeasantNames.Add("Fitzroy");
        lastPeasantNames.Add("Fossard");
        lastPeasantNames.Add("Gibard");
        lastPeasantNames.Add("Gilpin");
        lastPeasantNames.Add("Guideville");
        lastPeasantNames.Add("Hotot");
        lastPeasantNames.Add("Halacre");
        lastPeasantNames.Add("Hamage");
        lastPeasantNames.Add("Heriet");
        lastPeasantNames.Add("Loges");
        lastPeasantNames.Add("Laci");
        lastPeasantNames.Add("Lorz");
        lastPeasantNames.Add("Ludel");
        lastPeasantNames.Add("Mantel");
        lastPeasantNames.Add("Mathan");
        lastPeasantNames.Add("Mortmain");
        lastPeasantNames.Add("Perroy");
        lastPeasantNames.Add("Peccoth");
        lastPeasantNames.Add("Pennant");
        lastPeasantNames.Add("Painel");
        lastPeasantNames.Add("Picard");
        lastPeasantNames.Add("Ravenot");
        lastPeasantNames.Add("Rames");
        lastPeasantNames.Add("Rocque");
        lastPeasantNames.Add("Quesnel");
        lastPeasantNames.Add("Taillepied");
        lastPeasantNames.Add("Tessel");
        lastPeasantNames.Add("Tibon");
        lastPeasantNames.Add("Theroulde");
        lastPeasantNames.Add("Ventris");
        lastPeasantNames.Add("Verdun");
        lastPeasantNames.Add("Vernon");
        lastPeasantNames.Add("Wissant");
        lastPeasantNames.Add("Warci");

        // Noble surnames, drawn and removed one per noble lineage.
        lastNobleNames.Add("de Beaumont");
        lastNobleNames.Add("de Bans");
        lastNobleNames.Add("de Beaumais");
        lastNobleNames.Add("de Bernieres");
        lastNobleNames.Add("de Caulmont");
        lastNobleNames.Add("de Hanivel");
        lastNobleNames.Add("de Geer");
        lastNobleNames.Add("de La Noue");
        lastNobleNames.Add("de Monchy");
        lastNobleNames.Add("de Montfault");
        lastNobleNames.Add("de Pardieu");
        lastNobleNames.Add("de Croismare");
        lastNobleNames.Add("de Genville");
        lastNobleNames.Add("de Reymes");
        lastNobleNames.Add("d'Engagne");
        lastNobleNames.Add("d'Olgeanc");
        lastNobleNames.Add("d'Escalles");
        lastNobleNames.Add("des Moutiers");
        lastNobleNames.Add("d'Orglande");
        lastNobleNames.Add("Manners");
        lastNobleNames.Add("Dudley");
        lastNobleNames.Add("Howard");
        lastNobleNames.Add("Ferrers");
        lastNobleNames.Add("Mortimer");
        lastNobleNames.Add("Stafford");
        lastNobleNames.Add("Woodville");
        lastNobleNames.Add("Fiennes");
        lastNobleNames.Add("Le Lieur");
        lastNobleNames.Add("Le Goix");
        lastNobleNames.Add("Le Grant");
        lastNobleNames.Add("Le Barge");
        lastNobleNames.Add("Le Cordier");
        lastNobleNames.Add("Le Marechal");
        lastNobleNames.Add("Le Tellier");
        lastNobleNames.Add("Le Roux");
        lastNobleNames.Add("Le Pelletier");


        lastClergyNames.Add("Atwater");
        lastClergyNames.Add("Douglas");
        lastClergyNames.Add("Turner");
        lastClergyNames.Add("Domingo");
        lastClergyNames.Add("Gerard");
        lastClergyNames.Add("Bastian");
        lastClergyNames.Add("Byles");
        lastClergyNames.Add("Peev");
        lastClergyNames.Add("Amorth");
        lastClergyNames.Add("Janssen");
        lastClergyNames.Add("Aubry");
        lastClergyNames.Add("Dionne");
        lastClergyNames.Add("Marquette");
        lastClergyNames.Add("Torres");
    }




    #region Sprite Manipulation
    /// <summary>
    /// Builds one animation collection for each texture in the folder. Each texture's sliced
    /// sprites are loaded through its own path. The key is the texture name with its first
    /// prefix.Length characters cut off, and the code does not check that those characters match
    /// the prefix. Two textures that reduce to the same key make Dictionary.Add throw. An empty
    /// folder gives an empty library.
    /// </summary>
    private Dictionary<string, AnimationCollection> LoadNPCAssetLibrary(string path, string prefix, bool includeBack, List<Sprite[]> mask = null)
    {
        var library = new Dictionary<string, AnimationCollection>();

        var textures = Resources.LoadAll<Texture2D>(path);

        foreach(var texture in textures)
        {
            // For prefix KW_ and a texture named KW_Standard, Substring(3, 11 - 3) yields
            // Standard, which is the key CreateNPCAnimStruct reads for bodies.
            var normalizedName = texture.name.Substring(prefix.Length, texture.name.Length - prefix.Length);
            // The sprite array is later indexed by position. Each facing takes three frames in a
            // row: front at 0 to 2, right at 3 to 5, left at 6 to 8 and back at 9 to 11.
            var assets = Resources.LoadAll<Sprite>(path + texture.name);
            library.Add(normalizedName, CreateAnimationCollection(assets, includeBack, mask));
        }

        return library;
    }

    /// <summary>
    /// Turns one sheet into clips named after NPCAnimStates values. Each idle clip uses the first
    /// frame of its row, and each walking clip cycles through that row. When includeBack is false
    /// the collection has no IdleBack or WalkBack entries. When a mask is given, it must hold the
    /// eight entries CreateAnimationMaskCollection produces.
    /// </summary>
    private AnimationCollection CreateAnimationCollection(Object[] sprites, bool includeBack, List<Sprite[]> mask = null)
    {
        var animCollection = new AnimationCollection();

        animCollection.animationClips.Add(NPCAnimStates.IdleFront.ToString(), CreateIdleAnimation((Sprite)sprites[0], mask != null ? mask[0] : null));
        // The mask list is ordered like the sprite rows, front, right, left, back, so the
        // right-facing clip takes mask[1] and the left-facing clip takes mask[2].
        animCollection.animationClips.Add(NPCAnimStates.IdleRight.ToString(), CreateIdleAnimation((Sprite)sprites[3], mask != null ? mask[1] : null));
        animCollection.animationClips.Add(NPCAnimStates.IdleLeft.ToString(),  CreateIdleAnimation((Sprite)sprites[6], mask != null ? mask[2] : null));

        // Index 9 is read only in this branch and in the WalkBack branch below, so sheets loaded
        // without back clips need frames 0 to 8 only.
        if (includeBack)
            animCollection.animationClips.Add(NPCAnimStates.IdleBack.ToString(),  CreateIdleAnimation((Sprite)sprites[9], mask != null ? mask[3] : null));

        // The walking masks sit at 4 to 7 in the same front, right, left, back order as the idle
        // masks at 0 to 3.
        animCollection.animationClips.Add(NPCAnimStates.WalkFront.ToString(), CreateWalkingAnimation(sprites, 0, mask != null ? mask[4] : null));
        animCollection.animationClips.Add(NPCAnimStates.WalkRight.ToString(), CreateWalkingAnimation(sprites, 3, mask != null ? mask[5] : null));
        animCollection.animationClips.Add(NPCAnimStates.WalkLeft.ToString(), CreateWalkingAnimation(sprites, 6, mask != null ? mask[6] : null));

        if (includeBack)
            animCollection.animationClips.Add(NPCAnimStates.WalkBack.ToString(), CreateWalkingAnimation(sprites, 9, mask != null ? mask[7] : null));

        return animCollection;
    }
    /*
        Mask takes {front, right, left, back,  front, right, left, back} = {8}
    */
    private List<Sprite[]> CreateAnimationMaskCollection(Object[] maskData)
    {
        var maskCollection = new List<Sprite[]>();

        // Different Idle Poses
        maskCollection.Add(CreateIdleAnimationMask((Sprite)maskData[0]));
        // Index 3 is the first frame of the right-facing row and lands in slot 1 of this list,
        // which CreateAnimationCollection reads for the right-facing clip.
        maskCollection.Add(CreateIdleAnimationMask((Sprite)maskData[3]));
        // Index 6 lands in slot 2, which CreateAnimationCollection reads for the left-facing
        // clip.
        maskCollection.Add(CreateIdleAnimationMask((Sprite)maskData[6]));
        // The back masks are built unconditionally, so the hoodie mask sheet must contain all
        // twelve frames.
        maskCollection.Add(CreateIdleAnimationMask((Sprite)maskData[9]));

        // Different Walking Poses
        maskCollection.Add(CreateWalkingAnimationMask(maskData, 0));
        maskCollection.Add(CreateWalkingAnimationMask(maskData, 3));
        maskCollection.Add(CreateWalkingAnimationMask(maskData, 6));
        maskCollection.Add(CreateWalkingAnimationMask(maskData, 9));

        return maskCollection;
    }

    private Sprite[] CreateIdleAnimationMask(Sprite sprite)
    {
        var mask = new Sprite[1];
        mask[0] = sprite;
        return mask;
    }

    private Sprite[] CreateWalkingAnimationMask(Object[] sprites, int start)
    {
        return GenerateWalkingKeyFrames(sprites, start);
    }

    /// <summary>
    /// A single-frame clip that does not loop and runs at zero frames per second, so its one sprite
    /// stays shown. The mask array is stored as given, which is null for every library except
    /// hoodies.
    /// </summary>
    private SpritesheetAnimation CreateIdleAnimation(Sprite sprite, Sprite[] mask)
    {
        var idleAnim = (SpritesheetAnimation)ScriptableObject.CreateInstance(typeof(SpritesheetAnimation));
        idleAnim.loopAnimation = false;
        idleAnim.framesPerSecond = 0;
        idleAnim.keyFramesMask = mask;
        idleAnim.keyFrames = new Sprite[1];
        idleAnim.keyFrames[0] = sprite;

        return idleAnim;
    }

    /// <summary>
    /// Walking clips loop at three frames per second over four keyframes, so one step cycle lasts
    /// about 1.33 seconds.
    /// </summary>
    private SpritesheetAnimation CreateWalkingAnimation(Object[] sprites, int start, Sprite[] mask)
    {
        var walkingAnim = (SpritesheetAnimation)ScriptableObject.CreateInstance(typeof(SpritesheetAnimation));
        walkingAnim.loopAnimation = true;
        walkingAnim.framesPerSecond = 3;
        walkingAnim.keyFramesMask = mask;
        // Generate the keyframes
        walkingAnim.keyFrames = GenerateWalkingKeyFrames(sprites, start);

        return walkingAnim;
    }

    /// <summary>
    /// Expands a three-frame row into the step cycle start, start + 1, start, start + 2, returning
    /// to the standing frame between the two steps. For start 3 the right-facing cycle is sprites
    /// 3, 4, 3, 5. Sprite clips and masks both go through this method, which keeps them
    /// frame-aligned.
    /// </summary>
    private Sprite[] GenerateWalkingKeyFrames(Object[] sprites, int start)
    {
        var keyFrames = new Sprite[4];
        keyFrames[0] = (Sprite)sprites[start];
        keyFrames[1] = (Sprite)sprites[start + 1];
        keyFrames[2] = (Sprite)sprites[start];
        keyFrames[3] = (Sprite)sprites[start + 2];

        return keyFrames;
    }
    #endregion

    // Returns a key from library or empty string if asset is optional and place in List is given as library.Count
    private string GetRandomKeyFromLibrary(Dictionary<string, AnimationCollection> lib, bool canReturnNull)
    {
        // Draws uniformly over Count keys, or over Count + 1 slots when canReturnNull is true,
        // where the extra top slot means no asset. For a hats library of 3 keys with
        // canReturnNull, indexes 0 to 3 are possible and 3 returns the empty string: a one-in-four
        // chance of no hat. Callers test for the empty string before indexing.
        var keys = new List<string>(lib.Keys);
        var index = Random.Range(0, canReturnNull ? lib.Count + 1 : lib.Count);
        if (index == lib.Count)
            return "";
        return keys[index];
    }

    // ageGroup -> Age Group of NPC
    // socialType -> Classification of NPC
    // gender -> Male/Woman
    private NPCAnimStruct CreateNPCAnimStruct(NPCSkinColor skinColor, NPCAgeGroup ageGroup, NPCSocialType socialType, NPCGender gender)
    {
        // Assembles the appearance in a fixed order: body by age group and skin color, then
        // clothes and any head piece by social type and gender, then hair and beard by gender,
        // then hair color by age. Fields left unset keep their defaults; GenerateRandomNPC treats
        // a null head as having no head piece. Fixed lookups such as Standard, Brown or PlateMail
        // throw if the loaded libraries lack those keys.
        NPCAnimStruct animStruct = new NPCAnimStruct();

        // First pick the right body, it is determined by age of NPC
        switch (ageGroup)
        {
            // Every body library must contain a Standard key. A skin color other than White or
            // Black leaves body unset.
            case NPCAgeGroup.Kid:
                if (skinColor == NPCSkinColor.White)
                    animStruct.body = kidWhiteBodyPosturesLib["Standard"];
                else if (skinColor == NPCSkinColor.Black)
                    animStruct.body = kidBlackBodyPosturesLib["Standard"];

                break;
            case NPCAgeGroup.Young:
                if (skinColor == NPCSkinColor.White)
                    animStruct.body = youngWhiteBodyPosturesLib["Standard"];
                else if (skinColor == NPCSkinColor.Black)
                    animStruct.body = youngBlackBodyPosturesLib["Standard"];
                break;
            case NPCAgeGroup.Old:
                if (skinColor == NPCSkinColor.White)
                    animStruct.body = oldWhiteBodyPosturesLib["Standard"];
                else if (skinColor == NPCSkinColor.Black)
                    animStruct.body = oldBlackBodyPosturesLib["Standard"];
                break;
        }

        string key;

        // Special Social Class Cases
        if (socialType == NPCSocialType.Adventurer)
        {
            // Four named adventurer outfits get a matching hoodie. Any other outfit key falls
            // through to a random optional hat, where the extra slot means no hat.
            key = GetRandomKeyFromLibrary(adventurerClothesLib, false);
            animStruct.clothes = adventurerClothesLib[key];

            switch (key)
            {
                case "Adventurer_01_32x32":
                    animStruct.head = hoodiesLib["Brown"];
                    break;
                case "Adventurer_02_32x32":
                case "Adventurer_04_32x32":
                    animStruct.head = hoodiesLib["Green"];
                    break;
                case "Adventurer_03_32x32":
                    animStruct.head = hoodiesLib["Blue"];
                    break;
                default:

                    key = GetRandomKeyFromLibrary(hatsLib, true);
                    if (key != "")
                        animStruct.head = hatsLib[key];

                    break;
            }
        }
        else if (socialType == NPCSocialType.Clergy)
        {
            // Clergy follow the same pattern as adventurers, with brown, white or black hoodies
            // for the four named robes and an optional hat for any other.
            key = GetRandomKeyFromLibrary(clergyClothesLib, false);
            animStruct.clothes = clergyClothesLib[key];

            switch (key)
            {
                case "Clergy_01_32x32":
                    animStruct.head = hoodiesLib["Brown"];
                    break;
                case "Clergy_02_32x32":
                case "Clergy_04_32x32":
                    animStruct.head = hoodiesLib["White"];
                    break;
                case "Clergy_03_32x32":
                    animStruct.head = hoodiesLib["Black"];
                    break;
                default:
                    key = GetRandomKeyFromLibrary(hatsLib, true);
                    if (key != "")
                        animStruct.head = hatsLib[key];
                    break;
            }
        }
        else if (socialType == NPCSocialType.Soldier)
        {
            // Only LeatherArmor and PlateMail get a head piece. Any other armor key leaves head
            // null, which GenerateRandomNPC turns into a hidden head slot.
            key = GetRandomKeyFromLibrary(armorBodyLib, false);
            animStruct.clothes = armorBodyLib[key];

            switch (key)
            {
                case "LeatherArmor":
                    animStruct.head = hoodiesLib["Brown"];
                    break;
                case "PlateMail":
                    animStruct.head = armorHeadLib["PlateMail"];
                    break;
            }
        }

        else if (socialType == NPCSocialType.Peasant)
        {

            // Peasants of either gender only ever get an optional hat as a head piece;
            // GetRandomKeyFromLibrary decides the odds of going without.
            if (gender == NPCGender.Male)
            {
                key = GetRandomKeyFromLibrary(manPeasantClothesLib, false);
                animStruct.clothes = manPeasantClothesLib[key];
                key = GetRandomKeyFromLibrary(hatsLib, true);
                if (key != "")
                    animStruct.head = hatsLib[key];
            }
            else if (gender == NPCGender.Female)
            {
                key = GetRandomKeyFromLibrary(womanPeasantClothesLib, false);
                animStruct.clothes = womanPeasantClothesLib[key];
                key = GetRandomKeyFromLibrary(hatsLib, true);
                if (key != "")
                    animStruct.head = hatsLib[key];
            }
        }
        else if (socialType == NPCSocialType.Noble)
        {
            if (gender == NPCGender.Male)
            {
                // Only the 03 and 04 outfits add the black hoodie; every other male noble has no
                // head piece.
                key = GetRandomKeyFromLibrary(manNobleClothesLib, false);
                animStruct.clothes = manNobleClothesLib[key];
                if (key == "Man_Noble_03_32x32" || key == "Man_Noble_04_32x32")
                {
                    animStruct.head = hoodiesLib["Black"];
                }
            }
            else if (gender == NPCGender.Female)
            {
                key = GetRandomKeyFromLibrary(womanNobleClothesLib, false);
                animStruct.clothes = womanNobleClothesLib[key];

                // Every female noble gets a hoodie: red and blue for the two named outfits, and
                // green for all others.
                if (key == "Woman_Noble_01")
                {
                    animStruct.head = hoodiesLib["Red"];
                }
                else if (key == "Woman_Noble_02")
                {
                    animStruct.head = hoodiesLib["Blue"];
                }
                else
                {
                    animStruct.head = hoodiesLib["Green"];
                }
            }
        }

        // Hair is required for both genders. Men may also get a beard; women never get one here.
        if (gender == NPCGender.Male)
        {
            key = GetRandomKeyFromLibrary(manHairLib, false);
            animStruct.hair = manHairLib[key];
            key = GetRandomKeyFromLibrary(beardLib, true);
            if (key != "")
                animStruct.beard = beardLib[key];
        }
        else if (gender == NPCGender.Female)
        {
            key = GetRandomKeyFromLibrary(womanHairLib, false);
            animStruct.hair = womanHairLib[key];
        }

        // Old NPCs always get Gray. Others draw uniformly among all nine entries, so a younger NPC
        // also gets Gray about one time in nine.
        if (ageGroup == NPCAgeGroup.Old)
        {
            animStruct.hairColor = colorLibrary["Gray"];
        }
        else
        {
            var hairColors = new List<string>(colorLibrary.Keys);
            animStruct.hairColor = colorLibrary[hairColors[Random.Range(0, colorLibrary.Count)]];
        }

        return animStruct;
    }

    /// <summary>
    /// chance runs from 0 to 9. Rolls 1 to 4 always give one profession. Rolls 0, 5, 6 and 7 give
    /// two from age 20 up and one below that. Rolls 8 and 9 give three from 30 up, two from 20 to
    /// 29, and one below 20. An NPC of 35 therefore gets one with 40%, two with 40% and three with
    /// 20% odds.
    /// </summary>
    private int GenerateNumberOfProfessions(int age)
    {
        // Generate from one to three based on age
        var chance = Random.Range(0, 10);

        if (chance > 0 && chance <= 4)
        {
            return 1;
        }

        if (chance < 8)
        {
            if (age < 20)
                return 1;
            return 2;
        }

        if (age < 20)
            return 1;
        if (age < 30)
            return 2;
        return 3;
    }

    /// <summary>
    /// Gives an NPC without parents in the tree, such as a founder or a partner, a random
    /// personality, ability scores and perks. Scores scale with age over 60. The upper bound is
    /// MAX_ABILITY_POINTS times that ratio plus one, capped at MAX_ABILITY_POINTS, and the lower
    /// bound is a third of it plus one. With a limit of 10 and age 30, max is 6 and min is 3, so
    /// each score is 3, 4 or 5, because Random.Range excludes its upper int bound.
    /// </summary>
    private void GenerateInheritanceSeed(NPC npc)
    {
        var ageChance = npc.age / 60.0f;

        var personalityTypesLength = Enum.GetValues(typeof(NPCPersonalityType)).Length;
        // A roll below the enum's length is cast straight to the enum, so this reads personality
        // values as the indexes 0 to length - 1.
        npc.personalityType = (NPCPersonalityType)Random.Range(0, personalityTypesLength);

        var professionsToLearnCount = GenerateNumberOfProfessions(npc.age);

        var maxAbilityPoints = (int)(NPC_GLOBALS.MAX_ABILITY_POINTS * ageChance) + 1;
        if (maxAbilityPoints > NPC_GLOBALS.MAX_ABILITY_POINTS)
            maxAbilityPoints = NPC_GLOBALS.MAX_ABILITY_POINTS;

        var minAbilityPoints = maxAbilityPoints / 3 + 1;

        npc.STR = Random.Range(minAbilityPoints, maxAbilityPoints);
        npc.CHAR = Random.Range(minAbilityPoints, maxAbilityPoints);
        npc.INT = Random.Range(minAbilityPoints, maxAbilityPoints);

        // Draws one to three perks. The inner loop redraws until it lands on a perk the NPC does
        // not hold yet, and each new perk is stored with the value false.
        int perksCount = Random.Range(1, 4);

        for (int i = 0; i < perksCount; i++)
        {
            NPCPerkName ranPerk;
            while (true)
            {
                ranPerk = (NPCPerkName)Random.Range(0, Enum.GetValues(typeof(NPCPerkName)).Length);
                if (!npc.perks.ContainsKey(ranPerk))
                {
                    break;
                }
            }
            npc.perks.Add(ranPerk, false);
        }
    }

    /// <summary>
    /// Sets a child's personality, ability scores and, past age 20, perks from its parents. Each
    /// score is copied from one parent and scaled by the child's age over 60, unlike the random
    /// ranges of GenerateInheritanceSeed.
    /// </summary>
    private void ApplyInheritance(NPC npc, NPC mom, NPC dad)
    {
        var ageChance = npc.age / 60.0f;

        // maxOfTwo minus half the gap gives the parents' mean index: mom at 4 and dad at 1 give 4
        // - 3 / 2 = 2.5. Adding a roll of 0 or 1 and truncating yields 2 or 3, so the child lands
        // on the mean rounded down or one above it.
        float maxOfTwo;

        // Personality traits get modified negative and positive by one of the parents
        if (mom.personalityType > dad.personalityType)
            maxOfTwo = (int)mom.personalityType;
        else
            maxOfTwo = (int)dad.personalityType;

        // Inherit the temperament, but relax it by one or two points both ways

        var nextBestTemperament = maxOfTwo - Mathf.Abs((int)mom.personalityType - (int)dad.personalityType) / 2.0f;
        var positiveNegative = Random.Range(0, 2);

        // Kept within the enum: parents both of the last type and a roll of one would pass it.
        npc.personalityType = (NPCPersonalityType)Mathf.Min((int)(nextBestTemperament + Random.Range(0,2)), Enum.GetValues(typeof(NPCPersonalityType)).Length - 1);

        var parentSkills = new List<NPCProfessionName>();

        // First assign all known professions from parents
        foreach (var profession in mom.GetKnownProfessions())
        {
            if (!parentSkills.Contains(profession))
                // Avoid duplicates
                parentSkills.Add(profession);
        }

        foreach (var profession in dad.GetKnownProfessions())
        {
            if (!parentSkills.Contains(profession))
                parentSkills.Add(profession);
        }

        var professionsToLearnCount = GenerateNumberOfProfessions(npc.age);

        // Baby only get stats from their moms and dads
        if (npc.gender == NPCGender.Male)
        {
            // Each child stat is the same stat of one parent, scaled by the child's age over 60.
            // For example, age 30 with a dad STR of 8 gives 4.
            npc.STR = (int)(dad.STR * ageChance);
            npc.CHAR = (int)(mom.CHAR * ageChance);
            npc.INT = (int)(dad.INT * ageChance);
        }
        else
        {
            // Girls take strength and intelligence from mom and charisma from dad, the mirror
            // image of the boys' split.
            npc.STR = (int)(mom.STR * ageChance);
            npc.CHAR = (int)(dad.CHAR * ageChance);
            npc.INT = (int)(mom.INT * ageChance);
        }

        // Children can learn stuff of their own too, in fact if NPC is not a kid

        if (npc.age > 20)
        {
            // Perks can be inherited as well -> one perk can be inherited from one of the parents
            // perks can be avaible from both so that level of a perk can be later calculated
            var searchList = new List<NPCPerkName>();
            // Both parents' perks go into one list and repeats are kept, so a perk held by both
            // appears twice and is twice as likely to be drawn.
            foreach (var perk in mom.perks)
            {
                searchList.Add(perk.Key);
            }

            foreach (var perk in dad.perks)
            {
                searchList.Add(perk.Key);
            }

            // Random number of perks that can be inherited from one NPC
            int perksCount = Random.Range(1, 4);

            for (int i = 0; i < perksCount; i++)
            {
                NPCPerkName ranPerk;
                while (true)
                {
                    // Each draw removes one entry from the parent list; once that list is empty,
                    // draws fall back to any perk name. A perk the child already holds is
                    // discarded and the loop draws again, so a child can end up with a perk
                    // neither parent had.
                    if (searchList.Count == 0)
                    {
                        ranPerk = (NPCPerkName)Random.Range(0, Enum.GetValues(typeof(NPCPerkName)).Length);
                    }
                    else
                    {
                        ranPerk = searchList[Random.Range(0, searchList.Count)];
                        searchList.Remove(ranPerk);
                    }

                    if (!npc.perks.ContainsKey(ranPerk))
                        break;
                }
                npc.perks.Add(ranPerk, false);
            }


        }
    }

    /// <summary>
    /// Adventurers and soldiers use the peasant first-name lists. A social type outside the five
    /// cases returns the empty string. Picks are uniform by position and never remove names, so
    /// first names repeat freely across NPCs.
    /// </summary>
    private string GenerateNPCFirstName(NPCSocialType type, NPCGender gender)
    {
        var name = "";

        int index;
        switch (type)
        {
            // Badly Defined Classes
            case NPCSocialType.Adventurer:
                if (gender == NPCGender.Male)
                {
                    index = Random.Range(0, firstPeasantNamesMan.Count);
                    name = firstPeasantNamesMan[index];
                }
                else
                {
                    index = Random.Range(0, firstPeasantNamesWoman.Count);
                    name = firstPeasantNamesWoman[index];
                }

                break;
            case NPCSocialType.Peasant:
                if (gender == NPCGender.Male)
                {
                    index = Random.Range(0, firstPeasantNamesMan.Count);
                    name = firstPeasantNamesMan[index];
                }
                else
                {
                    index = Random.Range(0, firstPeasantNamesWoman.Count);
                    name = firstPeasantNamesWoman[index];
                }

                break;
            case NPCSocialType.Noble:
                if (gender == NPCGender.Male)
                {
                    index = Random.Range(0, firstNobleNamesMan.Count);
                    name = firstNobleNamesMan[index];
                }
                else
                {
                    index = Random.Range(0, firstNobleNamesWoman.Count);
                    name = firstNobleNamesWoman[index];
                }

                break;
            case NPCSocialType.Clergy:
                if (gender == NPCGender.Male)
                {
                    index = Random.Range(0, firstClergyNamesMan.Count);
                    name = firstClergyNamesMan[index];
                }
                else
                {
                    index = Random.Range(0, firstClergyNamesWoman.Count);
                    name = firstClergyNamesWoman[index];
                }

                break;
            case NPCSocialType.Soldier:
                if (gender == NPCGender.Male)
                {
                    index = Random.Range(0, firstPeasantNamesMan.Count);
                    name = firstPeasantNamesMan[index];
                }
                else
                {
                    index = Random.Range(0, firstPeasantNamesWoman.Count);
                    name = firstPeasantNamesWoman[index];
                }

                break;
        }

        return name;
    }

    /// <summary>
    /// Unlike first names, each pick removes the surname from its list. Adventurer, Peasant and
    /// Soldier all draw from lastPeasantNames, so those lineages never share a surname. A type
    /// outside the five cases returns the empty string and leaves every list untouched.
    /// </summary>
    private string GenerateNPCLastName(NPCSocialType type)
    {
        var name = "";
        int index;
        switch (type)
        {
            // Badly Defined Classes
            case NPCSocialType.Adventurer:
                index = Random.Range(0, lastPeasantNames.Count);
                name = lastPeasantNames[index];
                lastPeasantNames.RemoveAt(index);
                break;
            case NPCSocialType.Peasant:
                index = Random.Range(0, lastPeasantNames.Count);
                name += lastPeasantNames[index];
                lastPeasantNames.RemoveAt(index);
                break;
            case NPCSocialType.Noble:
                index = Random.Range(0, lastNobleNames.Count);
                name += lastNobleNames[index];
                lastNobleNames.RemoveAt(index);
                break;
            case NPCSocialType.Clergy:
                index = Random.Range(0, lastClergyNames.Count);
                name += lastClergyNames[index];
                lastClergyNames.RemoveAt(index);
                break;
            case NPCSocialType.Soldier:
                index = Random.Range(0, lastPeasantNames.Count);
                name += lastPeasantNames[index];
                lastPeasantNames.RemoveAt(index);
                break;
        }

        return name;
    }

    // Create a generic lineage of generations for a given starting npc
    // The instantiated NPC that allows access to entire lineage structure

    public NPCLineage GenerateNewLineage(int generations, NPCSocialType socialType)
    {
        // generations counts the founder's own level. Below one there is nothing to build, so an
        // error is logged and null is returned. With generations 3 the founder is dead and the
        // tree grows two levels below it.
        if (generations < 1)
        {
            Debug.LogError("Lineage can't have less than one generation");
            return null;
        }

        // The surname is drawn once per lineage, and the lineage id is read from the counter
        // before it is incremented.
        var lineage = new NPCLineage(GenerateNPCLastName(socialType), NPClineageIdCounter);
        NPClineageIdCounter++;

        // Founder age runs from 25 to 59 because the upper int bound is excluded; gender and skin
        // color are even coin flips.
        var ageMin = 25;
        var ageMax = 60;
        var rndGender = Random.Range(0, 2) == 0 ? NPCGender.Male : NPCGender.Female;
        var rndSkinColor = Random.Range(0, 2) == 0 ? NPCSkinColor.Black : NPCSkinColor.White;
        var npc = GenerateRandomNPC(socialType, ageMin, ageMax, rndGender, rndSkinColor);

        npc.mom = null;
        npc.dad = null;

        npc.children = null;
        npc.siblings = null;

        npc.directLineageMember = true;

        npc.lineage = lineage;

        // The founder is alive only in trees of one or two generations; deeper trees start from a
        // dead ancestor.
        if (generations > 2)
            npc.alive = false;
        else
            npc.alive = true;

        GenerateInheritanceSeed(npc);
        lineage.lineageMembers.Add(npc);
        // The founder comes first, then everything the recursion returns. With generations of at
        // least 2, treeLevel is nonzero and siblingCounter is 0, so the founder is certain to get
        // a partner and children. With generations 1, a partner comes only on a coin flip and no
        // children are made.
        lineage.lineageMembers.AddRange(RecursivelyGenerateLineageNode(npc, generations - 1, 0));

        // Associate NPCs with their respective families
        var aliveMembers = lineage.GetAliveMembers();
        var lineageFamilies = new List<NPCFamily>();
        // Each pass takes the first remaining alive member and climbs through living parents to
        // the highest living ancestor, preferring the parent who is a direct lineage member. An
        // NPCFamily is built from that ancestor and its members are struck from the remaining
        // list. The loop runs until the families built have removed every alive member.
        while (aliveMembers.Count > 0)
        {
            // Going to have all starting NPCs be the youngest ones
            var youngestAliveNPC = aliveMembers[0];

            NPC youngerNPCfromDirectLineage, youngerNPCfromPartnerLineage;
            while (true)
            {
                youngerNPCfromDirectLineage = null;
                youngerNPCfromPartnerLineage = null;

                // find parents

                if (youngestAliveNPC.mom != null)
                    if (youngestAliveNPC.mom.alive)
                        if (youngestAliveNPC.mom.directLineageMember)
                            youngerNPCfromDirectLineage = youngestAliveNPC.mom;
                        else
                            youngerNPCfromPartnerLineage = youngestAliveNPC.mom;

                if (youngestAliveNPC.dad != null)
                    if (youngestAliveNPC.dad.alive)
                        if (youngestAliveNPC.dad.directLineageMember)
                            youngerNPCfromDirectLineage = youngestAliveNPC.dad;
                        else
                            youngerNPCfromPartnerLineage = youngestAliveNPC.dad;

                if (youngerNPCfromDirectLineage != null)
                    youngestAliveNPC = youngerNPCfromDirectLineage;
                else if (youngerNPCfromPartnerLineage != null)
                    youngestAliveNPC = youngerNPCfromPartnerLineage;
                else
                    break;
            }

            // youngestAliveNPC is at top of lineage now, generate family tree
            var family = new NPCFamily(lineage, youngestAliveNPC);

            lineageFamilies.Add(family);

            foreach (var familyMember in family.familyMembers)
                aliveMembers.Remove(familyMember);
        }


        return lineage;
    }

    /// <summary>
    /// Builds the subtree under one direct-line NPC and returns every NPC it created: the partner
    /// if any, then the children in shuffled order, then each child's own subtree. treeLevel is the
    /// number of generations still to create below npc. siblingCounter is npc's birth position
    /// among its siblings, and 0 marks the child that must carry the line on.
    /// </summary>
    private List<NPC> RecursivelyGenerateLineageNode(NPC npc, int treeLevel, int siblingCounter)
    {
        var newNPCs = new List<NPC>();

        // Base case, no children, no partner and this is last generation
        if (siblingCounter == 0 && treeLevel != 0)
        {
            // Needs a partner so that it can have children
            var forceDead = treeLevel <= 2 ? Random.Range(0, 4) == 0 : true ;
            // The first child always gets a partner while levels remain, so newNPCs[0] below is
            // that partner. At levels 2 and below, a 1-in-4 roll makes the partner dead; above
            // them, like the founder of such a lineage, partners and children are dead.
            newNPCs.Add(GeneratePartner(npc, !forceDead));
        }
        else if (npc.age >= 18 && Random.Range(0, 2) == 0)
        {
            // If not forced, old NPC still has a chance of having a partner
            var forceDead = treeLevel <= 2 ? Random.Range(0, 4) == 0 : true;
            newNPCs.Add(GeneratePartner(npc, !forceDead));
        }


        if (treeLevel == 0)
            // We reached the end of lineage tree so we earlier return before we generate them
            return newNPCs;

        // If npc is generating with a partner, or it is a sibling of one, do another round of children for them
        if (siblingCounter == 0 || (newNPCs.Count > 0 && Random.Range(0, 2) == 0))
        {
            // Here newNPCs[0] is always the partner. A first-born always got one above, and later
            // siblings only pass the test when they did; for them a coin flip decides whether they
            // have children.
            NPC mom, dad;

            // Random number of children at least 1 and maximum 3
            if (npc.gender == NPCGender.Male)
            {
                mom = newNPCs[0];
                dad = npc;
            }
            else
            {
                mom = npc;
                dad = newNPCs[0];
            }

            var siblings = new List<NPC>();

            // 1: 1/6, 2: 1/3, 3: 1/2
            var siblingGroups = Random.Range(0, 6);

            // Roll 0 gives one child, 1 or 2 give two children, and 3 to 5 give three.
            if (siblingGroups == 0)
                siblingGroups = 1;
            else if (siblingGroups > 0 && siblingGroups < 3)
                siblingGroups = 2;
            else
                siblingGroups = 3;

            for (var i = 0; i < siblingGroups; i++)
            {
                // Children at levels above 2 are always dead; at levels 2 and below each one lives
                // with odds of three in four. Only the first child, which later recurses with
                // siblingCounter 0, is created with mustHaveChildren, which raises its minimum age
                // to 20.
                var forceDead = treeLevel <= 2 ? Random.Range(0, 4) == 0 : true;
                siblings.Add(GenerateChild(mom, dad, !forceDead, i == 0 && treeLevel > 0));
            }


            // Each child's siblings list gets all the children and then drops the child itself, so
            // in a family of three each child lists the other two.
            for (var i = 0; i < siblingGroups; i++)
            {
                siblings[i].siblings.AddRange(siblings);
                siblings[i].siblings.Remove(siblings[i]);
            }

            // Now assigns siblings to parents, each of them has a chance to be the first member
            var unassignedSiblings = new List<NPC>();
            unassignedSiblings.AddRange(siblings);

            // Fresh lists replace both parents' children, including the null that GeneratePartner
            // gave the partner. Children are then added in random order, the same order they take
            // in newNPCs.
            mom.children = new List<NPC>();
            dad.children = new List<NPC>();

            while (unassignedSiblings.Count > 0)
            {
                var ranNumber = Random.Range(0, unassignedSiblings.Count);

                newNPCs.Add(unassignedSiblings[ranNumber]);
                mom.children.Add(unassignedSiblings[ranNumber]);
                dad.children.Add(unassignedSiblings[ranNumber]);
                unassignedSiblings.RemoveAt(ranNumber);
            }

            // Recursion follows creation order, not the shuffled order, so the child created first
            // gets siblingCounter 0 and is the one certain to get a partner and children.
            var childSiblingCounter = 0;
            foreach (var sibling in siblings)
            {
                newNPCs.AddRange(RecursivelyGenerateLineageNode(sibling, treeLevel - 1, childSiblingCounter));
                childSiblingCounter++;
            }
        }

        return newNPCs;
    }

    /// <summary>
    /// Creates an opposite-gender partner of the same social type and lineage, linked both ways
    /// through partner. If both the NPC and the new partner are alive, the partner is within four
    /// years of the NPC: an NPC of 30 gives 26 to 33, as the upper bound is excluded. Otherwise the
    /// partner can be any age from 20 to 59. Partners are not direct lineage members, have no
    /// parents in the tree, and get random stats from GenerateInheritanceSeed.
    /// </summary>
    private NPC GeneratePartner(NPC npc, bool alive)
    {
        int minAge, maxAge;


        if (npc.alive && alive)
        {
            minAge = npc.age - 4;
            maxAge = npc.age + 4;
        }
        else
        {
            minAge = 20;
            maxAge = 60;
        }

        var gender = npc.gender == NPCGender.Male ? NPCGender.Female : NPCGender.Male;
        var skinColor = Random.Range(0, 2) == 0 ? NPCSkinColor.Black : NPCSkinColor.White;
        var partner = GenerateRandomNPC(npc.socialType, minAge, maxAge, gender, skinColor);

        partner.lineage = npc.lineage;

        partner.partner = npc;
        partner.mom = null;
        partner.dad = null;
        partner.children = null;
        partner.alive = alive;
        partner.directLineageMember = false;
        partner.siblings = null;

        npc.partner = partner;

        GenerateInheritanceSeed(partner);

        return partner;
    }

    /// <summary>
    /// maxAge keeps a living child at least 15 years younger than its youngest living parent. Mom
    /// at 40 and dad at 44, both alive, give 25, so the child is 2 to 24, or 20 to 24 with
    /// mustHaveChildren. A dead child, or one whose parents are both dead, can be any age up to 59.
    /// </summary>
    private NPC GenerateChild(NPC mom, NPC dad, bool alive, bool mustHaveChildren)
    {
        int maxAge;

        if (mom.alive || dad.alive)
        {
            if (alive)
            {
                if (mom.alive && dad.alive)
                    maxAge = mom.age >= dad.age ? dad.age : mom.age;
                else
                    maxAge = !mom.alive ? dad.age : mom.age;
                maxAge -= 15;
            }
            else
            {
                maxAge = 60;
            }
        }
        else
        {
            maxAge = 60;
        }

        NPC child;

        int ageMin;
        if (mustHaveChildren)
            ageMin = 20;
        else
            ageMin = 2;

        // Parents of one skin color pass it on, and mixed parents give each color with even odds.
        // Gender is a coin flip either way, and the social type always comes from mom.
        if (mom.skinColor == dad.skinColor)
        {
            var gender = Random.Range(0, 2) == 0 ? NPCGender.Male : NPCGender.Female;

            child = GenerateRandomNPC(mom.socialType, ageMin, maxAge, gender, mom.skinColor);
        }
        else
        {
            var gender = Random.Range(0, 2) == 0 ? NPCGender.Male : NPCGender.Female;
            var skinColor = Random.Range(0, 2) == 0 ? NPCSkinColor.Black : NPCSkinColor.White;

            child = GenerateRandomNPC(mom.socialType, ageMin, maxAge, gender, skinColor);
        }

        // Children share mom's lineage and are direct members. ApplyInheritance runs last because
        // it reads the age that GenerateRandomNPC has just set.
        child.lineage = mom.lineage;
        child.directLineageMember = true;
        child.mom = mom;
        child.dad = dad;
        child.alive = alive;
        child.children = null;

        ApplyInheritance(child, mom, dad);

        return child;
    }

    /// <summary>
    /// Spawns, registers and dresses a single NPC and returns it with its GameObject inactive. Age
    /// is drawn from ageMin up to ageMax - 1 and sorted into Kid below 18, Young below 40 and Old
    /// from 40; the age group picks the body and the hair color. Only the first name is set here;
    /// the surname is passed to NPCLineage in GenerateNewLineage.
    /// </summary>
    public NPC GenerateRandomNPC(NPCSocialType socialType, int ageMin, int ageMax, NPCGender gender, NPCSkinColor skinColor)
    {
        // Instantiates NPC and generates visuals, basic stats and professions from distribution

        var NPCGO = UnityEngine.Object.Instantiate(NPCprefab);
        // Reads NPCManager's singleton, so that manager must exist before any NPC is generated.
        NPCGO.transform.parent = NPCManager.instance.NPCtransform;

        var socialColorRandIndex = Random.Range(0, colorLibrary.Count);

        var headSlotOn = false;
        var chance = 0;

        var age = Random.Range(ageMin, ageMax);
        NPCAgeGroup ageGroup;
        if (age < 18)
            ageGroup = NPCAgeGroup.Kid;
        else if (age < 40)
            ageGroup = NPCAgeGroup.Young;
        else
            ageGroup = NPCAgeGroup.Old;

        // Generate NPC Script Attributes and components
        var npc = NPCGO.GetComponent<NPC>();
        npc.ageType = ageGroup;
        npc.gender = gender;
        npc.socialType = socialType;
        npc.skinColor = skinColor;
        npc.firstName = GenerateNPCFirstName(socialType, gender);

        // The id is taken from the counter and used as the NPCDatabase key, and the counter
        // advances only after registration; Add would throw on a repeated id.
        npc.id = NPCidCounter;
        npc.age = age;

        // Create speech bubble
        var speechGO = UnityEngine.Object.Instantiate(NPCSpeechBubble, NPCGO.transform);
        // The speech bubble and progress bar are parented to the NPC so they follow it; the bar
        // starts hidden.
        npc.speechBubble = speechGO.GetComponent<SpeechBubble>();
        npc.speechBubble.SetupSpeechBubble();

        // Create floating progress bar
        var progressBarGO = UnityEngine.Object.Instantiate(NPCProgressBar, NPCGO.transform);
        npc.progressBar = progressBarGO.GetComponent<ProgressBar>();
        progressBarGO.SetActive(false);

        NPCManager.instance.NPCDatabase.Add(npc.id, npc);
        NPCidCounter++;

        // Generate Body Part Data From Assets
        var newAnimStruct = CreateNPCAnimStruct(skinColor, ageGroup, socialType, gender);

        // headSlotOn ends up true whenever a head piece was chosen, whatever the roll
        // gives, and false otherwise.
        if (newAnimStruct.head != null)
        {
            chance = Random.Range(0, 6);
            if (chance == 0)
                headSlotOn = true;
            else
                headSlotOn = false;

            headSlotOn = true;
        }
        else
        {
            headSlotOn = false;
        }

        // Finally set the visuals
        npc.SetupVisuals(newAnimStruct, headSlotOn);

        // Give some starting items and proclivities
        npc.equipment.bodyEquipment = EconomyManager.instance.CreateLoot(LootName.Clothes);
        npc.equipment.headEquipment = EconomyManager.instance.CreateLoot(LootName.Helmet);
        npc.equipment.leftHandEquipment = EconomyManager.instance.CreateLoot(LootName.Sword);
        npc.equipment.rightHandEquipment = EconomyManager.instance.CreateLoot(LootName.LeatherShield);
        npc.equipment.jewelryEquipment = EconomyManager.instance.CreateLoot(LootName.Jewelery);

        // Every NPC starts with the same kit: five equipped loot items from EconomyManager, 20
        // apples, 5 beers, a knife and a hammer, whatever its class or age.
        npc.inventory.AddResource(ResourceName.Apples, 20);
        npc.inventory.AddResource(ResourceName.Beer, 5);

        npc.inventory.AddLoot(EconomyManager.instance.CreateLoot(LootName.Knife));
        npc.inventory.AddLoot(EconomyManager.instance.CreateLoot(LootName.Hammer));

        npc.equipment.twoHandedEqupimentOn = false;

        // Mood runs from -100 to 99, since the upper int bound is excluded.
        npc.MOOD = Random.Range(-100, 100);

        // With debugging on, each NPC gets all ten listed professions, each created with the
        // argument 5; any profession it already has is kept as it is.
        if (DebugConfig.DEBUG_ON)
        {
            if (!npc.professions.ContainsKey(NPCProfessionName.Farming))
                npc.professions.Add(NPCProfessionName.Farming, NPCManager.instance.CreateNPCProfession(NPCProfessionName.Farming, 5));
            if (!npc.professions.ContainsKey(NPCProfessionName.Mining))
                npc.professions.Add(NPCProfessionName.Mining, NPCManager.instance.CreateNPCProfession(NPCProfessionName.Mining, 5));
            if (!npc.professions.ContainsKey(NPCProfessionName.Smelting))
                npc.professions.Add(NPCProfessionName.Smelting, NPCManager.instance.CreateNPCProfession(NPCProfessionName.Smelting, 5));
            if (!npc.professions.ContainsKey(NPCProfessionName.Cooking))
                npc.professions.Add(NPCProfessionName.Cooking, NPCManager.instance.CreateNPCProfession(NPCProfessionName.Cooking, 5));
            if (!npc.professions.ContainsKey(NPCProfessionName.Blacksmithing))
                npc.professions.Add(NPCProfessionName.Blacksmithing, NPCManager.instance.CreateNPCProfession(NPCProfessionName.Blacksmithing, 5));
            if (!npc.professions.ContainsKey(NPCProfessionName.Fishing))
                npc.professions.Add(NPCProfessionName.Fishing, NPCManager.instance.CreateNPCProfession(NPCProfessionName.Fishing, 5));
            if (!npc.professions.ContainsKey(NPCProfessionName.Masoning))
                npc.professions.Add(NPCProfessionName.Masoning, NPCManager.instance.CreateNPCProfession(NPCProfessionName.Masoning, 5));
            if (!npc.professions.ContainsKey(NPCProfessionName.Tailoring))
                npc.professions.Add(NPCProfessionName.Tailoring, NPCManager.instance.CreateNPCProfession(NPCProfessionName.Tailoring, 5));
            if (!npc.professions.ContainsKey(NPCProfessionName.Foraging))
                npc.professions.Add(NPCProfessionName.Foraging, NPCManager.instance.CreateNPCProfession(NPCProfessionName.Foraging, 5));
            if (!npc.professions.ContainsKey(NPCProfessionName.Milling))
                npc.professions.Add(NPCProfessionName.Milling, NPCManager.instance.CreateNPCProfession(NPCProfessionName.Milling, 5));
        }

        // The object is deactivated after all setup, so a caller must activate it before it shows
        // or runs its updates.
        NPCGO.SetActive(false);

        return npc;
    }
}
