using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 8 and 9: zones painted, extended, erased and shown; their menu and tenure.</summary>
public class ZoneTests
{
    private static Zone ZoneAt(int x, int y)
    {
        return WorldManager.instance.mapData[x, y].zoneScript;
    }

    /// <summary>Builds a Well on a free cell, paints a 3x3 Household around it, leaves building
    /// and shows the zones; returns the well's cell.</summary>
    private static Vector3Int HouseholdWithWell(Play play)
    {
        Vector3Int c = Play.FreeLand(1, 1);
        play.Run("click BuildMenuToggle", "frames 2", "click Well", "frames 2");
        play.Run(Play.ClickAt(c.x, c.y));
        play.Run("click Household", "frames 2", "key LeftControl");
        play.Run(Play.ClickAt(c.x, c.y));
        play.Run("key LeftControl up", "key Escape", "frames 2", "key Escape up", "frames 2",
            "key Escape", "frames 2", "key Escape up", "frames 2", "click ZonesToggle", "frames 2");
        return c;
    }

    private static void ClickButton(string name, int index)
    {
        Object.FindObjectsOfType<Button>().Where(b => b.gameObject.name == name).ElementAt(index).Click();
    }

    [Fact]
    public void ZonesArePaintedExtendedErasedShownAndHidden()
    {
        Play play = new Play("Lake");
        play.Run("click BuildMenuToggle", "frames 2", "click Farmland", "frames 2");
        play.Run(Play.ClickAt(30, 30));
        Zone first = ZoneAt(30, 30);
        Assert.Equal(ZoneName.Farmland, first.zoneType.zoneName);
        Assert.Single(first.roomTiles);

        // Shift-drag paints each cell passed.
        play.Run("key LeftShift", Play.Pointer(34, 30), "frames 2", "button 0 down", "frames 2");
        for (int x = 35; x <= 38; x++)
            play.Run(Play.Pointer(x, 30), "frames 2");
        play.Run("button 0 up", "frames 2", "key LeftShift up", "frames 2");
        Zone line = ZoneAt(34, 30);
        Assert.NotSame(first, line);
        Assert.Equal(5, line.roomTiles.Count);

        // Ctrl paints a centred rectangle, one wheel notch up makes it 5x5.
        play.Run("key LeftControl", Play.Pointer(40, 40), "frames 2", "scroll 1", "frames 2",
            "button 0 down", "frames 2", "button 0 up", "frames 2", "key LeftControl up", "frames 2");
        Assert.Equal(25, ZoneAt(40, 40).roomTiles.Count);
        Assert.Same(ZoneAt(38, 38), ZoneAt(42, 42));
        Assert.Null(ZoneAt(43, 40));

        // Alt-click picks the first zone; painting next to it extends it.
        play.Run("key LeftAlt");
        play.Run(Play.ClickAt(30, 30));
        play.Run("key LeftAlt up", "frames 2");
        Assert.True(first.selected);
        play.Run(Play.ClickAt(31, 30));
        Assert.Same(first, ZoneAt(31, 30));
        Assert.Equal(2, first.roomTiles.Count);

        // A right drag across the line erases its middle and splits it in two.
        play.Run(Play.Pointer(36, 29), "frames 2", "button 1 down", "frames 2", Play.Pointer(36, 30), "frames 2",
            Play.Pointer(36, 31), "frames 2", "button 1 up", "frames 2");
        Assert.Null(ZoneAt(36, 30));
        Assert.False(BuildManager.instance.zonesTilemap.HasTile(new Vector3Int(36, 30, 0)));
        Assert.Same(line, ZoneAt(35, 30));
        Zone cut = ZoneAt(37, 30);
        Assert.NotSame(line, cut);
        Assert.Same(cut, ZoneAt(38, 30));
        Assert.Equal(ZoneName.Farmland, cut.zoneType.zoneName);
        Assert.Equal(2, line.roomTiles.Count);

        // Leaving the build state hides the zones; the toggle shows and hides them.
        play.Run("key Escape", "frames 2", "key Escape up", "frames 2", "key Escape", "frames 2", "key Escape up", "frames 2");
        Assert.DoesNotContain("Zones Tilemap", play.Run("look 30 30"));
        play.Run("click ZonesToggle", "frames 2");
        Assert.Contains("tile Zones Tilemap: Farmland", play.Run("look 30 30"));
        Assert.Equal(PlayerManagerState.RoomVisibleIdle, PlayerManager.instance.stateMachine.currentStateName);
        play.Run("click ZonesToggle", "frames 2");
        Assert.DoesNotContain("Zones Tilemap", play.Run("look 30 30"));
        Assert.DoesNotContain("Error:", play.Output);
        Assert.DoesNotContain("Exception:", play.Output);
    }

