/*
 * Modifiers for enemy rewards, applied in BaseEnemy.UpdateStats. The Per, ShardChance and
 * ShardAmount fields are fractions that scale the MonsterStats values, while BonusBaseShardChance
 * is added to the drop chance before that scaling. The operators return a new field-by-field sum
 * or difference and leave both operands unchanged.
 */
using UnityEngine;

[System.Serializable]
public class MonsterBonusStats
{
	public float BonusGoldPer;
	public float BonusShardChance;
	/// <summary>
	/// Scales both the minimum and maximum shard counts.
	/// </summary>
	public float BonusShardAmount;
	public float BonuxXPPer;
	public float BonusBaseShardChance;


	public static MonsterBonusStats operator + (MonsterBonusStats m1, MonsterBonusStats m2)
	{
		MonsterBonusStats stats = new MonsterBonusStats();
		
		stats.BonusGoldPer = m1.BonusGoldPer + m2.BonusGoldPer;
		stats.BonusShardChance = m1.BonusShardChance + m2.BonusShardChance;
		stats.BonusShardAmount = m1.BonusShardAmount + m2.BonusShardAmount;
		stats.BonuxXPPer = m1.BonuxXPPer + m2.BonuxXPPer;
		stats.BonusBaseShardChance = m1.BonusBaseShardChance + m2.BonusBaseShardChance;
		
		return stats;
	}
	public static MonsterBonusStats operator - (MonsterBonusStats m1, MonsterBonusStats m2)
	{
		MonsterBonusStats stats = new MonsterBonusStats();
		
		stats.BonusGoldPer = m1.BonusGoldPer - m2.BonusGoldPer;
		stats.BonusShardChance = m1.BonusShardChance - m2.BonusShardChance;
		stats.BonusShardAmount = m1.BonusShardAmount - m2.BonusShardAmount;
		stats.BonuxXPPer = m1.BonuxXPPer - m2.BonuxXPPer;
		stats.BonusBaseShardChance = m1.BonusBaseShardChance - m2.BonusBaseShardChance;
		
		return stats;
	}
}
