/*
 * Singleton that holds the hired heroes, their hiring cost, upgrade paths and shared bonus stats,
 * and saves and loads them through PlayerPrefs. Hiring spends money, spawns a StarterHero and
 * raises the cost; upgrading swaps a hero for a new instance that keeps its state, level, XP and
 * anchor. Bonuses go to current heroes and are kept in AllHeroBonusStats so GetBonusStats can
 * total them for heroes added later. Most changes raise Game.OnHeroUpdate.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;

public class HeroManager : MonoBehaviour 
{
	static HeroManager _instance;
	/// <summary>
	/// Assigned in Awake, so it is null before then.
	/// </summary>
	public static HeroManager Instance {  get { return _instance; } }
	
public int BaseHeroCost = 200;
public float HeroCostScale = 2f;

public HeroHUD Hud;
	public List<HeroBonusTracker>  AllHeroBonusStats = new List<HeroBonusTracker>();
 
public List<Hero> HeroTypes;
public List<Hero> Heroes;

public Hero StarterHero;
public Transform HeroStarterPoint;

public List<HeroUpgradeInfo> HeroUpgrades;

public int HeroCost;	
public int AvailableHeroes;

/// <summary>
/// Another hero can be hired while the count is below AvailableHeroes.
/// </summary>
public bool HeroAvailable { get { return Heroes.Count < AvailableHeroes; } }
public static int MaxHeroes = 5;

	
public void Awake()
{
	_instance = this;
	
	if (!Hud)
		Hud = gameObject.GetComponent<HeroHUD>();
}

public void Start()
{
	Load();
	// Cost grows as a power of hero count plus one: with base 200 and scale 2, two heroes make the
	// next cost 200 * 9 = 1800.
	HeroCost = (int)(BaseHeroCost * Mathf.Pow (Heroes.Count +1,HeroCostScale));
}

public void EarnXP( int amount)
{
	foreach (Hero hero in Heroes)
		hero.EarnXP(amount);
}

public void AddHero()
{
		// Hiring does nothing when money is short.
		if ( HeroCost > Game.Instance.Stats.AvailableMoney)
			return;
		
		Game.Instance.SpendMoney(HeroCost);
		Hero newHero = (Hero)Instantiate(StarterHero,HeroStarterPoint.position,Quaternion.identity);
		newHero.Anchor = LevelManager.Instance.BaseArea.Entrance;
	
		Heroes.Add(newHero);
		CalcHeroCost();
	
		AchievementManager.Instance.HeroHired(Heroes.Count,-1); // register how many heroes we have
}

protected void CalcHeroCost()
{
	HeroCost = (int)(BaseHeroCost * Mathf.Pow (Heroes.Count +1,HeroCostScale));
}
	

public HeroUpgradeInfo GetHeroUpgrades( Hero h )
{	
	foreach(  HeroUpgradeInfo info  in HeroUpgrades)
	{
		// Upgrades are matched by stats name; a hero with no entry gets null.
		if (info.BaseHeroType.Stats.Name == h.Stats.Name)
			return info;	
	}
	return null;
}

public void UpgradeHero( Hero h , HeroUpgradeEntry info )
{
	// The upgrade cost is spent, then the matching hero is replaced in place in the list.
	Game.Instance.SpendMoney(info.UpgradeCost);
	
	for (int i = 0; i < Heroes.Count; i++)
		if (h == Heroes[i])
		{
		// The new hero spawns at the old one's transform and takes its fields before the old
		// object is destroyed.
		Hero newHero = (Hero)Instantiate(info.UpgradeType,h.transform.position, h.transform.rotation);
		Heroes[i] = newHero;
		newHero.State = h.State;
		newHero.MagicLevelup (h.Level,h.XP);
		newHero.Anchor = h.Anchor;
		
		AchievementManager.Instance.HeroHired(1,(int)newHero.HeroType);
		
		Destroy(h.gameObject);
		}
	Game.OnHeroUpdate();
}

public ActorBonusStats GetBonusStats( Hero h )
{
	ActorBonusStats stats = new ActorBonusStats();
	
	foreach (HeroBonusTracker tracker in AllHeroBonusStats)
	{
		// Trackers with HeroType.None apply to every hero; others only to their type.
		if (tracker.HeroType == HeroType.None || tracker.HeroType==  h.HeroType)
			stats += tracker.BonusStats;
	}

	return stats;

}
	
public void ApplyHeroBonusStats(HeroType heroType, ActorBonusStats bonus)
{
	foreach( Hero h in Heroes)
	{
		if (heroType == HeroType.None || h.HeroType == heroType)
			h.AddBonusStats(bonus);
	}
	// add it to the list also so new heroes can adjust to it
	AllHeroBonusStats.Add(new HeroBonusTracker() {HeroType = heroType, BonusStats = bonus});
	Game.OnHeroUpdate();
}

public void UnlockHeroUpgrade( Hero type)
{
	// send in an upgradetype
	foreach (HeroUpgradeInfo info in HeroUpgrades)
	{
		foreach ( HeroUpgradeEntry upgrade in info.Upgrades)
		{
			if ( upgrade.UpgradeType == type)
				upgrade.Locked = false;
		}
	}
	
	Game.OnHeroUpdate();
}





public void ResurrectHero(Hero deadHero) 
{
	deadHero.transform.position = HeroStarterPoint.position;
	deadHero.State = HeroGoal.Idle;
	deadHero.Anchor = LevelManager.Instance.BaseArea.Entrance;
	deadHero.Health = -1;
	
	// Farming stays on while any hero is still in Combat.
	foreach (Hero h in Heroes)
	{
		if (h.State == HeroGoal.Combat)
			return;	
	}
	// only stop farming if we were farming and everyone is restored
	LevelManager.Instance.Farming = false;
}
	

public void Save()
{
	// The count is stored so Load knows how many indexed entries to read.
	PlayerPrefs.SetInt("NumHeroes",Heroes.Count);
	int idx = 0;
	
	foreach( Hero h in Heroes)
	{
		h.Save(idx);
		idx ++;
	}
	
}
	
public void Load()
{
	// Without a LastSave key nothing is loaded and the list stays as set up.
	if (!PlayerPrefs.HasKey("LastSave"))
		return;

	int num = PlayerPrefs.GetInt("NumHeroes");
	for( int i =0 ; i < num ; i ++)
	{
		string s =  PlayerPrefs.GetString("Hero"+i+"_type");
		// Enum.Parse throws if the stored name isn't a HeroType value.
		HeroType heroType = (HeroType)System.Enum.Parse(typeof(HeroType) , s);
		foreach(Hero h in HeroTypes)
		{
			// Every entry in HeroTypes with this type spawns a copy, so duplicate entries would
			// load the hero more than once.
			if (heroType == h.HeroType)
			{
				Hero loadedHero =  (Hero)Instantiate(h,HeroStarterPoint.position,Quaternion.identity);
					loadedHero.Load(i);
				Heroes.Add(loadedHero);
			}
		}
	}
	CalcHeroCost();
}
	
public void ResetGame()
{
	// Heroes are destroyed, bonuses cleared and the cost drops back to BaseHeroCost, since 0 + 1
	// raised to any power is 1.
	foreach(Hero h in Heroes)
	{
		Destroy(h.gameObject);
	}
	
	Heroes = new List<Hero>();
		AllHeroBonusStats = new List<HeroBonusTracker>();
		CalcHeroCost();
}	
	
public void ToggleFarm()
{
	// Flips the level's farm flag, then tells each hero to toggle as well.
	LevelManager.Instance.Farming = !LevelManager.Instance.Farming ;
	
	foreach (Hero h in Heroes)
	{
		h.ToggleFarm();
	}
	
}

}
