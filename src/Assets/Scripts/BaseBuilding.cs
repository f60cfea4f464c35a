using UnityEngine;
using System.Collections.Generic;

//   Base class for income buildings.  BaseBuildingStats.BaseMoney is the income per period, BaseBuilding.CurrentCost the price of the next one
//   productionTimer counting down from ProductionTime (from BaseProductionSpeed), Count is how many of this particular building the player owns
//   BonusStats, added by upgrades, modify BaseBuildingStats values for the income equations.

public class BaseBuilding : MonoBehaviour, IClickable, IHoverable
{
	public BaseBuildingStats stats;				//Base stats for buildings
	protected float tooltipTimer;					//Accumulates hover time to decide when to show the tooltip
	protected float productionTimer;				//Updated in update by dTime, calls DoProduction when it reaches zero
	public int	Count;							//How many of this building the player owns
    public int CurrentCost;						//How much next purchase costs, determined only by building count

    public Transform BasicVisuals;				//Building model, enabled once the first building is owned

	public int BuildingType;					//Instance unique identifier.  Used as part of the save keys

    public List<BuildingUpgradeInfo> Upgrades = new List<BuildingUpgradeInfo>();               //Upgrade information and costs for this building
	protected BuildingBonusStats BonusStats = new BuildingBonusStats(); 

	//mana income bonus
	static float BonusMoneyProductionPerManaShard = 0.0025f;

	//Gui
	public float ProductionPercentage { get { return productionTimer / ProductionTime; } }
	/// <summary>
	/// Compares against CurrentCost, the price of the next single building.
	/// </summary>
	public bool CanAfford { get { return Game.Instance.Stats.AvailableMoney >= CurrentCost;} }

	public bool UpgradeAvailable{ get; protected set;}

	//is production happening
	public float ProductionAmountPerBuilding { get; protected set; }
	public float ProductionAmount { get; protected set; }											//Total income amount, calculated as buildings are purchased
	public float ProductionRate { get; protected set; }												//Income over time, calculated as BonusStats are applied
	public float ProductionTime { get; protected set; }												//Countdown timer, updated by dTime, for payouts

	public void Start()
	{
        foreach (BuildingUpgradeInfo info in Upgrades)					//Enumerate upgrades
        {
            info.Owner = this;
            info.UpdateInfo();						//Effectively, calculates the first current cost, for display
        }

		// Assigned, not added: each shard gives +0.25%, so 100 shards give +25% income. Any
		// earlier BonusMoneyPer value is overwritten.
		BonusStats.BonusMoneyPer = BonusMoneyProductionPerManaShard * Game.Instance.Stats.ManaShards;

		// Must run before the timer is set, because ProductionTime is still zero until UpdateStats
		// computes it.
		UpdateStats();							//Establishes rate, time, and production
		productionTimer = ProductionTime;
	}	

	#region IHoverable
	public string GetToolTip()
	{
		return stats.Name + "\n" + stats.Desc;
	}
	public virtual bool CalcDisplayTooltip(float dTime)
	{
		tooltipTimer += dTime;
		if (tooltipTimer > Utils.TooltipTime)
			return true;
		else
			return false;
	}

	public virtual void ResetHoverTime()
	{
		tooltipTimer = 0;
	}

    public virtual Rect GetToolTipDrawPos()
    {
        return new Rect();
    }
	#endregion

	#region IClickable
    public virtual bool OnClick(Vector2 mousePos)
	{
		return true;
	}
	#endregion

	public virtual void Update()
	{
		if (Count <= 0) return;					//No buildings, no income

		productionTimer -= Time.deltaTime;
		// At most one payout per frame; the timer refills to the full period and any overshoot is
		// discarded.
		if(productionTimer <= 0)				//When the milestone is passed, payment!
			DoProduction();
	}

	public virtual void DoProduction()
	{
		// Income is truncated to int at payout, so fractional production is lost each period.
		if (Count > 0) Game.Instance.EarnMoney((int)ProductionAmount);
		productionTimer = ProductionTime;
	}

	public virtual void UpdateStats()
	{
		//Recalculate costs based on Count
        UpdateCosts();								

        UpdateUpgradeAvailable();

		#region production amount
		//How much will the building produce per period?
        ProductionAmountPerBuilding = stats.BaseMoney + BonusStats.BonusBaseMoney;
        ProductionAmountPerBuilding += ProductionAmountPerBuilding * BonusStats.BonusMoneyPer;
        ProductionAmount = ProductionAmountPerBuilding * Count;                                                     //How much? (by quantity)...
        // Each achievement adds Globals.AchievementBonus as a fraction of total production.
        ProductionAmount += ProductionAmount * (AchievementManager.Instance.AchievementCount() * Globals.AchievementBonus); //plus a bonus per achievement
		#endregion

		#region production rate
		//How fast do payouts accumulate?
		ProductionTime = stats.BaseProductionSpeed;
		ProductionTime = ProductionTime * BonusStats.BonusProductionSpeed;
		// Period in seconds: base speed 3 × bonus 1 gives 1/3 s per payout.
		ProductionTime = 1 / ProductionTime;													
		
		// Amount per second: 30 per payout every 1/3 s gives 90.
		ProductionRate = ProductionAmount / ProductionTime;
		#endregion

		// Fires on every recalculation, including each upgrade replayed during Load.
		Game.OnBuildingUpdate.Invoke();

	}

