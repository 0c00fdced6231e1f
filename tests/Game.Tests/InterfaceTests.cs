/*
 * Drives a full game through Play scripts of input steps and checks the results: camera panning,
 * zoom and its limits, the resource HUD and its floating labels, the language file, sounds and
 * their channels, and the Escape key across the panels. Play.Output gathers the console lines, so
 * the tests search it for sounds, errors and exceptions.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 3, 13, 14, 15 and 16: camera, economy HUD, language file, sound, dialogues and menus.</summary>
public class InterfaceTests
{
    /// <summary>
    /// After each change two frames pass, so a frame first sees Escape held and, after the release,
    /// sees it in GetKeyUp.
    /// </summary>
    private static readonly string[] Escape = { "key Escape", "frames 2", "key Escape up", "frames 2" };

    private static Vector3 CameraPosition()
    {
        return Camera.main.transform.position;
    }

    [Fact]
    public void AxesPanTheCameraAndTheWheelStepsTheZoom()
    {
        Play play = new Play();
        // The camera starts at the middle of the 64-cell map.
        Assert.Equal(new Vector3(32, 32, -100), CameraPosition());

        // 50 units a second: half a second to the right is 25 cells.
        play.Run("axis Horizontal 1", "frames 30", "axis Horizontal 0");
        // At 60 frames a second, 30 frames is half a second, so 32 + 25 = 57.
        Assert.Equal(57f, CameraPosition().x, 2);
        Assert.Equal(32f, CameraPosition().y, 2);

        play.Run("scroll -0.1", "frames 120");
        // One step out doubles the size from 16.875 to 33.75. At 16.875, 1080 pixels span 33.75
        // units, which is 32 pixels a cell.
        Assert.Equal(33.75f, Camera.main.orthographicSize, 0.01f);
        // Two steps only: a further step out stays, one step in returns.
        play.Run("scroll -0.1", "frames 120");
        Assert.Equal(33.75f, Camera.main.orthographicSize, 0.01f);
        play.Run("scroll 0.1", "frames 120");
        Assert.Equal(16.875f, Camera.main.orthographicSize, 0.01f);

        // Left Control held: the wheel does nothing.
        play.Run("key LeftControl", "scroll -0.1", "frames 60", "key LeftControl up");
        Assert.Equal(16.875f, Camera.main.orthographicSize, 0.01f);
        Assert.DoesNotContain("Exception", play.Output);
    }

    [Fact]
    public void CameraStopsAtTheMapEdgePlusTheDeadZone()
    {
        Play play = new Play();
        // Half the view is 30 by 16.875 cells; the view may pass each edge by 24 cells.
        play.Run("axis Horizontal 1", "axis Vertical 1", "frames 120");
        // The half-width is 16.875 × 1920 / 1080 = 30. Going right, the centre stops at 64 − 30 +
        // 24 = 58, and going up at 64 − 16.875 + 24 = 71.125.
        Assert.Equal(64 - 30 + 24f, CameraPosition().x, 2);
        Assert.Equal(64 - 16.875f + 24f, CameraPosition().y, 2);
        // 180 frames give enough time to travel from the upper limits to the lower ones, 30 − 24 =
        // 6 and 16.875 − 24 = −7.125.
        play.Run("axis Horizontal -1", "axis Vertical -1", "frames 180");
        Assert.Equal(30 - 24f, CameraPosition().x, 2);
        Assert.Equal(16.875f - 24f, CameraPosition().y, 2);
    }

    [Fact]
    public void SelectedInputFieldFreezesPanningUntilTheEditEnds()
    {
        Play play = new Play();
        GameObject fieldObject = new GameObject("NameField");
        // The object stays inactive while its components are added, so it activates only after
        // editOn.inputField has been set.
        fieldObject.SetActive(false);
        InputField field = fieldObject.AddComponent<InputField>();
        InputEditOn editOn = fieldObject.AddComponent<InputEditOn>();
        editOn.inputField = field;
        fieldObject.SetActive(true);

        // The player selects the field and holds an axis while typing.
        editOn.OnSelect(new UnityEngine.EventSystems.BaseEventData());
        play.Run("axis Horizontal 1", "frames 30");
        // The axis is held, but while the field is selected the camera stays at 32.
        Assert.Equal(32f, CameraPosition().x, 2);

        // Ending the edit lets the camera move again.
        play.Run("type NameField Mill Lane", "frames 30");
        Assert.Equal("Mill Lane", field.text);
        // The axis was still 1, so the 30 frames after the edit move the camera the same 25 cells
        // as in the first test.
        Assert.Equal(57f, CameraPosition().x, 2);
    }

    [Fact]
    public void HudListsTheStockAndSpendingAndGainShowLabelsThatGoAway()
    {
        Play play = new Play();
        Assert.Equal(EconomyManager.instance.playerInventory.GetResourceContent().Count,
            Object.FindObjectsOfType<UIPlayerResourcesListItem>().Length);
        // Before anything is placed, the list shows a stock of 200.
        Assert.Contains("Amount: 200", play.Run("look"));

        play.Run("click BuildMenuToggle", "frames 2", "click Chest", "frames 2");
        Vector3Int cell = Play.FreeLand(1, 1);
        string placed = play.Run(Play.ClickAt(cell.x, cell.y).Concat(new[] { "look" }).ToArray());
        // Placing a chest takes 4 planks, so the stock goes from 100 to 96. The HUD shows both the
        // −4 label and the new total.
        Assert.Equal(96, EconomyManager.instance.playerInventory.GetResourceContent()[ResourceName.WoodPlank].amount);
        Assert.Contains("Amount: -4", placed);
        Assert.Contains("Amount: 96", placed);

        List<ResourceAmountPair> gain = new List<ResourceAmountPair> { new ResourceAmountPair(ResourceName.Fish, 3) };
        // A gain shows a +3 label and a total of 3. Since the player now holds fish, it also sets
        // the shared hasFish world state.
        EconomyManager.instance.GainPlayerResources(gain, new Vector3(20, 20, 0));
        string gained = play.Run("frames 1", "look");
        Assert.Contains("Amount: +3", gained);
        Assert.Contains("Amount: 3", gained);
        Assert.True(WorldManager.instance.sharedWorldStates["hasFish"]);

        // The spending and gain labels have gone after 130 frames, and no UISpendingLabel objects
        // remain.
        string later = play.Run("frames 130", "look");
        Assert.DoesNotContain("Amount: -4", later);
        Assert.DoesNotContain("Amount: +3", later);
        Assert.Empty(Object.FindObjectsOfType<UISpendingLabel>());
    }

    [Fact]
    public void SpendingBeyondTheStockTakesNothingAndUsingItUpClearsItsFlag()
    {
        Play play = new Play();
        EconomyManager economy = EconomyManager.instance;
        List<ResourceAmountPair> tooMuch = new List<ResourceAmountPair> { new ResourceAmountPair(ResourceName.Silk, 11) };
        // The stock is 10 silk, so asking for 11 fails as a whole: the stock stays at 10 and no
        // label appears.
        Assert.False(economy.SpendPlayerResources(tooMuch, Vector3.zero));
        Assert.Equal(10, economy.playerInventory.GetResourceContent()[ResourceName.Silk].amount);
        Assert.Empty(Object.FindObjectsOfType<UISpendingLabel>());

        List<ResourceAmountPair> all = new List<ResourceAmountPair> { new ResourceAmountPair(ResourceName.Silk, 10) };
        // Spending exactly the stock succeeds and empties it, which clears hasSilk.
        Assert.True(economy.SpendPlayerResources(all, Vector3.zero));
        Assert.False(WorldManager.instance.sharedWorldStates["hasSilk"]);
        Assert.Contains("Amount: -10", play.Run("look"));
    }

    [Fact]
    public void EveryNameAndTextTheScreensAskForIsInTheLanguageFile()
    {
        Play play = new Play();
        string menu = play.Run("click BuildMenuToggle", "frames 2", "look");
        Assert.Contains("text Label: Wooden Wall", menu);
        Assert.Contains("text Label: Farmland", menu);

        LocalizationManager localization = LocalizationManager.instance;
        foreach (BuildMenuButton button in Object.FindObjectsOfType<BuildMenuButton>())
        {
            Assert.False(string.IsNullOrEmpty(button.menuAsset.GetName()));
            Assert.False(string.IsNullOrEmpty(button.menuAsset.GetUIFlavorText()));
        }
        string[] uiKeys = { "RequiresLabel", "ProfessionLevelLabel", "ConfirmZoneChangeMessage", "ZoneUnsavedErrorMessage",
            "ConfirmOwnershipCancelMessage", "YesLabel", "NoLabel", "FamilyHeadLabel", "AgeLabel", "StrengthLabel",
            "IntelligenceLabel", "CharismaLabel", "MoodLabel" };
        // Each TenureType member also needs a key made of "TenureType_" followed by the member's
        // name.
        foreach (string key in uiKeys.Concat(System.Enum.GetNames(typeof(TenureType)).Select(t => "TenureType_" + t)))
            Assert.NotNull(localization.GetUIText(key));
        // The NPC details name each gender, social type, personality and profession.
        foreach (NPCGender gender in System.Enum.GetValues(typeof(NPCGender)))
            Assert.NotNull(localization.GetDisplayName(gender));
        foreach (NPCSocialType social in System.Enum.GetValues(typeof(NPCSocialType)))
            Assert.NotNull(localization.GetDisplayName(social));
        foreach (NPCPersonalityType personality in System.Enum.GetValues(typeof(NPCPersonalityType)))
            Assert.NotNull(localization.GetDisplayName(personality));
        foreach (NPCProfessionName profession in System.Enum.GetValues(typeof(NPCProfessionName)))
            Assert.NotNull(localization.GetDisplayName(profession));
        // A missing key would show up in the output as a line starting with Error:.
        Assert.DoesNotContain("Error:", play.Output);
    }

    [Fact]
    public void LanguageFileHoldsOnlyTheFlavourKeysTheAssetsAskFor()
    {
        Play play = new Play();
        play.Run("click BuildMenuToggle", "frames 2");
        // Reflection reads each asset's public UIFlavorTextKey field to collect the flavour keys
        // that the build buttons ask for.
        HashSet<string> asked = new HashSet<string>(Object.FindObjectsOfType<BuildMenuButton>()
            .Select(b => (string)b.menuAsset.GetType().GetField("UIFlavorTextKey").GetValue(b.menuAsset)));
        // The key on a line is the text before its first "=", taken only from lines that hold
        // "FlavorText=".
        string[] inFile = System.IO.File.ReadAllLines("Resources/Localization/en_US.txt")
            .Where(l => l.Contains("FlavorText=")).Select(l => l.Substring(0, l.IndexOf('='))).ToArray();
        // The two sorted sets must match both ways. A key the assets ask for but the file lacks
        // fails the test, and so does a file key that no asset asks for. Distinct means a key
        // repeated in the file does not count twice.
        Assert.Equal(asked.OrderBy(k => k), inFile.Distinct().OrderBy(k => k));

        Assert.Null(LocalizationManager.instance.GetUIText("NoSuchLabel"));
        // A missing key gives null and logs the error through Debug.LogError.
        Assert.Contains("Error: NoSuchLabel key is missing in localization library.", play.Output);
    }

    [Fact]
    public void ClicksAndPlacingPlayTheirSounds()
    {
        Play play = new Play();
        // Sound lines in the output read "[sound] <object name>: <clip name>".
        Assert.Contains("[sound] Sound Manager(Clone): ButtonClick", play.Run("click BuildMenuToggle", "frames 2"));
        Assert.Contains("ButtonClick", play.Run("click Chest", "frames 2"));
        Vector3Int cell = Play.FreeLand(1, 1);
        Assert.Contains("[sound] Sound Manager(Clone): PlaceObject", play.Run(Play.ClickAt(cell.x, cell.y)));
        // Switching a toggle off is silent.
        Assert.DoesNotContain("[sound]", play.Run("click BuildMenuToggle", "frames 2"));
    }

    [Fact]
    public void EachEffectPlaysOnTheNextOfFourChannels()
    {
        Play play = new Play();
        AudioSource[] channels = SoundManager.instance.GetComponents<AudioSource>();
        Assert.Equal(4, channels.Length);
        SFXName[] effects = { SFXName.DoorOpen, SFXName.DoorClose, SFXName.ScrollOpen, SFXName.CutTree, SFXName.Mine };
        int from = play.Output.Length;
        foreach (SFXName effect in effects)
            SoundManager.instance.PlaySFX(effect);
        // Five effects go onto four channels in turn, so the fifth, Mine, returns to the first
        // channel and replaces DoorOpen. The output still lists all five in the order they were
        // played.
        Assert.Equal(new[] { "Mine", "DoorClose", "ScrollOpen", "CutTree" }, channels.Select(c => c.clip.name));
        Assert.Equal(effects.Select(e => "[sound] Sound Manager(Clone): " + e),
            play.Output.Substring(from).Split('\n', System.StringSplitOptions.RemoveEmptyEntries).Select(l => l.TrimEnd('\r')));
        // The music channel steps through the tracks and wraps round to the first.
        SoundManager.instance.PlayNextMusic();
        Assert.Contains("[sound] Music: Music_01", play.Output.Substring(from));
    }

    [Fact]
    public void NpcListOpensOverTheHiddenMenuShowsAnNpcAndEscapeBringsTheMenuBack()
    {
        Play play = new Play();
        string list = play.Run("click NPCListToggle", "frames 2", "look");
        NPC first = NPCManager.instance.NPCFamilyDatabase.Values.First().familyMembers[0];
        // The list item for the first member of the first family reads its first name followed by
        // its lineage name. Opening the list hides the build menu toggle.
        Assert.Contains("text NPC List Item(Clone): " + first.firstName + " " + first.lineage.lineageName, list);
        Assert.DoesNotContain("text BuildMenuToggle", list);

        string detail = play.Run("click NPC List Item(Clone)", "frames 2", "look");
        Assert.Contains("text Name: " + first.firstName + " " + first.lineage.lineageName, detail);
        Assert.Contains("text Stats: Strength " + first.STR + "/10", detail);

        // Escape closes the detail view, brings back the hidden menu and switches the NPC list
        // toggle off.
        string after = play.Run(Escape.Concat(new[] { "look" }).ToArray());
        Assert.Empty(Object.FindObjectsOfType<UINPCDetail>());
        Assert.Contains("text BuildMenuToggle: Build", after);
        Assert.False(GameObject.Find("NPCListToggle").GetComponent<Toggle>().isOn);
        Assert.DoesNotContain("Exception", play.Output);
    }

    [Fact]
    public void GameMenuKeepsOnePanelOpenAndEscapeClosesIt()
    {
        Play play = new Play();
        Toggle build = GameObject.Find("BuildMenuToggle").GetComponent<Toggle>();
        play.Run("click BuildMenuToggle", "frames 2");
        Assert.NotNull(GameObject.Find("Build Menu"));

        // Opening the NPC list switches the build menu off.
        play.Run("click NPCListToggle", "frames 2");
        Assert.False(build.isOn);
        Assert.Null(GameObject.Find("Build Menu"));
        play.Run(Escape);

        play.Run("click BuildMenuToggle", "frames 2");
        play.Run(Escape);
        Assert.False(build.isOn);
        Assert.Null(GameObject.Find("Build Menu"));
    }

    [Fact]
    public void EscapeClosesTheContextMenuThenTheOpenPanel()
    {
        Play play = new Play();
        play.Run("click BuildMenuToggle", "frames 2", "click Farmland", "frames 2");
        Vector3Int c = Play.FreeLand(1, 1);
        // At 32 pixels a cell around a camera at 32, pixel 960 + 32 × (c.x − 33) + 16 maps to
        // world c.x − 0.5, the middle of cell c.x − 1. The drag therefore runs from cell c − 1 to
        // cell c + 1 and marks a 3 by 3 farmland zone with c at its centre.
        play.Run("mouse " + (960 + 32 * (c.x - 33) + 16) + " " + (540 + 32 * (c.y - 33) + 16), "frames 2", "button 0 down", "frames 2",
            "mouse " + (960 + 32 * (c.x - 31) + 16) + " " + (540 + 32 * (c.y - 31) + 16), "frames 2", "button 0 up", "frames 2");
        // Two Escapes clear whatever the drag left open, as the later steps show: the first closes
        // a context menu and the second the open panel.
        play.Run(Escape);
        play.Run(Escape);

        // Zones shown and the build menu open: a click on the zone opens its menu over the open panel.
        Toggle build = GameObject.Find("BuildMenuToggle").GetComponent<Toggle>();
        play.Run("click ZonesToggle", "frames 2", "click BuildMenuToggle", "frames 2");
        play.Run(Play.ClickAt(c.x, c.y));
        Assert.Contains("text Zone Title: Farmland", play.Run("look"));
        // The first Escape closes only the zone's context menu, so the build menu stays on until
        // the second.
        play.Run(Escape);
        Assert.Empty(Object.FindObjectsOfType<UIZoneContextMenu>());
        Assert.True(build.isOn);
        play.Run(Escape);
        Assert.False(build.isOn);
        Assert.DoesNotContain("Exception", play.Output);
    }
}
