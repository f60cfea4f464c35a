using UnityEngine;

/// <summary>
/// A container class to store base stats for actors (both heroes and enemies), once per type.
/// </summary>
[System.Serializable]
public class BaseStats 
{
	/// <summary>
	/// Actors sharing a Team value never target each other.
	/// </summary>
	public int Team;
	public string Name = "Nameless";
	public Texture2D Icon;
	public int BaseStamina = 1;
	public int BaseStrength = 1;
	public int BaseAgility = 1;
	public int BaseHealth = 1;
	public float CombatRegen = 0f;
	public float IdleRegen = 1f;
	public float BaseMoveSpeed = 1f;
	public float BaseAttackRange = 1f;
	public float BaseCritChance = 0f;
	/// <summary>
	/// The fixed y every actor is pinned to.
	/// </summary>
	public float Height = 1f;
	/// <summary>
	/// Used as the search radius; aggro breaks beyond twice this distance.
	/// </summary>
	public float DetectRange = 5f;
	public float BaseAttackSpeed = 2f;
	public float BaseDamage = 1;
	public float BaseCritDamage = 0.25f;
	public float HealthPerStam = 1;
	public float DamagePerStr = 1;
	public float DamagePerAgi = 1;
	public float AttackSpeedPerAgi = 1;
	public float MoveSpeedPerAgi = 0.1f;
	public float CritPerAgi = 0.01f;
}