    protected void UpdateUpgradeAvailable()
    {
        foreach (BuildingUpgradeInfo info in Upgrades)
        {
            if (info.MinCount <= Count && info.Available)
            {
                UpgradeAvailable = true;
                return;
            }
        }
        UpgradeAvailable = false;
    }

    public virtual void UpdateCosts()
    {
		// Grows exponentially with Count: 10 × 1.8² = 32.4, truncated to 32.
		CurrentCost = (int)(stats.BaseCost * Mathf.Pow(stats.expFactor, Count));
    }

	public virtual int GetCostAt(int count)	//Cost of the building at a given count, used for upgrade costs
    {
        return (int)(stats.BaseCost * Mathf.Pow(stats.expFactor, count));
    }

	public virtual void Buy(int qty)
	{
		// Count changes before UpdateStats so costs, production and upgrade thresholds use the new
		// count.
		Count++;
		UpdateStats();
		UpdateVisuals();
	}

	public virtual void UpdateVisuals()
	{
		if(Count > 0)
		{
			if(BasicVisuals)
			{
				if(BasicVisuals.gameObject.activeSelf == false)
				{
					BasicVisuals.gameObject.SetActive(true);
				}
			}
		}
	}

    public virtual void AddBonusStats(BuildingBonusStats bonus)
	{
		BonusStats += bonus;
        UpdateStats();
	}

    public virtual void BuyUpgrade(BuildingUpgradeInfo ui, bool bLoad = false)
	{
		//pay for upgrade
        if(bLoad == false)
			Game.Instance.SpendMoney(ui.Cost);

		ui.Buy();
		UpdateUpgradeAvailable();

       
		// A custom upgrade replaces the configured bonuses; none of the Bonus flags are applied.
		if (ui.CustomUpgrade)	//Upgrade is done with a custom script, such as KeepUpgrade
		{
			BuildingUpgrade upgrade = (BuildingUpgrade)Instantiate(ui.CustomUpgrade);
			upgrade.OnUpgrade(this);
		}
		else					//Otherwise apply the configured bonuses
		{
			if (ui.BonusToBuilding)
				AddBonusStats(ui.BuildingBonusStats);
			
			if (ui.BonusToHero)	
				HeroManager.Instance.ApplyHeroBonusStats(ui.HeroBonusType, ui.ActorBonusStats);
			
			if (ui.BonusToMob)
		        MonsterManager.Instance.ApplyMonsterBonusStats(ui.MobBonusType, ui.ActorBonusStats, ui.MobBonusStats);
		}
	}

	#region save/load
    public void Save()
	{
        // Keys combine BuildingType and UpgradeType, so both must be unique across buildings.
        PlayerPrefs.SetInt("Building"+BuildingType+"_Count", Count);

        foreach (BuildingUpgradeInfo ui in Upgrades)
        {
            // Rank 0 is not written; Load treats a missing key as no ranks bought.
            if (ui.Rank > 0)
            {
                PlayerPrefs.SetInt("Building" + BuildingType + "_Ability" + ui.UpgradeType + "_rank", ui.Rank);
            }
        }
    }

    public void Load()
	{
        // GetInt returns 0 for a missing key, so a new save starts with no buildings.
        Count = PlayerPrefs.GetInt("Building" + BuildingType + "_Count");
		UpdateStats();
		UpdateVisuals();

        foreach (BuildingUpgradeInfo info in Upgrades)
        {
            // Owner must be set before BuyUpgrade, because UpdateInfo calls Owner.GetCostAt.
            info.Owner = this;
            if (PlayerPrefs.HasKey("Building" + BuildingType + "_Ability" + info.UpgradeType + "_rank"))
            {
                int rank = PlayerPrefs.GetInt("Building" + BuildingType + "_Ability" + info.UpgradeType + "_rank");
                // Each rank is bought again one at a time, so stacked bonuses and costs follow the
                // same path as live purchases.
                for (int i = 0; i < rank; ++i)
                    BuyUpgrade(info, true);
            }
        }
	}
	#endregion
}
