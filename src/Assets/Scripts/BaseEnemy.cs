/*
 * Extends BaseActor with rewards for killing a monster. UpdateStats first runs the actor
 * recalculation, then derives gold, XP and shard-drop values from MobStats scaled by
 * MobBonusStats. On death the enemy reports to its spawner, may drop a ManaShard, then destroys
 * itself. Each hit spawns a floating damage number, and a health bar is drawn while the enemy is
 * hurt.
 */
using UnityEngine;

//   Inherits from BaseActor, added parameters for XP/gold/Mana Shards
//   Upon death, informs MonsterManager
//   Accordingly, deletes itself from the persistent list of active enemies in MonsterManager
//   Also holds properties used in displaying drop amount, and spawn weighting

public class BaseEnemy : BaseActor
{
    public int MonsterType;
    public MonsterManager spawner;
    public Button IndicatorBack, IndicatorFront;
    public MonsterBonusStats MobBonusStats;
    public MonsterStats MobStats;
    public int MoneyValue;
    public int XPValue;
    public float ShardDropChance;
    public int MinShards;
    public int MaxShards;
    public int SpawnWeight = 1;

    protected override void Start()
    {
        base.Start();

    }

    //One of the persistent active spawner enemies dies, cleanup time

    protected override void Die()
    {
        // Notify the monster manager of deletion
        spawner.EnemyDied(this);

        // A chance of 0.3 drops shards on about 30% of deaths.
        if (UnityEngine.Random.value < ShardDropChance)
        {
            ManaShard prefab = (ManaShard)Instantiate(Globals.Instance.ManaShardType, transform.position, Quaternion.identity);
            if (prefab)
            {
                // The int overload of Random.Range excludes its upper bound, hence MaxShards + 1.
                // Mathf.Max keeps at least one shard, for example when 0 is rolled.
                prefab.Quantity = Mathf.Max(1, Random.Range(MinShards, MaxShards + 1));
            }

        }
        //remove self
        Destroy(gameObject);
    }

    public override float TakeDamage(BaseActor attacker, float damage)
    {
        damage = base.TakeDamage(attacker, damage);
        // Each int Random.Range(-1,1) yields -1 or 0, so the number appears at one of four local
        // offsets.
        Utils.SpawnFloatie(base.transform.TransformPoint(new Vector3(0, Random.Range(-1,1), Random.Range(-1,1))), Globals.Instance.DamageFloatie, damage.ToString(), Globals.Instance.DamageColor);
        return damage;
    }

    protected override void DrawSelf()
    {
		// The bar appears only once health has dropped below the maximum.
		if(Health < MaxHealth) 
		{
            Utils.DrawIndicator(this, IndicatorBack);
            // The front bar is the back width scaled by the health fraction, so 50 of 200 health
            // on an 80-wide back bar gives 20.
            IndicatorFront.ScreenPos.width = IndicatorBack.ScreenPos.width * (Health / MaxHealth);
            Utils.DrawIndicator(this, IndicatorFront);
		}
    }
    /// <summary>
    /// Scales rewards and combat linearly with level. Monster bonuses go in first because
    /// AddBonusMonsterStats recomputes nothing, and the later AddBonusStats runs this class's
    /// UpdateStats, which picks up both. Repeated calls stack onto the existing totals.
    /// </summary>
    public void SetLevel(int level)
	{
        MonsterBonusStats mobBonusStats = new MonsterBonusStats();
        mobBonusStats.BonusGoldPer = Globals.MobGoldPerLevel * level;
		mobBonusStats.BonuxXPPer = Globals.MobXPPerLevel * level;
		AddBonusMonsterStats(mobBonusStats);

        ActorBonusStats bonusStats = new ActorBonusStats();
        bonusStats.BonusStamPer = Globals.MobHealthPerLevel * level;
        bonusStats.BonusDamagePer = Globals.MobDamagePerLevel * level;
		AddBonusStats(bonusStats);
	}
	public void AddBonusMonsterStats(MonsterBonusStats bonusStats)
	{
		MobBonusStats += bonusStats;
	}

	protected override void UpdateStats()
	{
		//Update Actor
		base.UpdateStats();
		//Update monster
        MoneyValue = MobStats.GoldWorth;
        // Flat worth plus the truncated fractional bonus, so 10 gold with BonusGoldPer 0.25 gives
        // 10 + (int)2.5 = 12.
        MoneyValue += (int)(MoneyValue * MobBonusStats.BonusGoldPer);

		XPValue = MobStats.XPWorth;
        XPValue += (int)(XPValue * MobBonusStats.BonuxXPPer);

		// The flat bonus is added first and then the fractional one applied, so (0.2 + 0.1) * 1.5
		// = 0.45.
		ShardDropChance = MobStats.ShardDropChance + MobBonusStats.BonusBaseShardChance;
		ShardDropChance += ShardDropChance * MobBonusStats.BonusShardChance;

		MinShards = MobStats.MinShardDrop;
		MinShards += (int)(MinShards * MobBonusStats.BonusShardAmount);

		MaxShards = MobStats.MaxShardDrop;
		MaxShards += (int)(MaxShards * MobBonusStats.BonusShardAmount);
	}
}
