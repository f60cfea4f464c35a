using UnityEngine;

//   Base reward stats for enemies, stored by BaseEnemy
[System.Serializable]
public class MonsterStats
{
	//Income stats for unit destruction that rewards resources to player
    public int XPWorth = 1;													//How much XP the player gets from killing it
    /// <summary>
    /// Scaled by BonusGoldPer into BaseEnemy.MoneyValue.
    /// </summary>
    public int GoldWorth = 1;												//How much gold the player gets from killing it
	//Mana shard drop parameters
	public float ShardDropChance = 1f;										//Probability of dropping a mana shard
	/// <summary>
	/// Inclusive bounds; MinShardDrop should not exceed MaxShardDrop.
	/// </summary>
	public int MinShardDrop = 1;											//Lower bound for number of shards dropped
	public int MaxShardDrop = 1;											//Upper bound
}
