/*
 * Income modifiers a building collects from upgrades through BaseBuilding.AddBonusStats, which
 * sums them with the + operator and then recomputes production.
 */
using UnityEngine;

[System.Serializable]
public class BuildingBonusStats
{
    /// <summary>
    /// Multiplier on BaseProductionSpeed, and ProductionTime is the inverse of the product, so 3 *
    /// 2 gives 1/6 s between payouts. Summing also adds each operand's default of 1, so 1 + 1 = 2.
    /// </summary>
    public float BonusProductionSpeed = 1f;
    public float BonusBaseMoney;
    public float BonusMoneyPer;

    public static BuildingBonusStats operator + (BuildingBonusStats b1, BuildingBonusStats b2)
	{
		BuildingBonusStats stats = new BuildingBonusStats();

        stats.BonusProductionSpeed = b1.BonusProductionSpeed + b2.BonusProductionSpeed;
        stats.BonusBaseMoney = b1.BonusBaseMoney + b2.BonusBaseMoney;
        stats.BonusMoneyPer = b1.BonusMoneyPer + b2.BonusMoneyPer;

		return stats;
	}
    public static BuildingBonusStats operator - (BuildingBonusStats b1, BuildingBonusStats b2)
	{
		BuildingBonusStats stats = new BuildingBonusStats();

        stats.BonusProductionSpeed = b1.BonusProductionSpeed - b2.BonusProductionSpeed;
        stats.BonusBaseMoney = b1.BonusBaseMoney - b2.BonusBaseMoney;
        stats.BonusMoneyPer = b1.BonusMoneyPer - b2.BonusMoneyPer;

		return stats;
	}
}
