/*
 * Ability that, once its timer expires while the hero is in combat and has a target, spawns its
 * effect on that target and deals Damage times DamageMult to it; for example, Damage 10 with the
 * default multiplier of 5 deals 50.
 */
using UnityEngine;

public class SingleTargetDamage : BaseAbility {
    public float DamageMult = 5;

    public override void UpdateAbility()
    {
        if (Locked)
        {
            return;
        }
        abilityTimer -= Time.deltaTime;
        if (myHero == null || myHero.State != HeroGoal.Combat || myHero.target == null)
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
        if (AbilitySfx)
        {
            Instantiate(AbilitySfx, myHero.target.transform.position, Quaternion.identity);
        }
        myHero.targetActor.TakeDamage(myHero,myHero.Damage * DamageMult);
        abilityTimer = AbilityTimer;
    }
}
