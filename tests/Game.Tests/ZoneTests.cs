/*
 * Drives the game through the Play harness with scripted input (clicks, keys, pointer moves,
 * wheel, axis and frame steps), then checks the resulting world through singletons such as
 * WorldManager, BuildManager, NPCManager and PlayerManager. Each test starts a fresh Play on a
 * named map and paints or builds through the build menu. It then looks zones up by cell and
 * asserts on their tiles, structures, ownership and the goals and activities of the owning family.
 * Commands passed to one Run go through in order, and the frame steps between them let the game
 * handle each input before the next one arrives.
 */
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
        // Reads the zone stored on the map cell; the tests expect null for cells that were never
        // painted or were erased.
        return WorldManager.instance.mapData[x, y].zoneScript;
    }

    /// <summary>Builds a Well on a free cell, paints a 3x3 Household around it, leaves building
    /// and shows the zones; returns the well's cell.</summary>
    private static Vector3Int HouseholdWithWell(Play play)
    {
        // A free 1x1 spot, used both for the Well and as the centre of the Ctrl-painted Household.
        Vector3Int c = Play.FreeLand(1, 1);
        play.Run("click BuildMenuToggle", "frames 2", "click Well", "frames 2");
        play.Run(Play.ClickAt(c.x, c.y));
        // Ctrl is held so the following click paints the default centred 3x3 rectangle instead of
        // a single cell.
        play.Run("click Household", "frames 2", "key LeftControl");
        play.Run(Play.ClickAt(c.x, c.y));
        // Two separate Escape press-and-release pairs leave the build state, and ZonesToggle then
        // shows the zones again for the tests that click on them.
        play.Run("key LeftControl up", "key Escape", "frames 2", "key Escape up", "frames 2",
            "key Escape", "frames 2", "key Escape up", "frames 2", "click ZonesToggle", "frames 2");
        return c;
    }

    private static void ClickButton(string name, int index)
    {
        // Picks among same-named cloned buttons by position; index 1 selects the second match, and
        // ElementAt throws if fewer exist.
        Object.FindObjectsOfType<Button>().Where(b => b.gameObject.name == name).ElementAt(index).Click();
    }

    [Fact]
    public void ZonesArePaintedExtendedErasedShownAndHidden()
    {
        Play play = new Play("Lake");
        // A Well at the right end of a free line of five cells.
        Vector3Int o = Play.FreeLand(5, 1);
        play.Run("click BuildMenuToggle", "frames 2", "click Well", "frames 2");
        play.Run(Play.ClickAt(o.x + 4, o.y));
        play.Run("click Farmland", "frames 2");

        // Shift-drag paints each cell passed.
        play.Run("key LeftShift", Play.Pointer(o.x, o.y), "frames 2", "button 0 down", "frames 2");
        // With the button held, the pointer visits o.x+1 to o.x+4 after starting on o.x, covering
        // the five cells that the count of 5 below expects.
        for (int x = o.x + 1; x <= o.x + 4; x++)
            play.Run(Play.Pointer(x, o.y), "frames 2");
        play.Run("button 0 up", "frames 2", "key LeftShift up", "frames 2");
        Zone line = ZoneAt(o.x, o.y);
        Assert.Equal(ZoneName.Farmland, line.zoneType.zoneName);
        Assert.Equal(5, line.roomTiles.Count);
        // The Well built at o.x+4 is inside the painted strip, so the zone records it.
        Assert.Single(line.structures[StructureName.Well]);

        // A right drag across the line erases its middle and splits it in two; the Well goes with
        // the cut-off piece.
        play.Run(Play.Pointer(o.x + 2, o.y - 1), "frames 2", "button 1 down", "frames 2", Play.Pointer(o.x + 2, o.y), "frames 2",
            Play.Pointer(o.x + 2, o.y + 1), "frames 2", "button 1 up", "frames 2");
        // The erased cell loses both its zone reference and its tile on the zones tilemap.
        Assert.Null(ZoneAt(o.x + 2, o.y));
        Assert.False(BuildManager.instance.zonesTilemap.HasTile(new Vector3Int(o.x + 2, o.y, 0)));
        // The left piece keeps the original Zone object (cells o.x and o.x+1, count 2), while
        // o.x+3 and o.x+4 form a new zone that takes the Well.
        Assert.Same(line, ZoneAt(o.x + 1, o.y));
        Zone cut = ZoneAt(o.x + 3, o.y);
        Assert.NotSame(line, cut);
        Assert.Same(cut, ZoneAt(o.x + 4, o.y));
        Assert.Equal(ZoneName.Farmland, cut.zoneType.zoneName);
        Assert.Equal(2, line.roomTiles.Count);
        Assert.Single(cut.structures[StructureName.Well]);
        Assert.Empty(line.structures[StructureName.Well]);

        // A click paints one cell.
        play.Run(Play.ClickAt(o.x, o.y - 3));
        // Row o.y-3 touches none of the earlier cells, so this click starts a separate one-cell
        // zone.
        Zone first = ZoneAt(o.x, o.y - 3);
        Assert.NotSame(line, first);
        Assert.Single(first.roomTiles);

        // Ctrl paints a centred rectangle, one wheel notch up makes it 5x5.
        play.Run("key LeftControl", Play.Pointer(o.x + 2, o.y + 4), "frames 2", "scroll 1", "frames 2",
            "button 0 down", "frames 2", "button 0 up", "frames 2", "key LeftControl up", "frames 2");
        // A 5x5 block centred on (o.x+2, o.y+4) spans x o.x..o.x+4 and y o.y+2..o.y+6. The next
        // two asserts check that opposite corners share one zone and that the cell one column past
        // the right edge is empty.
        Assert.Equal(25, ZoneAt(o.x + 2, o.y + 4).roomTiles.Count);
        Assert.Same(ZoneAt(o.x, o.y + 2), ZoneAt(o.x + 4, o.y + 6));
        Assert.Null(ZoneAt(o.x + 5, o.y + 4));

        // Alt-click picks the first zone; painting next to it extends it.
        play.Run("key LeftAlt");
        // Alt-click on an existing zone selects it rather than painting.
        play.Run(Play.ClickAt(o.x, o.y - 3));
        play.Run("key LeftAlt up", "frames 2");
        Assert.True(first.selected);
        // With the first zone selected, painting the neighbouring cell adds to that zone, so its
        // tile count goes from 1 to 2.
        play.Run(Play.ClickAt(o.x + 1, o.y - 3));
        Assert.Same(first, ZoneAt(o.x + 1, o.y - 3));
        Assert.Equal(2, first.roomTiles.Count);

        // Leaving the build state hides the zones; the toggle shows and hides them.
        string at = "look " + o.x + " " + (o.y - 3);
        // Two Escape presses leave the build state, which hides the zones tilemap.
        play.Run("key Escape", "frames 2", "key Escape up", "frames 2", "key Escape", "frames 2", "key Escape up", "frames 2");
        // look at a cell lists the tiles drawn there, so the zones tilemap being absent from the
        // text means the zones are hidden.
        Assert.DoesNotContain("Zones Tilemap", play.Run(at));
        play.Run("click ZonesToggle", "frames 2");
        Assert.Contains("tile Zones Tilemap: Farmland", play.Run(at));
        // Showing the zones outside building puts the player in the RoomVisibleIdle state.
        Assert.Equal(PlayerManagerState.RoomVisibleIdle, PlayerManager.instance.stateMachine.currentStateName);
        play.Run("click ZonesToggle", "frames 2");
        Assert.DoesNotContain("Zones Tilemap", play.Run(at));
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

        // Outside the build state, with zones shown, clicking a zone cell opens its context menu.
        play.Run(Play.ClickAt(c.x, c.y));
        string menu = play.Run("look");
        Assert.Contains("text Zone Title: Household", menu);
        Assert.Contains("text Header: Requires", menu);
        // The Well sprite appears under the Requires header; no owner button is shown while the
        // zone is unowned.
        Assert.Contains("sprite Icon ui: Well_0", menu);
        Assert.DoesNotContain("ZoneMenuOwner", menu);
        // Both an overlay click and Escape must close the menu.
        play.Run("click ContextMenuOverlay", "frames 2");
        Assert.DoesNotContain("Zone Title", play.Run("look"));
        play.Run(Play.ClickAt(c.x, c.y));
        play.Run("key Escape", "frames 2", "key Escape up", "frames 2");
        Assert.DoesNotContain("Zone Title", play.Run("look"));

        // Tenure: name, the second family's head, stewardry at the highest salary, sealed.
        play.Run(Play.ClickAt(c.x, c.y));
        // The longer 60-frame wait gives the tenure window time to open before the title is typed
        // into it.
        play.Run("click ZoneMenuTenure", "frames 60", "type ZoneTitleInput Oak House", "click OwnerToggle", "frames 2");
        UIZoneTenure tenure = Object.FindObjectsOfType<UIZoneTenure>().Single();
        // The second owner entry is expected to be the family at index 1 of NPCFamilyDatabase,
        // whose head is read on the next line.
        ClickButton("Owner Item(Clone)", 1);
        NPC owner = NPCManager.instance.NPCFamilyDatabase.Values.ElementAt(1).familyHead;
        play.Run("click TenureTypeToggle", "frames 2");
        // The second tenure type entry is the one the later asserts check as stewardry.
        ClickButton("Tenure Type Item(Clone)", 1);
        // Setting the slider to its top value gives the salary shown as 15, which is asserted
        // again after sealing.
        tenure.stewardrySlider.value = 1f;
        Assert.Contains("text RuleST3: 15", play.Run("look"));
        // Snapshots each member's GetWater counter, with a missing key counted as 0, so that
        // sealing can be checked as +1 and cancelling as a return to these values.
        Dictionary<NPC, int> water = owner.family.familyMembers.ToDictionary(n => n, n => n.activitySourceCounter.TryGetValue(NPCActivityName.GetWater, out int k) ? k : 0);
        play.Run("click SealButton", "frames 2");
        // Sealing asks for confirmation before any change is applied.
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
            // Every goal of the zone's behaviour must now be available to each family member.
            Assert.True(zone.zoneBehavior.GetZoneGoals().All(g => member.availableGoals.Contains(g)));
            Assert.Equal(water[member] + 1, member.activitySourceCounter[NPCActivityName.GetWater]);
        }

        // The owner button of the zone menu shows the owner.
        play.Run("click TenureClose", "frames 60");
        play.Run(Play.ClickAt(c.x, c.y));
        play.Run("click ZoneMenuOwner", "frames 2");
        // The owner button opens the NPC details of the family head.
        Assert.Contains("text Family: Head of family: " + owner.firstName, play.Run("look"));
        // Escape closes the details first, then the zone menu under them.
        play.Run("key Escape", "frames 2", "key Escape up", "frames 2");
        Assert.Empty(Object.FindObjectsOfType<UINPCDetail>());
        Assert.Single(Object.FindObjectsOfType<UIZoneContextMenu>());
        play.Run("key Escape", "frames 2", "key Escape up", "frames 2");
        Assert.Empty(Object.FindObjectsOfType<UIZoneContextMenu>());

        // Cancelling ownership asks first, then takes the zone and its goals back.
        play.Run(Play.ClickAt(c.x, c.y));
        // OwnerCancel only asks; ownership is removed after the Yes confirmation.
        play.Run("click ZoneMenuTenure", "frames 60", "click OwnerCancel", "frames 2", "click OwnershipCancelYes", "frames 2");
        Assert.False(zone.owned);
        Assert.Null(zone.tenure);
        Assert.DoesNotContain(zone, owner.family.ownedZones);
        foreach (NPC member in owner.family.familyMembers)
        {
            // Only the first zone goal is checked for removal.
            Assert.False(member.availableGoals.Contains(zone.zoneBehavior.GetZoneGoals()[0]));
            Assert.Equal(water[member], member.activitySourceCounter.TryGetValue(NPCActivityName.GetWater, out int k) ? k : 0);
        }
        Assert.DoesNotContain("Error:", play.Output);
        Assert.DoesNotContain("Exception:", play.Output);
    }

    [Fact]
    public void ErasingSplitsAZonesMountainTilesWithTheirPieceAndAltClickOutsideTheMapPicksNothing()
    {
        // Three cells in a row, the right one mountain (the world is random: games start until one
        // shows such a row).
        Play play = null;
        Vector3Int m = Vector3Int.zero;
        // The map is random, so up to 20 seeds are tried. m stays at zero until a match is found,
        // and that zero value also ends the loops.
        for (int i = 0; i < 20 && m == Vector3Int.zero; i++)
        {
            play = new Play("Mountains", i + 1);
            // The scan covers x 10..55 and y 20..43 and needs a mountain cell with two
            // non-mountain cells to its left, so x-2 never goes below 8.
            for (int y = 20; y < 44 && m == Vector3Int.zero; y++)
                for (int x = 10; x < 56 && m == Vector3Int.zero; x++)
                    if (WorldManager.instance.mapData[x, y].terrainType == TerrainTypeName.Mountain
                        && WorldManager.instance.mapData[x - 1, y].terrainType != TerrainTypeName.Mountain && WorldManager.instance.mapData[x - 2, y].terrainType != TerrainTypeName.Mountain)
                        m = new Vector3Int(x, y, 0);
        }
        // The drag from m.x-2 to m.x paints three cells, and only the mountain one goes into
        // mountainTiles.
        play.Run("click BuildMenuToggle", "frames 2", "click Farmland", "frames 2", Play.Pointer(m.x - 2, m.y), "frames 2",
            "button 0 down", "frames 2", Play.Pointer(m.x, m.y), "frames 2", "button 0 up", "frames 2");
        Assert.Equal(new[] { m }, ZoneAt(m.x, m.y).mountainTiles);
        // A right drag erases the middle cell.
        play.Run(Play.Pointer(m.x - 1, m.y + 1), "frames 2", "button 1 down", "frames 2", Play.Pointer(m.x - 1, m.y), "frames 2", "button 1 up", "frames 2");
        Zone left = ZoneAt(m.x - 2, m.y), right = ZoneAt(m.x, m.y);
        Assert.NotSame(left, right);
        Assert.Empty(left.mountainTiles);
        // After the split, the mountain tile belongs only to the right piece, which contains its
        // cell.
        Assert.Equal(new[] { m }, right.mountainTiles);

        // Alt-click left of the map, painting zones and with zones shown.
        play.Run("axis Horizontal -1", "frames 30", "axis Horizontal 0", "key LeftAlt");
        play.Run(Play.ClickAt(-10, m.y));
        play.Run("key Escape", "frames 2", "key Escape up", "frames 2", "key Escape", "frames 2", "key Escape up", "frames 2", "click ZonesToggle", "frames 2");
        Assert.Equal(PlayerManagerState.RoomVisibleIdle, PlayerManager.instance.stateMachine.currentStateName);
        // The same out-of-map click, now in the idle state with zones shown, must only avoid
        // throwing.
        play.Run(Play.ClickAt(-10, m.y));
        Assert.DoesNotContain("Exception:", play.Output);
    }

    [Fact]
    public void AnOwnedZoneKeepsAStructuresActivitiesWhileOneOfItsKindStandsAndRegainsThem()
    {
        Play play = new Play("Lake");
        Vector3Int c = HouseholdWithWell(play);
        NPC owner = NPCManager.instance.NPCFamilyDatabase.Values.First().familyHead;
        // Grant gives ownership directly, without going through the tenure window.
        play.Grant(ZoneAt(c.x, c.y), owner);
        // The game's own speed setting: at 0 the NPCs stand still.
        GameManager.instance.gameSpeedMultiplier = 0;
        play.Run("frames 2");
        // The lambda reads the owner's activities at each call, so it reflects every change made
        // after it.
        System.Func<bool> canGetWater = () => owner.availableActivities.Any(a => a.activityName == NPCActivityName.GetWater);
        Assert.True(canGetWater());

        // A second Well beside the first, then taken away.
        Vector3Int d = new[] { new Vector3Int(c.x + 1, c.y, 0), new Vector3Int(c.x - 1, c.y, 0), new Vector3Int(c.x, c.y + 1, 0), new Vector3Int(c.x, c.y - 1, 0) }.First(p => !NPCManager.instance.IsNPCAtPos(p));
        play.Run("click BuildMenuToggle", "frames 2", "click Well", "frames 2");
        play.Run(Play.ClickAt(d.x, d.y));
        // The third argument 1 removes the Well just built at d; the one at c still stands, so the
        // activity stays.
        play.Run(Play.ClickAt(d.x, d.y, 1));
        Assert.True(canGetWater());
        // The last Well goes, and a new one brings the activity back.
        play.Run(Play.ClickAt(c.x, c.y, 1));
        Assert.False(canGetWater());
        // The Well tool is still selected, so this click builds a new Well and the activity
        // returns.
        play.Run(Play.ClickAt(d.x, d.y));
        Assert.True(canGetWater());
    }

    [Fact]
    public void CancellingOneOfTwoGrantedForestsLeavesTheOtherItsTreeCutting()
    {
        Play play = new Play("Lake");
        NPC owner = NPCManager.instance.NPCFamilyDatabase.Values.First().familyHead;
        Zone forest = null;
        // Two forests are built, each on its own free cell and granted to the same head; forest
        // ends up holding the second one.
        for (int i = 0; i < 2; i++)
        {
            Vector3Int c = Play.FreeLand(1, 1);
            // A Tree Spot is built first, and Royal Forest is then painted over that cell.
            play.Run("click BuildMenuToggle", "frames 2", "click Tree Spot", "frames 2");
            play.Run(Play.ClickAt(c.x, c.y));
            play.Run("click Royal Forest", "frames 2");
            play.Run(Play.ClickAt(c.x, c.y));
            forest = ZoneAt(c.x, c.y);
            play.Grant(forest, owner);
        }
        play.Run("click ZonesToggle", "frames 2");
        // Opens the menu of the second forest through its first tile.
        play.Run(Play.ClickAt(forest.roomTiles[0].x, forest.roomTiles[0].y));
        play.Run("click ZoneMenuTenure", "frames 60", "click OwnerCancel", "frames 2", "click OwnershipCancelYes", "frames 2");
        Assert.False(forest.owned);
        foreach (NPC member in owner.family.familyMembers)
            Assert.True(member.activitySourceCounter.ContainsKey(NPCActivityName.CutTree));
    }

    [Fact]
    public void ClosingTheTenureWithUnsavedEditsAsksAndKeepsThemUntilDiscarded()
    {
        Play play = new Play("Lake");
        Vector3Int c = HouseholdWithWell(play);
        play.Run(Play.ClickAt(c.x, c.y));
        // Typing a new title counts as an unsaved edit, so closing asks first.
        play.Run("click ZoneMenuTenure", "frames 60", "type ZoneTitleInput Oak House", "click TenureClose", "frames 2");
        Assert.Contains("text UnsavedChangesYes", play.Run("look"));

        // Answering No keeps the window and its edits, so SealButton is still present.
        play.Run("click UnsavedChangesNo", "frames 60");
        string look = play.Run("look");
        Assert.DoesNotContain("UnsavedChangesYes", look);
        Assert.Contains("text SealButton", look);

        // Answering Yes discards the edits: the window closes, the zone keeps its Household name
        // and stays unowned.
        play.Run("click TenureClose", "frames 2", "click UnsavedChangesYes", "frames 60");
        Assert.Empty(Object.FindObjectsOfType<UIZoneTenure>());
        Assert.Equal("Household", ZoneAt(c.x, c.y).zoneRPName);
        Assert.False(ZoneAt(c.x, c.y).owned);
    }
}
