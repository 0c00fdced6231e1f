/*
 * Maps each NPCActivityName to a fresh concrete activity bound to a given NPC, and separately to
 * the professions an NPC needs for that activity. Both switches cover the same names, so a new
 * activity must be added to each; a name missing from either logs an error and yields null. Every
 * call builds a new object or list, so callers can keep or change what they get without affecting
 * other NPCs.
 */
using System.Collections.Generic;
using UnityEngine;

public static class NPCActivityFactory 
{
	/// <summary>
	/// Returns a new instance per call, so two NPCs never share an activity object and its instance
	/// fields such as interruptExecution or executedSuccessfuly stay separate.
	/// </summary>
	public static NPCActivity CreateNewActivity(NPCActivityName activityName, NPC npc)
	{

		// Case order here does not matter and differs from the professions switch; for example
		// PlantCrop sits near the top here but after CatchFish there.
		switch (activityName)
		{
			// Each case passes the same npc to the activity's constructor, which NPCActivity
			// stores as NPCScript for suspension and planner updates.
			case NPCActivityName.MineMountain:
				return new ACMineMountain(npc);
			case NPCActivityName.CutTree:
				return new ACCutTree(npc);
			case NPCActivityName.WalkToRandomPosition:
				return new ACWalkToRandomPosition(npc);
			case NPCActivityName.PlantCrop:
				return new ACPlantCrop(npc);
			case NPCActivityName.PlantTree:
				return new ACPlantTree(npc);
			case NPCActivityName.HarvestCrop:
				return new ACHarvestCrop(npc);

			case NPCActivityName.CutWoodRods:
				return new ACCutWoodRods(npc);

			case NPCActivityName.MakeWoodPlanks:
				return new ACMakeWoodPlanks(npc);

			case NPCActivityName.MakeSmithedSteelRod:
				return new ACMakeSmithedSteelRod(npc);

			case NPCActivityName.MakeSmithedSteelPlate:
				return new ACMakeSmithedSteelPlate(npc);

			case NPCActivityName.MakeSmithedSteelIngot:
				return new ACMakeSmithedSteelIngot(npc);

			case NPCActivityName.MakeSteelRod:
				return new ACMakeSteelRod(npc);

			case NPCActivityName.MakeSteelIngot:
				return new ACMakeSteelIngot(npc);

			case NPCActivityName.MakeCooledSteelIngot:
				return new ACMakeCooledSteelIngot(npc);

			case NPCActivityName.MakeCooledSteelRod:
				return new ACMakeCooledSteelRod(npc);

			case NPCActivityName.MakeSteelPlate:
				return new ACMakeSteelPlate(npc);

			case NPCActivityName.FillBarrelWithWater:
				return new ACFillBarrelWithWater(npc);

			case NPCActivityName.CookWater:
				return new ACCookWater(npc);

			case NPCActivityName.MakeGrain:
				return new ACMakeGrain(npc);

			case NPCActivityName.CatchFish:
				return new ACCatchFish(npc);

			case NPCActivityName.MakeIronBloom:
				return new ACMakeIronBloom(npc);

			case NPCActivityName.MakeCoal:
				return new ACMakeCoal(npc);

			case NPCActivityName.CookMeal:
				return new ACCookMeal(npc);

			case NPCActivityName.MakeDough:
				return new ACMakeDough(npc);

			case NPCActivityName.MakeSilk:
				return new ACMakeSilk(npc);

			case NPCActivityName.MakeFlour:
				return new ACMakeFlour(npc);

			case NPCActivityName.MakeHeatedSteelRod:
				return new ACMakeHeatedSteelRod(npc);

			case NPCActivityName.MakeHeatedSteelIngot:
				return new ACMakeHeatedSteelIngot(npc);

			case NPCActivityName.MakeHeatedSteelPlate:
				return new ACMakeHeatedSteelPlate(npc);

			case NPCActivityName.MakeBread:
				return new ACMakeBread(npc);

			case NPCActivityName.MakeYarn:
				return new ACMakeYarn(npc);

			case NPCActivityName.GetWater:
				return new ACGetWater(npc);

			case NPCActivityName.MakeSword:
				return new ACMakeSword(npc);

			case NPCActivityName.MakeBluntWeapon:
				return new ACMakeBluntWeapon(npc);

			case NPCActivityName.MakePlateMail:
				return new ACMakePlateMail(npc);

			case NPCActivityName.MakeStoneBlock:
				return new ACMakeStoneBlock(npc);

			case NPCActivityName.MakeStoneTile:
				return new ACMakeStoneTile(npc);

			case NPCActivityName.Eat:
				return new ACEat(npc);

			case NPCActivityName.Sleep:
				return new ACSleep(npc);

			// Reached for a name with no case; no activity is created, so callers receive null and
			// must check for it before use.
			default:
				Debug.LogError(activityName + "is missing in factory");
				return null;

		}
	}

