/*
 * Plays whole games through the build menu: paints zones, places structures, grants zones to a
 * family, then runs frames and watches NPCs and stock. The helpers find free land near an NPC,
 * drag with the mouse, read player stock, and poll a condition frame by frame. Each test sets
 * stats, states, the clock or stock before the frames run. That lets it steer which goal or plan
 * wins. The checks include eating and sleeping, stone, mining and fishing work, smithing steps,
 * crops, trees, doors, goal priorities and the planner's chains.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 10, 11, 12 and 17: NPCs live by their needs, work a zone granted to their family, grow crops
/// and trees, and open doors on their way; and the goal, plan and path rules these rest on.
/// </summary>
public class VillagerTests
{
    private static void Drag(Play play, Vector3Int from, Vector3Int to)
    {
        // Moves the pointer, presses, moves to the end and releases, with two frames after each
        // step so the game sees each input separately.
        play.Run(Play.Pointer(from.x, from.y), "frames 2", "button 0 down", "frames 2", Play.Pointer(to.x, to.y), "frames 2", "button 0 up", "frames 2");
    }

    private static int Stock(ResourceName name)
    {
        // Reads the player's current amount of one resource from the economy inventory.
        return EconomyManager.instance.playerInventory.GetResourceContent()[name].amount;
    }

    /// <summary>The w x h block of free land on screen (with a free border) closest to the NPC.</summary>
    private static Vector3Int FreeLandNear(NPC npc, int w, int h)
    {
        Vector3Int best = Vector3Int.zero;
        float bestDistance = float.MaxValue;
        // The scan stays inside x 4..59 and y 17..46, so the border check at -1 and w stays in the
        // map. Each origin is rated by its straight-line distance to the NPC, and the nearest free
        // one wins.
        for (int y = 17; y < 47 - h; y++)
            for (int x = 4; x < 60 - w; x++)
            {
                bool free = true;
                // i and j run from -1 to w and h, so a ring of free cells around the block must
                // also be clear.
                for (int i = -1; i <= w && free; i++)
                    for (int j = -1; j <= h && free; j++)
                    {
                        MapData cell = WorldManager.instance.mapData[x + i, y + j];
                        Vector3Int p = new Vector3Int(x + i, y + j, 0);
                        // A cell counts as free only if it is walkable dry land that is not
                        // forest, with no structure, zone, wall or NPC on it.
                        free = cell.terrainType != TerrainTypeName.Water && cell.terrainType != TerrainTypeName.Forest && cell.friction > 0 && cell.structureScript == null
                            && cell.zoneScript == null && !BuildManager.instance.wallsTilemap.HasTile(p) && !NPCManager.instance.IsNPCAtPos(p);
                    }
                float distance = Vector3Int.Distance(npc.currentPositionInGrid, new Vector3Int(x, y, 0));
                if (free && distance < bestDistance)
                {
                    best = new Vector3Int(x, y, 0);
                    bestDistance = distance;
                }
            }
        // The origin zero doubles as "nothing found", so the test fails here instead of building
        // on a bad spot.
        Assert.NotEqual(Vector3Int.zero, best);
        return best;
    }

    /// <summary>Paints a zone from the build menu over the w x h block at 'at'.</summary>
    private static Zone PaintZone(Play play, string zone, Vector3Int at, int w, int h)
    {
        play.Run("click BuildMenuToggle", "frames 2", "click " + zone, "frames 2");
        // The drag spans w by h cells, from at to at + (w-1, h-1).
        Drag(play, at, at + new Vector3Int(w - 1, h - 1, 0));
        play.Run("click BuildMenuToggle", "frames 2");
        Zone painted = WorldManager.instance.mapData[at.x, at.y].zoneScript;
        // The painted zone is looked up at its origin cell. A missing zone fails with the zone
        // name and the position.
        Assert.True(painted != null, "no zone at " + at + " " + zone);
        return painted;
    }

    private static void Place(Play play, string structure, Vector3Int cell)
    {
        play.Run("click BuildMenuToggle", "frames 2", "click " + structure, "frames 2");
        play.Run(Play.ClickAt(cell.x, cell.y));
        play.Run("click BuildMenuToggle", "frames 2");
        Assert.NotNull(WorldManager.instance.mapData[cell.x, cell.y].structureScript);
    }

    /// <summary>Runs frames in steps until the condition holds or the frames run out.</summary>
    private static bool RunUntil(Play play, int frames, System.Func<bool> condition, int step = 60)
    {
        // The condition is checked before every step and once more at the end. Example: 300 frames
        // with step 60 is at most five runs of 60 frames. Conditions with side effects pass step 1
        // so that every frame is seen.
        for (int i = 0; i < frames && !condition(); i += step)
            play.Run("frames " + step);
        return condition();
    }

    private static NPC FamilyHead()
    {
        // Picks the first alive head whose family has at least two alive members, the head
        // included. The hunger test needs a second member.
        return NPCManager.instance.NPCFamilyDatabase.Values.Select(f => f.familyHead)
            .First(n => n.alive && n.family.familyMembers.Count(m => m.alive) >= 2);
    }

    [Fact]
    public void HungryNPCEatsTiredNPCSleepsInTheHouseholdBedOthersWander()
    {
        Play play = new Play();
        NPC sleeper = FamilyHead();
        NPC eater = sleeper.family.familyMembers.First(m => m.alive && m != sleeper);
        Vector3Int at = FreeLandNear(sleeper, 4, 4);
        Zone household = PaintZone(play, "Household", at, 4, 4);
        Place(play, "Bed", at + new Vector3Int(1, 1, 0));
        // The grant makes the household and its bed belong to the sleeper's family, which lets the
        // sleeper sleep in that bed.
        play.Grant(household, sleeper);
        Structure bed = WorldManager.instance.mapData[at.x + 1, at.y + 1].structureScript;

        Dictionary<NPC, Vector3Int> start = NPCManager.instance.NPCDatabase.Values.Where(n => n.alive).ToDictionary(n => n, n => n.currentPositionInGrid);
        int meals = Stock(ResourceName.Meal);
        // It is 23:00, the sleeper's energy is low and the eater's hunger is high, so each of them
        // has one pressing need.
        GameManager.instance.hours = 23;
        sleeper.stats[NPCStatName.Energy] = 0.1f;
        eater.stats[NPCStatName.Hunger] = 0.9f;

        Assert.True(RunUntil(play, 300, () => eater.GetCurrentActivityName() == NPCActivityName.Eat));
        Assert.Equal(NPCGoalName.RemoveHunger, eater.GetCurrentGoalName());
        Assert.True(eater.progressBar.gameObject.activeSelf);
        // Polled every frame so the bar can be caught still showing; it must be hidden once hunger
        // falls below 0.1. Eating also uses up meals from stock.
        Assert.True(RunUntil(play, 300, () => eater.stats[NPCStatName.Hunger] < 0.1f, 1));
        Assert.False(eater.progressBar.gameObject.activeSelf);
        Assert.True(Stock(ResourceName.Meal) < meals);

        Assert.True(RunUntil(play, 2400, () => sleeper.GetCurrentActivityName() == NPCActivityName.Sleep));
        float energy = sleeper.stats[NPCStatName.Energy];
        play.Run("frames 60");
        Assert.Equal(NPCGoalName.GainEnergy, sleeper.GetCurrentGoalName());
        // While asleep the NPC lies at the bed's sleeping pivot, compared to three decimals, and
        // its energy rises over 60 frames.
        Vector3 pivot = (bed.structureBehavior as StructureBehavior.BedBehavior).GetSleepingPivot();
        Assert.Equal(pivot.x, sleeper.transform.position.x, 3);
        Assert.Equal(pivot.y, sleeper.transform.position.y, 3);
        Assert.True(sleeper.stats[NPCStatName.Energy] > energy);
        // Sleep in the bed ends with energy full.
        Assert.True(RunUntil(play, 5000, () => sleeper.GetCurrentActivityName() != NPCActivityName.Sleep));
        Assert.True(sleeper.stats[NPCStatName.Energy] > 0.99f);

        // The others wander: they walked to other cells, always on walkable ground.
        List<NPC> others = start.Keys.Where(n => n.family != sleeper.family).ToList();
        Assert.Contains(others, n => n.currentPositionInGrid != start[n]);
        Assert.All(others, n => Assert.True(WorldManager.instance.mapData[n.currentPositionInGrid.x, n.currentPositionInGrid.y].friction > 0));
        Assert.Contains(others, n => n.GetCurrentGoalName() == NPCGoalName.LoseBoredom);
        // At least one NPC shows a speech bubble within 600 frames.
        Assert.True(RunUntil(play, 600, () => NPCManager.instance.NPCDatabase.Values.Any(n => n.speechBubble.gameObject.activeSelf)));
        Assert.DoesNotContain("Exception:", play.Output);
    }

    [Fact]
    public void GrantedMasonryTurnsRawStoneIntoBlocksAndTiles()
    {
        Play play = new Play();
        NPC owner = FamilyHead();
        Vector3Int at = FreeLandNear(owner, 3, 3);
        Zone masonry = PaintZone(play, "Masonry", at, 3, 3);
        Place(play, "Wood Block", at + new Vector3Int(1, 1, 0));
        play.Grant(masonry, owner);
        // Granting the zone with a Wood Block adds MakeStoneBlock to the owner's activities.
        Assert.Contains(owner.availableActivities, a => a.activityName == NPCActivityName.MakeStoneBlock);

        EconomyManager.instance.GainPlayerResources(new List<ResourceAmountPair> { new ResourceAmountPair(ResourceName.RawStone, 3) }, owner.transform.position);
        // Adds 3 raw stone and takes 75 stone blocks out of stock, so both the stone supply and
        // the lower block stock are in place before the frames run.
        EconomyManager.instance.SpendPlayerResources(new List<ResourceAmountPair> { new ResourceAmountPair(ResourceName.StoneBlock, 75) }, owner.transform.position);
        int blocks = Stock(ResourceName.StoneBlock);

        // Waits until some tiles exist and some raw stone has been used.
        Assert.True(RunUntil(play, 8000, () => Stock(ResourceName.StoneTile) > 0 && Stock(ResourceName.RawStone) < 3));
        // Tiles count as a quarter block each, rounded down. Example: 10 blocks and 4 tiles give
        // 10 + 1 = 11, which must beat the starting block count.
        Assert.True(Stock(ResourceName.StoneBlock) + Stock(ResourceName.StoneTile) / 4 > blocks);
        Assert.DoesNotContain("Exception:", play.Output);
    }

    [Fact]
    public void GrantedMiningFieldIsMinedToClayAndMinedTilesLeaveIt()
    {
        // Two mountain cells with walkable land left of them (the world is random: games start
        // until one shows such a row).
        Play play = null;
        Vector3Int m = Vector3Int.zero;
        System.Func<int, int, bool> mountain = (x, y) => WorldManager.instance.mapData[x, y].terrainType == TerrainTypeName.Mountain;
        for (int i = 0; i < 20 && m == Vector3Int.zero; i++)
        {
            // Each try starts a new Mountains game with the next seed, 1 to 20. The scan stops at
            // the first row showing two mountains side by side next to a free walkable cell on
            // their left.
            play = new Play("Mountains", i + 1);
            for (int y = 20; y < 44 && m == Vector3Int.zero; y++)
                for (int x = 10; x < 54 && m == Vector3Int.zero; x++)
                    if (mountain(x, y) && mountain(x + 1, y) && WorldManager.instance.mapData[x - 1, y].friction > 0 && !NPCManager.instance.IsNPCAtPos(new Vector3Int(x - 1, y, 0)))
                        m = new Vector3Int(x, y, 0);
        }
        // The 3 by 1 field starts at the walkable cell, so it covers both mountain cells; the zone
        // must record exactly those two.
        Zone field = PaintZone(play, "Mining Field", m - new Vector3Int(1, 0, 0), 3, 1);
        Assert.Equal(2, field.mountainTiles.Count);
        play.Grant(field, FamilyHead());
        int stone = Stock(ResourceName.RawStone);

        // Both cells must stop being mountain, and raw stone must rise.
        Assert.True(RunUntil(play, 6000, () => !mountain(m.x, m.y) && !mountain(m.x + 1, m.y)));
        Assert.True(Stock(ResourceName.RawStone) > stone);
        // Mined tiles are not picked again: none is left in the field.
        Assert.Empty(field.mountainTiles);
        Assert.DoesNotContain("Exception:", play.Output);
    }

    [Fact]
    public void MasterFishersCatchNearlyEveryTime()
    {
        Play play = new Play();
        NPC owner = FamilyHead();
        // The land cell closest to the owner with water on a diagonal, as a fishing spot needs.
        Vector3Int shore = Enumerable.Range(17, 30).SelectMany(y => Enumerable.Range(4, 56).Select(x => new Vector3Int(x, y, 0)))
            .Where(p => WorldManager.instance.mapData[p.x, p.y].terrainType != TerrainTypeName.Water && WorldManager.instance.mapData[p.x, p.y].friction > 0
                && WorldManager.instance.mapData[p.x, p.y].structureScript == null && WorldManager.instance.mapData[p.x, p.y].zoneScript == null && !NPCManager.instance.IsNPCAtPos(p)
                && new[] { 1, -1 }.Any(i => new[] { 1, -1 }.Any(j => WorldManager.instance.mapData[p.x + i, p.y + j].terrainType == TerrainTypeName.Water)))
            .OrderBy(p => Vector3Int.Distance(p, owner.currentPositionInGrid)).First();
        Zone pool = PaintZone(play, "Fishing Pool", shore, 1, 1);
        // The pool and the spot share one cell.
        Place(play, "Fishing Spot", shore);
        play.Grant(pool, owner);
        // Level 50 fishers take ten game minutes a try and should almost never miss: five tries,
        // counted as they end, bring at least four fish.
        foreach (NPC member in owner.family.familyMembers)
            member.professions[NPCProfessionName.Fishing].lvl = 50;
        Assert.True(RunUntil(play, 8000, () => owner.family.familyMembers.Any(m => m.GetCurrentActivityName() == NPCActivityName.CatchFish)));
        int fish = Stock(ResourceName.Fish), tries = 0;
        HashSet<NPC> fishing = new HashSet<NPC>();
        // A try is counted when a member leaves CatchFish. Step 1 makes each frame's change
        // visible; the wait ends at exactly five tries.
        Assert.True(RunUntil(play, 3000, () =>
        {
            foreach (NPC m in owner.family.familyMembers)
                if (m.GetCurrentActivityName() == NPCActivityName.CatchFish)
                    fishing.Add(m);
                else if (fishing.Remove(m))
                    tries++;
            return tries == 5;
        }, 1));
        Assert.True(Stock(ResourceName.Fish) >= fish + 4);
        Assert.DoesNotContain("Exception:", play.Output);
    }

    /// <summary>Paints a Blacksmithery with the structures in a row and grants it to the owner.</summary>
    private static Vector3Int Smithy(Play play, NPC owner, params string[] structures)
    {
        // The zone is one cell wider than the row on each side and three cells high. Structures go
        // along the middle row from at + (1, 1), so the border of the zone stays free.
        Vector3Int at = FreeLandNear(owner, structures.Length + 2, 3);
        Zone smithy = PaintZone(play, "Blacksmithery", at, structures.Length + 2, 3);
        for (int i = 0; i < structures.Length; i++)
            Place(play, structures[i], at + new Vector3Int(i + 1, 1, 0));
        play.Grant(smithy, owner);
        return at;
    }

    [Fact]
    public void BlacksmitheryFillsTheEmptyBarrelAndOneCooledIngotMakesOneBluntWeapon()
    {
        Play play = new Play();
        NPC owner = FamilyHead();
        // The barrel sits at at + (1, 1), the first slot in the row.
        Vector3Int at = Smithy(play, owner, "Barrel", "Work Table", "Whetstone");
        Assert.Contains(owner.availableActivities, a => a.activityName == NPCActivityName.MakeSteelPlate);
        var barrel = WorldManager.instance.mapData[at.x + 1, at.y + 1].structureScript.structureBehavior as StructureBehavior.BarrelBehavior;

        // The owner carries water and a cooled ingot: the barrel gets the water, the ingot goes into
        // the blunt weapon. With no plates no one else makes plate mail at the work table.
        EconomyManager.instance.SpendPlayerResources(new List<ResourceAmountPair> { new ResourceAmountPair(ResourceName.SteelPlate, Stock(ResourceName.SteelPlate)) }, owner.transform.position);
        // These NPCStates flags stand for the items the owner carries. They are set directly
        // instead of being produced by earlier work.
        owner.NPCStates["hasWater"] = true;
        owner.NPCStates["hasCooledSteelIngot"] = true;
        bool blunt = false;
        // blunt is latched with |= because hasBluntWeapon only needs to have been true once. The
        // barrel must have water at the same check.
        Assert.True(RunUntil(play, 3000, () => (blunt |= owner.NPCStates["hasBluntWeapon"]) && barrel.HasWater()));
        // The cooled ingot is used up by making the weapon.
        Assert.False(owner.NPCStates["hasCooledSteelIngot"]);
        Assert.DoesNotContain("Exception:", play.Output);
    }

    [Fact]
    public void OvenHeatsTheSteelRodThatAPlateNeeds()
    {
        Play play = new Play();
        NPC owner = FamilyHead();
        Smithy(play, owner, "Barrel", "Oven", "Anvil");
        // No plates or ingots left, one steel rod: the family's one plan heats the rod.
        EconomyManager.instance.SpendPlayerResources(new List<ResourceAmountPair> { new ResourceAmountPair(ResourceName.SteelPlate, Stock(ResourceName.SteelPlate)), new ResourceAmountPair(ResourceName.SteelIngot, Stock(ResourceName.SteelIngot)) }, owner.transform.position);
        EconomyManager.instance.GainPlayerResources(new List<ResourceAmountPair> { new ResourceAmountPair(ResourceName.SteelRod, 1) }, owner.transform.position);

        // Any member may carry the heated rod; the one rod in stock must be used up.
        Assert.True(RunUntil(play, 3000, () => owner.family.familyMembers.Any(m => m.NPCStates["hasHeatedSteelRod"])));
        Assert.Equal(0, Stock(ResourceName.SteelRod));
        Assert.DoesNotContain("Exception:", play.Output);
    }

    [Fact]
    public void WheatIsPlantedGrowsAndIsHarvestedAppleTreeIsPlantedGrowsAndCut()
    {
        Play play = new Play();
        NPC owner = FamilyHead();
        Vector3Int field = FreeLandNear(owner, 3, 2);
        Zone farmland = PaintZone(play, "Farmland", field, 3, 2);
        Place(play, "Farm Spot", field + new Vector3Int(1, 0, 0));
        Vector3Int forest = FreeLandNear(owner, 3, 2);
        Zone royalForest = PaintZone(play, "Royal Forest", forest, 3, 2);
        Place(play, "Tree Spot", forest + new Vector3Int(1, 0, 0));
        var crop = WorldManager.instance.mapData[field.x + 1, field.y].structureScript.structureBehavior as StructureBehavior.PlantBehavior;
        var tree = WorldManager.instance.mapData[forest.x + 1, forest.y].structureScript.structureBehavior as StructureBehavior.TreeBehavior;
        // Both fresh spots start plantable, before the zones are granted.
        Assert.True(crop.CanBePlanted());
        Assert.True(tree.CanBePlanted());
        play.Grant(farmland, owner);
        play.Grant(royalForest, owner);

        // Ten wood is taken out of stock before the frames run.
        EconomyManager.instance.SpendPlayerResources(new List<ResourceAmountPair> { new ResourceAmountPair(ResourceName.Wood, 10) }, owner.transform.position);
        // The game's own speed setting: growth takes three stages of 720 game minutes each.
        GameManager.instance.gameSpeedMultiplier = 5;
        Assert.True(RunUntil(play, 1500, () => !crop.CanBePlanted() && !tree.CanBePlanted()));
        // Once planted, neither the crop nor the tree can be harvested or cut yet. The look output
        // shows their growth sprites.
        Assert.False(crop.CanBeHarvested());
        Assert.False(tree.CanCutForWood());
        string look = play.Run("look");
        Assert.Contains("Wheat_", look);
        Assert.Contains("AppleTree_", look);

        int wheat = Stock(ResourceName.Wheat), wood = Stock(ResourceName.Wood), rods = Stock(ResourceName.WoodRod);
        // Wheat must rise. Cutting the tree may show up as wood or as wood rods, and either rise
        // passes.
        Assert.True(RunUntil(play, 6000, () => Stock(ResourceName.Wheat) > wheat && (Stock(ResourceName.Wood) > wood || Stock(ResourceName.WoodRod) > rods)));
        Assert.DoesNotContain("Exception:", play.Output);
    }

    [Fact]
    public void NPCOpensADoorOnItsWayAndItClosesAfter()
    {
        Play play = new Play();
        NPC owner = FamilyHead();
        // A walled cell with a door below it, and a log beyond it: the log's only walkable neighbour.
        Vector3Int at = FreeLandNear(owner, 3, 5);
        Zone forest = PaintZone(play, "Royal Forest", at, 3, 5);
        // The log at (1, 3) is closed in by the walls on columns 0 and 2 and the cap at (1, 4). It
        // can only be reached from (1, 2), through the door at (1, 1).
        Vector3Int log = at + new Vector3Int(1, 3, 0), door = at + new Vector3Int(1, 1, 0);
        Place(play, "Log", log);
        Place(play, "Wooden Door", door);
        play.Run("click BuildMenuToggle", "frames 2", "click Wooden Wall", "frames 2");
        Drag(play, at + new Vector3Int(0, 1, 0), at + new Vector3Int(0, 4, 0));
        Drag(play, at + new Vector3Int(2, 1, 0), at + new Vector3Int(2, 4, 0));
        Drag(play, at + new Vector3Int(1, 4, 0), at + new Vector3Int(1, 4, 0));
        play.Run("click BuildMenuToggle", "frames 2");
        // A wall cell has friction 0 and the door cell stays walkable, so paths may go through the
        // door but never through the walls.
        Assert.Equal(0, WorldManager.instance.mapData[at.x, at.y + 2].friction);
        Assert.True(WorldManager.instance.mapData[door.x, door.y].friction > 0);
        play.Grant(forest, owner);

        Structure doorStructure = WorldManager.instance.mapData[door.x, door.y].structureScript;
        // With no planks in stock making them is the family's most pressing work.
        EconomyManager.instance.SpendPlayerResources(new List<ResourceAmountPair> { new ResourceAmountPair(ResourceName.WoodPlank, Stock(ResourceName.WoodPlank)) }, owner.transform.position);
        int planks = Stock(ResourceName.WoodPlank);
        int openFrames = 0, closedAfter = 0;
        // Frame by frame the door is open exactly while an NPC stands in it.
        Assert.True(RunUntil(play, 6000, () =>
        {
            bool passing = NPCManager.instance.NPCDatabase.Values.Any(n => n.alive && n.currentPositionInGrid == door);
            // setID 1 means open and 0 means closed, and it must match exactly whether an alive
            // NPC stands on the door cell. This is checked every two frames.
            Assert.Equal(passing ? 1 : 0, doorStructure.setID);
            if (passing)
                openFrames++;
            else if (openFrames > 0)
                closedAfter++;
            // The wait ends once the door has been seen closed after an opening and plank stock
            // has risen.
            return closedAfter > 0 && Stock(ResourceName.WoodPlank) > planks;
        }, 2));
        Assert.Contains("DoorOpen", play.Output);
        Assert.Contains("DoorClose", play.Output);

        // With no wood left plank making gives nothing, and the log of the failed try is free
        // again once wood comes back.
        EconomyManager.instance.SpendPlayerResources(new List<ResourceAmountPair> { new ResourceAmountPair(ResourceName.Wood, Stock(ResourceName.Wood)), new ResourceAmountPair(ResourceName.WoodPlank, Stock(ResourceName.WoodPlank)) }, owner.transform.position);
        play.Run("frames 1200");
        Assert.Equal(0, Stock(ResourceName.WoodPlank));
        EconomyManager.instance.GainPlayerResources(new List<ResourceAmountPair> { new ResourceAmountPair(ResourceName.Wood, 3) }, owner.transform.position);
        Assert.True(RunUntil(play, 3000, () => Stock(ResourceName.WoodPlank) > 0));
        Assert.DoesNotContain("Exception:", play.Output);
    }

    [Fact]
    public void PressingNeedOutranksWorkAndTheCurrentGoalKeepsItsBonus()
    {
        Play play = new Play();
        NPC npc = FamilyHead();
        Vector3Int at = FreeLandNear(npc, 3, 3);
        Zone forest = PaintZone(play, "Royal Forest", at, 3, 3);
        Place(play, "Log", at + new Vector3Int(1, 1, 0));
        play.Grant(forest, npc);
        NPCGoal hunger = npc.availableGoals.First(g => g.goalName == NPCGoalName.RemoveHunger);
        NPCGoal boredom = npc.availableGoals.First(g => g.goalName == NPCGoalName.LoseBoredom);

        // At hunger 0.4 the goal is off, which is priority -1. At 0.9 it beats boredom, and being
        // the current goal adds exactly 20.
        npc.stats[NPCStatName.Hunger] = 0.4f;
        Assert.Equal(-1, hunger.CalculatePriority(false));
        npc.stats[NPCStatName.Hunger] = 0.9f;
        Assert.True(hunger.CalculatePriority(false) > boredom.CalculatePriority(false));
        Assert.Equal(hunger.CalculatePriority(false) + 20, hunger.CalculatePriority(true));

        // Work falls as its stock fills: half the plank cap in stock takes 5 off its priority.
        NPCGoal planks = npc.availableGoals.First(g => g.goalName == NPCGoalName.ProduceWoodPlanks);
        // Spends all but 50 planks, so half is the priority with 50 in stock. Emptying the stock
        // then raises the priority by exactly 5.
        EconomyManager.instance.SpendPlayerResources(new List<ResourceAmountPair> { new ResourceAmountPair(ResourceName.WoodPlank, Stock(ResourceName.WoodPlank) - 50) }, npc.transform.position);
        int half = planks.CalculatePriority(false);
        EconomyManager.instance.SpendPlayerResources(new List<ResourceAmountPair> { new ResourceAmountPair(ResourceName.WoodPlank, 50) }, npc.transform.position);
        Assert.Equal(planks.CalculatePriority(false) - 5, half);
        // The pressing hunger outranks the plank work's priority field.
        Assert.True(hunger.CalculatePriority(false) > planks.priority);

        // With energy at 0.1, sleep is off at 15:00 (-1) and on at 23:00 (20).
        GameManager.instance.hours = 15;
        npc.stats[NPCStatName.Energy] = 0.1f;
        NPCGoal energy = npc.availableGoals.First(g => g.goalName == NPCGoalName.GainEnergy);
        Assert.Equal(-1, energy.CalculatePriority(false));
        GameManager.instance.hours = 23;
        Assert.Equal(20, energy.CalculatePriority(false));
        // In the morning a tired NPC's sleep goal is off, and stays off however often it is asked.
        GameManager.instance.hours = 9;
        // At 9:00 the current-goal call returns 49. A repeat call returns the same, so asking
        // again does not change the result.
        Assert.Equal(49, energy.CalculatePriority(true));
        Assert.Equal(49, energy.CalculatePriority(true));

    }

    [Fact]
    public void PlannerChainsWaterHotWaterAndCookingByTheirEffects()
    {
        Play play = new Play();
        NPC owner = FamilyHead();
        Vector3Int at = FreeLandNear(owner, 7, 3);
        Zone household = PaintZone(play, "Household", at, 7, 3);
        Place(play, "Kitchen Table", at + new Vector3Int(1, 1, 0));
        Place(play, "Cauldron", at + new Vector3Int(3, 1, 0));
        Place(play, "Well", at + new Vector3Int(5, 1, 0));
        play.Grant(household, owner);

        // The goal state that plans are built for: produceMeal set to true.
        Dictionary<string, bool> produceMeal = new Dictionary<string, bool> { { "produceMeal", true } };
        // Without fish and bread in stock no activity makes them: no plan.
        Assert.Null(owner.GOAPPlannerScript.ConstructPlan(produceMeal));

        EconomyManager.instance.GainPlayerResources(new List<ResourceAmountPair> { new ResourceAmountPair(ResourceName.Fish, 1), new ResourceAmountPair(ResourceName.Bread, 1) }, owner.transform.position);
        List<NPCActivity> plan = owner.GOAPPlannerScript.ConstructPlan(produceMeal);
        // The plan runs in order: GetWater gives water, CookWater turns it hot, CookMeal uses the
        // hot water.
        Assert.Equal(new[] { NPCActivityName.GetWater, NPCActivityName.CookWater, NPCActivityName.CookMeal }, plan.Select(a => a.activityName));

        // With hot water already at hand the plan is the cooking alone.
        owner.NPCStates["hasHotWater"] = true;
        // With hasHotWater already true the first two steps are not needed, and the plan is
        // CookMeal alone.
        Assert.Equal(new[] { NPCActivityName.CookMeal }, owner.GOAPPlannerScript.ConstructPlan(produceMeal).Select(a => a.activityName));
    }
}
