/*
 * Spawns monsters of the selected type on a ring around MobSpawnCenter, keeping their total spawn
 * weight within MaxEnemyWeight and spacing spawns by MinSpawnDelay. When a monster dies the
 * manager pays money and hero XP, counts the kill and spawns a replacement. MonsterSpawnInfo
 * tracks each type's level, cap and upgrade cost; MobBonusTracker records bonus stats so new
 * spawns receive every bonus applied earlier. Levels are saved and loaded through PlayerPrefs by
 * monster type.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class MonsterSpawnInfo 
{
public BaseEnemy MonsterType;
public bool bUnlocked;
	
public int CurrentLevel;
public int MaxLevel  = 3;

public int BaseUpgradeCost = 100;
public float UpgradeScaler = 2f;
public int Cost {get; protected set;}
	
public void UpdateCost()
{
		// Cost doubles per level with the defaults: 100 * 2^2 = 400 at level 2.
		Cost = (int)(BaseUpgradeCost * Mathf.Pow (UpgradeScaler,CurrentLevel));
}
	
}


[System.Serializable]
public class MobBonusTracker
{
	/// <summary>
	/// A value of -1 applies the bonus to every monster type.
	/// </summary>
	public int MobType;
	public ActorBonusStats BonusStats;
	public MonsterBonusStats MobBonusStats;
}


public class MonsterManager : InterfaceScreen 
{
	public MonsterHUD Hud;
	protected static MonsterManager _instance;
	public static MonsterManager Instance {  get { return _instance; } }
	
	public List<MonsterSpawnInfo> MobTypes = new List<MonsterSpawnInfo>() ;
	public MonsterSpawnInfo MobSpawnType ;
	
	public List<BaseEnemy> Mobs = new List<BaseEnemy>();
	protected int BaseEnemySpawnWeight = 3;
	public int MaxEnemyWeight  = 5;
	protected int EnemyCount;
	protected float EnemyWeight;
	
	public float MinSpawnRange = 2f;
	public float MaxSpawnRange = 5f;
	public Transform MobSpawnCenter;
	
	public float MinSpawnDelay = 0.25f;
	protected float spawnTimer;
	
	public bool ActiveSpawning = true; 
	protected float SpawnWeightMult;
	
	public List<MobBonusTracker>  AllBonusStats = new List<MobBonusTracker>();
	
public void Awake()
{
	_instance = this;
	// Loading comes first so costs are computed from the loaded levels.
	Load();
	
	foreach( MonsterSpawnInfo m in MobTypes)
	{
		m.UpdateCost();	
	}
}

public void OnDrawGizmosSelected()
{
	Gizmos.color = Color.green;
	Gizmos.DrawWireSphere(transform.position,MinSpawnRange);
 	Gizmos.DrawWireSphere(transform.position,MaxSpawnRange);
}

protected void UpdateSpawnWeight()
{
	// Limit is base * (1 + mult), truncated: 3 + 3 * 0.5 = 4.5 becomes 4.
	MaxEnemyWeight = (int)(BaseEnemySpawnWeight + BaseEnemySpawnWeight * SpawnWeightMult);
}
public void IncreaseSpawnWeightLimit( float mult)
{
	SpawnWeightMult+= mult;
	UpdateSpawnWeight();
}
	
public void SpawnEnemy()
{
		// A random distance and angle place the monster on a ring between MinSpawnRange and
		// MaxSpawnRange; with integer bounds the angle is a whole degree from 0 to 359.
		float distance = Random.Range(MinSpawnRange,MaxSpawnRange);
		float angle = Random.Range(0,360);
	
	
		Vector3 pos = MobSpawnCenter.position;
		
		pos.x += distance * Mathf.Cos(angle * Mathf.Deg2Rad);
		pos.z += distance * Mathf.Sin(angle * Mathf.Deg2Rad);
	
		BaseEnemy enemy = (BaseEnemy)Instantiate(MobSpawnType.MonsterType, pos ,Quaternion.identity );
		enemy.spawner = this;
		EnemyCount += enemy.SpawnWeight;
		// Level is set before the stored bonuses are added.
		enemy.SetLevel(MobSpawnType.CurrentLevel);
		enemy.AddBonusMonsterStats(GetMobBonusStats(enemy));
		enemy.AddBonusStats(GetBaseBonusStats(enemy));
		enemy.Anchor = MobSpawnCenter;
		
		// Resets the delay so Update waits MinSpawnDelay before the next spawn.
		spawnTimer = MinSpawnDelay;
	
		Mobs.Add(enemy);
		EnemyWeight += enemy.SpawnWeight;
}
	
public void EnemyDied( BaseEnemy enemy)
{
	Mobs.Remove(enemy);
	EnemyCount --;
	EnemyWeight -= enemy.SpawnWeight;
	// The replacement spawns at once, without waiting for the spawn timer.
	if (ActiveSpawning && MobSpawnType.MonsterType != null)
		SpawnEnemy();
	
	Game.Instance.EarnMoney(enemy.MoneyValue);
	
	HeroManager.Instance.EarnXP(enemy.XPValue);
	
	Game.Instance.Stats.TotalMobsKilled ++ ;
	
		// update how many mobs we killed
		AchievementManager.Instance.EnemyKilled(Game.Instance.Stats.TotalMobsKilled);
	
}
	


public void Update()
{	
	// don't spawn mobs unless we're active
	if (!ActiveSpawning || MobSpawnType.MonsterType == null)
		return;
	
	// Spawns only when the next monster fits: weight 4 plus a 2-weight monster exceeds a limit of
	// 5, so nothing spawns.
	if ( EnemyWeight + MobSpawnType.MonsterType.SpawnWeight <= MaxEnemyWeight)
	{
		spawnTimer -= Time.deltaTime;
		
		if (spawnTimer <= 0)
			SpawnEnemy();
	}
	
	
}

public void SetMobSpawn( MonsterSpawnInfo newType )
{
	// Picking the current type again leaves the existing monsters alone.
	if (newType == MobSpawnType)
		return;
	
	MobSpawnType = newType;
	 
	foreach( BaseEnemy enemy in Mobs)
	{
		
		EnemyWeight = 0;
		// destroying them this way saves us from having to manipulate the collection as we go through it
		Destroy(enemy.gameObject);	
	}
	// The old monsters are dropped and counts reset, so the new type fills from empty.
	Mobs = new List<BaseEnemy>();
	EnemyCount = 0;
}	

public void UnlockMonsterType( BaseEnemy type)
{
	foreach ( MonsterSpawnInfo m in MobTypes)
	{
		if (m.MonsterType == type)
		{
			m.bUnlocked = true;
			break;
		}
	}
	
	Game.OnMobUpdate();
}

public void UpgradeMonsterType( MonsterSpawnInfo type)
{
	// An upgrade needs enough money and a level below the cap; otherwise nothing changes.
	if ( Game.Instance.Stats.AvailableMoney >= type.Cost && type.CurrentLevel < type.MaxLevel)
	{
		Game.Instance.SpendMoney(type.Cost);
		type.CurrentLevel ++;
		type.UpdateCost();
	}		
}

public void IncreaseMaxMobLevel( int amount)
{
	foreach( MonsterSpawnInfo m in MobTypes)
	{
		m.MaxLevel += amount;
		// this is a cheap hack to update mob allocation buttons without increasing complexity
		Hud.SelectMob();
	}
}

public void ApplyMonsterBonusStats(int bonusType, ActorBonusStats bonusStats, MonsterBonusStats mobBonusStats)
{

	// The tracker is stored first so later spawns pick the bonus up as well.
	AllBonusStats.Add(new MobBonusTracker() {MobType = bonusType, BonusStats = bonusStats, MobBonusStats=mobBonusStats});
	
	foreach (BaseEnemy e in Mobs)
	{
		// Existing monsters get the bonus now if it targets all types (-1) or their type.
		if (bonusType == -1 || e.MonsterType == bonusType)
		{
			e.AddBonusMonsterStats(mobBonusStats);
			e.AddBonusStats(bonusStats);
		}
	}
	
	// update the life bars or whatever
	Game.OnMobUpdate();
	
}

public ActorBonusStats GetBaseBonusStats( BaseEnemy mob)
{
	ActorBonusStats stats = new ActorBonusStats();
	
	foreach (MobBonusTracker tracker in AllBonusStats)
	{
		if (tracker.MobType == -1 || tracker.MobType == mob.MonsterType)
			stats += tracker.BonusStats;
	}

	return stats;
}

public MonsterBonusStats GetMobBonusStats( BaseEnemy mob)
{
	MonsterBonusStats stats = new MonsterBonusStats();
	
	foreach (MobBonusTracker tracker in AllBonusStats)
	{
		if (tracker.MobType == -1 || tracker.MobType == mob.MonsterType)
			stats += tracker.MobBonusStats;
	}

	return stats;
	
}
	
public void Save()
{
	foreach( MonsterSpawnInfo m  in MobTypes)
	{
		// Keys use each prefab's MonsterType, so two entries with the same type share one key.
		PlayerPrefs.SetInt("MonsterLevel_" + m.MonsterType.MonsterType,m.CurrentLevel );
	}
}


public void Load()
{
	// Without a LastSave key the levels keep their current values.
	if (!PlayerPrefs.HasKey("LastSave"))
		return;
	
	foreach( MonsterSpawnInfo m  in MobTypes)
	{
		m.CurrentLevel = 	PlayerPrefs.GetInt("MonsterLevel_" + m.MonsterType.MonsterType,0 );
	}
}

public void ResetGame()
{
	foreach(MonsterSpawnInfo m in MobTypes)
	{
		m.CurrentLevel = 0;
		// Reset puts every type back to level 0 with a cap of 2 and recomputes its cost.
		m.MaxLevel = 2;
		m.UpdateCost();
	}
	
	foreach(BaseEnemy m in Mobs)
	{
		Destroy(m.gameObject);
	}
	Mobs = new List<BaseEnemy>();
	EnemyWeight = 0;
	EnemyCount = 0;
	
	// Refreshes the HUD so it shows the reset levels.
	Hud.SelectMob();
}
}
