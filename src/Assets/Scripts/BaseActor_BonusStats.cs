/*
 * Holds the modifiers BaseActor folds into its derived stats. BaseActor.AddBonusStats and
 * RemoveBonusStats combine them into the actor's running BonusStats with the operators below, then
 * call UpdateStats to recompute every stat from base plus bonus. Each operator builds a new
 * instance field by field, so neither operand is changed and both must be non-null.
 */
using UnityEngine;

[System.Serializable]
public class ActorBonusStats 
{
    /// <summary>
    /// Flat amounts, added to the matching base value in BaseActor.UpdateStats before any
    /// percentage is applied. Stamina, strength and agility then feed into health, damage, speed
    /// and crit.
    /// </summary>
    public int BonusStamina;
    public int BonusStrength;
    public int BonusAgility;
    public int BonusAttackRange;
    public int BonusDamage;
    public int BonusBaseHealth;
    /// <summary>
    /// Fractions, not percents: UpdateStats multiplies the flat-summed value by (1 + fraction). For
    /// example, strength 10 + BonusStrength 2 = 12, and BonusStrPer 0.5 gives 12 + (int)6 = 18.
    /// Attack speed is scaled this way before being inverted into seconds per attack.
    /// </summary>
    public float BonusStamPer;
    public float BonusStrPer;
    public float BonusAgiPer;
    public float BonusMoveSpeedPer;
    public float BonusAttackRangePer;
    public float BonusAttackSpeedPer;
    public float BonusDamagePer;
    /// <summary>
    /// Unlike the Per fields, these two are added straight onto the base crit damage and crit
    /// chance, and Random.value is compared against that chance.
    /// </summary>
    public float BonusCritDamageBonus;
    public float BonusCritChance;
    public float BonusIdleRegenPer;
    public float BonusCombatRegenPre;

    public static ActorBonusStats operator +(ActorBonusStats b1, ActorBonusStats b2)
    {
        ActorBonusStats stats = new ActorBonusStats();

        stats.BonusStamina = b1.BonusStamina + b2.BonusStamina;
        stats.BonusStrength = b1.BonusStrength + b2.BonusStrength;
        stats.BonusAgility = b1.BonusAgility + b2.BonusAgility;
        stats.BonusAttackRange = b1.BonusAttackRange + b2.BonusAttackRange;
        stats.BonusDamage = b1.BonusDamage + b2.BonusDamage;
        stats.BonusBaseHealth = b1.BonusBaseHealth + b2.BonusBaseHealth;
        stats.BonusStamPer = b1.BonusStamPer + b2.BonusStamPer;
        stats.BonusStrPer = b1.BonusStrPer + b2.BonusStrPer;
        stats.BonusAgiPer = b1.BonusAgiPer + b2.BonusAgiPer;
        stats.BonusMoveSpeedPer = b1.BonusMoveSpeedPer + b2.BonusMoveSpeedPer;
        stats.BonusAttackRangePer = b1.BonusAttackRangePer + b2.BonusAttackRangePer;
        stats.BonusAttackSpeedPer = b1.BonusAttackSpeedPer + b2.BonusAttackSpeedPer;
        stats.BonusDamagePer = b1.BonusDamagePer + b2.BonusDamagePer;
        stats.BonusCritDamageBonus = b1.BonusCritDamageBonus + b2.BonusCritDamageBonus;
        stats.BonusCritChance = b1.BonusCritChance + b2.BonusCritChance;
        stats.BonusIdleRegenPer = b1.BonusIdleRegenPer + b2.BonusIdleRegenPer;
        stats.BonusCombatRegenPre = b1.BonusCombatRegenPre + b2.BonusCombatRegenPre;

        return stats;
    }

    /// <summary>
    /// Subtracting the same instance that was added returns the previous sum, which
    /// RemoveBonusStats relies on to undo a bonus.
    /// </summary>
    public static ActorBonusStats operator -(ActorBonusStats b1, ActorBonusStats b2)
    {
        ActorBonusStats stats = new ActorBonusStats();

        stats.BonusStamina = b1.BonusStamina - b2.BonusStamina;
        stats.BonusStrength = b1.BonusStrength - b2.BonusStrength;
        stats.BonusAgility = b1.BonusAgility - b2.BonusAgility;
        stats.BonusAttackRange = b1.BonusAttackRange - b2.BonusAttackRange;
        stats.BonusDamage = b1.BonusDamage - b2.BonusDamage;
        stats.BonusBaseHealth = b1.BonusBaseHealth - b2.BonusBaseHealth;
        stats.BonusStamPer = b1.BonusStamPer - b2.BonusStamPer;
        stats.BonusStrPer = b1.BonusStrPer - b2.BonusStrPer;
        stats.BonusAgiPer = b1.BonusAgiPer - b2.BonusAgiPer;
        stats.BonusMoveSpeedPer = b1.BonusMoveSpeedPer - b2.BonusMoveSpeedPer;
        stats.BonusAttackRangePer = b1.BonusAttackRangePer - b2.BonusAttackRangePer;
        stats.BonusAttackSpeedPer = b1.BonusAttackSpeedPer - b2.BonusAttackSpeedPer;
        stats.BonusDamagePer = b1.BonusDamagePer - b2.BonusDamagePer;
        stats.BonusCritDamageBonus = b1.BonusCritDamageBonus - b2.BonusCritDamageBonus;
        stats.BonusCritChance = b1.BonusCritChance - b2.BonusCritChance;
        stats.BonusIdleRegenPer = b1.BonusIdleRegenPer - b2.BonusIdleRegenPer;
        stats.BonusCombatRegenPre = b1.BonusCombatRegenPre - b2.BonusCombatRegenPre;

        return stats;
    }
}