    [Fact]
    public void ZoneMenuTenureGrantsTheZoneToAFamilyAndCancelsIt()
    {
        Play play = new Play("Lake");
        Vector3Int c = HouseholdWithWell(play);
        Zone zone = ZoneAt(c.x, c.y);
        Assert.Single(zone.structures[StructureName.Well]);

        play.Run(Play.ClickAt(c.x, c.y));
        string menu = play.Run("look");
        Assert.Contains("text Zone Title: Household", menu);
        Assert.Contains("text Header: Requires", menu);
        Assert.Contains("sprite Icon ui: Well_0", menu);
        Assert.DoesNotContain("ZoneMenuOwner", menu);
        play.Run("click ContextMenuOverlay", "frames 2");
        Assert.DoesNotContain("Zone Title", play.Run("look"));
        play.Run(Play.ClickAt(c.x, c.y));
        play.Run("key Escape", "frames 2", "key Escape up", "frames 2");
        Assert.DoesNotContain("Zone Title", play.Run("look"));

        // Tenure: name, the second family's head, stewardry at the highest salary, sealed.
        play.Run(Play.ClickAt(c.x, c.y));
        play.Run("click ZoneMenuTenure", "frames 60", "type ZoneTitleInput Oak House", "click OwnerToggle", "frames 2");
        UIZoneTenure tenure = Object.FindObjectsOfType<UIZoneTenure>().Single();
        ClickButton("Owner Item(Clone)", 1);
        NPC owner = NPCManager.instance.NPCFamilyDatabase.Values.ElementAt(1).familyHead;
        play.Run("click TenureTypeToggle", "frames 2");
        ClickButton("Tenure Type Item(Clone)", 1);
        tenure.stewardrySlider.value = 1f;
        Assert.Contains("text RuleST3: 15", play.Run("look"));
        Dictionary<NPC, int> water = owner.family.familyMembers.ToDictionary(n => n, n => n.activitySourceCounter.TryGetValue(NPCActivityName.GetWater, out int k) ? k : 0);
        play.Run("click SealButton", "frames 2");
        Assert.Contains("text Message: Seal these terms", play.Run("look"));
        play.Run("click ZoneChangeYes", "frames 2");

        Assert.True(zone.owned);
        Assert.Same(owner, zone.tenure.owner);
        Assert.Equal(TenureType.stewardry, zone.tenure.type);
        Assert.Equal(15, zone.tenure.stewardrySalary);
        Assert.Equal("Oak House", zone.zoneRPName);
        Assert.Contains(zone, owner.family.ownedZones);
        foreach (NPC member in owner.family.familyMembers)
        {
            Assert.True(zone.zoneBehavior.GetZoneGoals().All(g => member.availableGoals.Contains(g)));
            Assert.Equal(water[member] + 1, member.activitySourceCounter[NPCActivityName.GetWater]);
        }

        // The owner button of the zone menu shows the owner.
        play.Run("click TenureClose", "frames 60");
        play.Run(Play.ClickAt(c.x, c.y));
        play.Run("click ZoneMenuOwner", "frames 2");
        Assert.Contains("text Family: Head of family: " + owner.firstName, play.Run("look"));
        play.Run("key Escape", "frames 2", "key Escape up", "frames 2", "key Escape", "frames 2", "key Escape up", "frames 2");

        // Cancelling ownership asks first, then takes the zone and its goals back.
        play.Run(Play.ClickAt(c.x, c.y));
        play.Run("click ZoneMenuTenure", "frames 60", "click OwnerCancel", "frames 2", "click OwnershipCancelYes", "frames 2");
        Assert.False(zone.owned);
        Assert.Null(zone.tenure);
        Assert.DoesNotContain(zone, owner.family.ownedZones);
        foreach (NPC member in owner.family.familyMembers)
        {
            Assert.False(member.availableGoals.Contains(zone.zoneBehavior.GetZoneGoals()[0]));
            Assert.Equal(water[member], member.activitySourceCounter.TryGetValue(NPCActivityName.GetWater, out int k) ? k : 0);
        }
        Assert.DoesNotContain("Error:", play.Output);
        Assert.DoesNotContain("Exception:", play.Output);
    }

    [Fact]
    public void ClosingTheTenureWithUnsavedEditsAsksAndKeepsThemUntilDiscarded()
    {
        Play play = new Play("Lake");
        Vector3Int c = HouseholdWithWell(play);
        play.Run(Play.ClickAt(c.x, c.y));
        play.Run("click ZoneMenuTenure", "frames 60", "type ZoneTitleInput Oak House", "click TenureClose", "frames 2");
        Assert.Contains("text UnsavedChangesYes", play.Run("look"));

        play.Run("click UnsavedChangesNo", "frames 60");
        string look = play.Run("look");
        Assert.DoesNotContain("UnsavedChangesYes", look);
        Assert.Contains("text SealButton", look);

        play.Run("click TenureClose", "frames 2", "click UnsavedChangesYes", "frames 60");
        Assert.Empty(Object.FindObjectsOfType<UIZoneTenure>());
        Assert.Equal("Household", ZoneAt(c.x, c.y).zoneRPName);
        Assert.False(ZoneAt(c.x, c.y).owned);
    }

    [Fact]
    public void ErasingTheMiddleOfADraggedZoneMovesTheCutOffStructuresToTheNewZone()
    {
        Play play = new Play("Lake");
        Vector3Int c = Play.FreeLand(1, 1);
        play.Run("click BuildMenuToggle", "frames 2", "click Well", "frames 2");
        play.Run(Play.ClickAt(c.x, c.y));
        play.Run("click Farmland", "frames 2", Play.Pointer(c.x - 4, c.y), "frames 2", "button 0 down", "frames 2",
            Play.Pointer(c.x, c.y), "frames 2", "button 0 up", "frames 2");
        Zone zone = ZoneAt(c.x, c.y);
        Assert.Equal(5, zone.roomTiles.Count);
        Assert.Single(zone.structures[StructureName.Well]);

        play.Run(Play.Pointer(c.x - 2, c.y), "frames 2", "button 1 down", "frames 2", Play.Pointer(c.x - 2, c.y + 1), "frames 2", "button 1 up", "frames 2");
        Zone cut = ZoneAt(c.x, c.y);
        Assert.Same(zone, ZoneAt(c.x - 4, c.y));
        Assert.NotSame(zone, cut);
        Assert.Equal(new[] { c.x - 1, c.x }, cut.roomTiles.Select(t => t.x).OrderBy(x => x));
        Assert.Single(cut.structures[StructureName.Well]);
        Assert.Empty(zone.structures[StructureName.Well]);
    }
}
