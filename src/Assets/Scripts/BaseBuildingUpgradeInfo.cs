using UnityEngine;

//   Basically a container class.  A collection of these objects is attached to
//   buildings instance in the BaseBuilding.Upgrades list
//	 BaseBuilding.BuyUpgrade(ui) -> BuildingUpgradeInfo.Buy -> UpdateInfo
//	 UpdateInfo -> BaseBuilding.GetCostAt(count) factoring in the cost multiplier
//   UpdateInfo recalculates cost and min count threshold based on rank

[System.Serializable]
public class BuildingUpgradeInfo 
{
	public Texture2D Icon;
	public string Name = "Upgrade";
	public string Desc = "Does nothing";

	public BuildingBonusStats BuildingBonusStats;

	public ActorBonusStats ActorBonusStats;					//Bonus applied to heroes of HeroBonusType
	public HeroType HeroBonusType;				//Indicates which heroes receive the bonus

    public int MobBonusType;
	public MonsterBonusStats MobBonusStats;

	public bool BonusToBuilding = true;							//Determines whether building bonus is applied
	public bool BonusToHero;									//Determines whether hero bonus is applied
	public bool BonusToMob;

	public int FirstLevelAvailable = 5;							//How many total buildings must be owned before the upgrade is available?
	public int LevelSpread = 0;									//Additional buildings required before the upgrade is available again, if any
    public float BuildingCostMult = 1.5f;						//How much to multiply the base building cost by
	public int MaxRanks = 1;									//Easy to check if the upgrade can be purchased at all.

	//state variables
	public int Cost;
	public int MinCount;
	public int Rank;

	public BaseBuilding Owner;
	public BuildingUpgrade CustomUpgrade;						//Optional game logic script to override how the bonus is applied, see KeepUpgrade
	public int UpgradeType;										//Identifies the upgrade so save/load functions are not confused	 

	/// <summary>
	/// With MaxRanks 1, a single purchase makes the upgrade unavailable.
	/// </summary>
	public bool Available { get { return Rank < MaxRanks; } }	//Upgrade loses availability after purchasing the highest rank allowed

	public void UpdateInfo()
	{
		if(LevelSpread == 0) //Need all N to buy the first one, need all 2N to buy the second one
		{
			// FirstLevelAvailable 5 needs 5 buildings at rank 0, 10 at rank 1 and 15 at rank 2.
			MinCount = FirstLevelAvailable + (FirstLevelAvailable * Rank);
		}
		else					//Need all N to buy the first one, need all N + M to buy the second one
		{
			// FirstLevelAvailable 5 with LevelSpread 3 needs 5, then 8, then 11.
			MinCount = FirstLevelAvailable + (LevelSpread * Rank);
		}
		// The price of the building at MinCount, scaled: BaseCost 10 and expFactor 1.8 at 5 give
		// 188, × 1.5 = 282.
		Cost = (int)(Owner.GetCostAt(MinCount) * BuildingCostMult);
	}

	public void Buy()
	{
		// Rank rises first, so UpdateInfo prices the next rank.
		Rank++;
		UpdateInfo();
	}
}