	/// <summary>
	/// An empty list means any NPC may do the activity, while null means the name is unknown; each
	/// non-empty list holds exactly one profession. For example MakeSteelRod gives [Smelting] but
	/// MakeSteelPlate gives [Blacksmithing].
	/// </summary>
	public static List<NPCProfessionName> GetActivityRequiredProfessions(NPCActivityName activityName)
	{
		switch (activityName)
		{
			// MineMountain and CutTree map to Mining and Foraging; PlantTree, CutWoodRods and
			// MakeWoodPlanks also need Foraging.
			case NPCActivityName.MineMountain:
				return new List<NPCProfessionName> { NPCProfessionName.Mining };
			case NPCActivityName.CutTree:
				return new List<NPCProfessionName> { NPCProfessionName.Foraging };
			case NPCActivityName.WalkToRandomPosition:
				return new List<NPCProfessionName> ();
			case NPCActivityName.PlantTree:
				return new List<NPCProfessionName> { NPCProfessionName.Foraging };
			case NPCActivityName.HarvestCrop:
				return new List<NPCProfessionName> { NPCProfessionName.Farming };

			case NPCActivityName.CutWoodRods:
				return new List<NPCProfessionName> { NPCProfessionName.Foraging };

			case NPCActivityName.MakeWoodPlanks:
				return new List<NPCProfessionName> { NPCProfessionName.Foraging };

			// All smithed, cooled and heated steel steps, plus MakeSteelPlate, require
			// Blacksmithing, while MakeSteelRod and MakeSteelIngot require Smelting.
			case NPCActivityName.MakeSmithedSteelRod:
				return new List<NPCProfessionName> { NPCProfessionName.Blacksmithing };

			case NPCActivityName.MakeSmithedSteelPlate:
				return new List<NPCProfessionName> { NPCProfessionName.Blacksmithing };

			case NPCActivityName.MakeSmithedSteelIngot:
				return new List<NPCProfessionName> { NPCProfessionName.Blacksmithing };

			case NPCActivityName.MakeSteelRod:
				return new List<NPCProfessionName> { NPCProfessionName.Smelting };

			case NPCActivityName.MakeSteelIngot:
				return new List<NPCProfessionName> { NPCProfessionName.Smelting };

			case NPCActivityName.MakeCooledSteelIngot:
				return new List<NPCProfessionName> { NPCProfessionName.Blacksmithing };

			case NPCActivityName.MakeCooledSteelRod:
				return new List<NPCProfessionName> { NPCProfessionName.Blacksmithing };

			case NPCActivityName.MakeSteelPlate:
				return new List<NPCProfessionName> { NPCProfessionName.Blacksmithing };

			case NPCActivityName.FillBarrelWithWater:
				return new List<NPCProfessionName> ();

			// Cooking covers CookWater, CookMeal, MakeDough and MakeBread; MakeFlour needs Milling
			// instead.
			case NPCActivityName.CookWater:
				return new List<NPCProfessionName> { NPCProfessionName.Cooking };

			case NPCActivityName.MakeGrain:
				return new List<NPCProfessionName> { NPCProfessionName.Farming };

			// CatchFish is the only Fishing activity; PlantCrop, HarvestCrop and MakeGrain need
			// Farming.
			case NPCActivityName.CatchFish:
				return new List<NPCProfessionName> { NPCProfessionName.Fishing };

			case NPCActivityName.PlantCrop:
				return new List<NPCProfessionName> { NPCProfessionName.Farming };

			// MakeIronBloom and MakeCoal join the plain steel rod and ingot under Smelting.
			case NPCActivityName.MakeIronBloom:
				return new List<NPCProfessionName> { NPCProfessionName.Smelting };

			case NPCActivityName.MakeCoal:
				return new List<NPCProfessionName> { NPCProfessionName.Smelting };

			case NPCActivityName.CookMeal:
				return new List<NPCProfessionName> { NPCProfessionName.Cooking };


			case NPCActivityName.MakeDough:
				return new List<NPCProfessionName> { NPCProfessionName.Cooking };


			// Tailoring covers both MakeSilk and MakeYarn.
			case NPCActivityName.MakeSilk:
				return new List<NPCProfessionName> { NPCProfessionName.Tailoring };


			case NPCActivityName.MakeFlour:
				return new List<NPCProfessionName> { NPCProfessionName.Milling };


			case NPCActivityName.MakeHeatedSteelRod:
				return new List<NPCProfessionName> { NPCProfessionName.Blacksmithing };


			case NPCActivityName.MakeHeatedSteelIngot:
				return new List<NPCProfessionName> { NPCProfessionName.Blacksmithing };


			case NPCActivityName.MakeHeatedSteelPlate:
				return new List<NPCProfessionName> { NPCProfessionName.Blacksmithing };


			case NPCActivityName.MakeBread:
				return new List<NPCProfessionName> { NPCProfessionName.Cooking };


			case NPCActivityName.MakeYarn:
				return new List<NPCProfessionName> { NPCProfessionName.Tailoring };


			case NPCActivityName.GetWater:
				return new List<NPCProfessionName> ();

			case NPCActivityName.MakeSword:
				return new List<NPCProfessionName> { NPCProfessionName.Blacksmithing };


			case NPCActivityName.MakeBluntWeapon:
				return new List<NPCProfessionName> { NPCProfessionName.Blacksmithing };


			case NPCActivityName.MakePlateMail:
				return new List<NPCProfessionName> { NPCProfessionName.Blacksmithing };


			// Both stone activities need Masoning.
			case NPCActivityName.MakeStoneBlock:
				return new List<NPCProfessionName> { NPCProfessionName.Masoning };


			case NPCActivityName.MakeStoneTile:
				return new List<NPCProfessionName> { NPCProfessionName.Masoning };


			// Eat and Sleep, like WalkToRandomPosition, FillBarrelWithWater and GetWater, return
			// empty lists so every NPC can perform them regardless of profession.
			case NPCActivityName.Eat:
				return new List<NPCProfessionName> ();

			case NPCActivityName.Sleep:
				return new List<NPCProfessionName> ();

			// Signals an unknown name, distinct from the empty list returned for activities open
			// to all.
			default:
				Debug.LogError(activityName + "is missing in required professions list");
				return null;
		}
	}
}
