/// <summary>
/// NPC goals, with None first so the zero default means no goal; then gathering and planting, many
/// production goals, need-driven goals, water fetching, and wood planks last.
/// </summary>
public enum NPCGoalName
{
    None,
    LoseBoredom,
    MineStone,
    ChopWood,
    PlantCrops,
    PlantTrees,
    HarvestCrops,
    HarvestWoodRods,
    ProduceSteelRod,
    ProduceSteelIngot,
    ProduceSteelPlate,
    ProduceGrain,
    ProduceFish,
    ProduceCoal,
    ProduceMeal,
    ProduceSilk,
    ProduceFlour,
    ProduceBread,
    ProduceYarn,
    ProduceSword,
    ProducePlateMail,
    ProduceSteelShield,
    ProduceStoneBlock,
    ProduceStoneTile,
    RemoveHunger,
    GainEnergy,
    FillBarrelWithWater,
    ProduceWoodPlanks
}
