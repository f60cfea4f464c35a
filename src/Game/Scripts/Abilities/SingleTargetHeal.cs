/*
 * Ability that periodically heals the most injured ally within Range. Heal amount and range are
 * recomputed from the hero's Strength, Agility and the ability's Rank whenever the hero's stats
 * change. Unlike the base class, it fires in any hero state, not only in combat.
 */
using UnityEngine;

public class SingleTargetHeal : BaseAbility
{
    public float Range;
    public float HealAmount;
    protected float healTimer;
    public int BaseHealAmount = 5;
    public int HealPerStat = 2;
    public int BaseRange = 3;
    public float RangePerStat = 0.01f;
    public float BonusHealPerRank = 0.01f;
    public float NoTargetHealDelay = 1f;

    public override void HeroUpdated()
    {
        // Example with defaults: Strength 10 gives 5 + 2 * 10 = 25, then Rank 1 adds 25 * 0.01 for
        // 25.25; Agility 50 gives Range 3 + 0.01 * 50 = 3.5.
        HealAmount = BaseHealAmount + HealPerStat * myHero.Strength;
        HealAmount += HealAmount * (BonusHealPerRank * Rank);
        Range = BaseRange + RangePerStat * myHero.Agility;
    }

    public override void UpdateAbility()
    {
        if (Locked)
        {
            return;
        }
        abilityTimer -= Time.deltaTime;
        if (myHero == null)
        {
            return;
        }
        if (abilityTimer <= 0)
        {
            DoAbility();
        }
    }

    protected override void DoAbility()
    {
        var Colliders = Physics.OverlapSphere(myHero.transform.position, Range);
        BaseActor target = null;
        // The start value of 100 lets any health fraction win the first comparison, while the pct
        // < 1 check skips allies at full health.
        float lowestHealth = 100;
        foreach (var col in Colliders)
        {
            if (col.tag == "Actor")
            {
                var actor = col.transform.GetComponent<BaseActor>();
                // Any same-team actor qualifies, including the casting hero itself if its collider
                // is inside the sphere.
                if (actor.Stats != null && actor.Stats.Team == myHero.Stats.Team)
                {
                    float pct = actor.Health / actor.MaxHealth;
                    if (pct < lowestHealth && pct < 1f)
                    {
                        lowestHealth = pct;
                        target = actor;
                    }
                }
            }
        }
        if (target != null)
        {
            if (AbilitySfx)
            {
                Instantiate(AbilitySfx, target.transform.position, target.transform.rotation);
            }
            // Negative damage is a heal; Hero.TakeDamage clamps the result to MaxHealth.
            target.TakeDamage(myHero, -HealAmount);
            abilityTimer = AbilityTimer;
        }
        else
        {
            // With nobody to heal, the ability tries again after the short NoTargetHealDelay
            // instead of waiting a full cooldown.
            abilityTimer = NoTargetHealDelay;
        }
    }
}
