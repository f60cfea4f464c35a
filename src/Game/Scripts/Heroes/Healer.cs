/*
 * Hero variant that targets the most injured same-team actor instead of an enemy and turns its
 * projectile attack into a heal.
 */
using UnityEngine;
using System.Collections;

public class Healer : Hero {

    protected override void SearchForTarget()
    {
        BaseActor target = null;
        // Starting at 1 with a <= comparison means even a full-health ally can be chosen when
        // nobody is hurt, and on equal fractions the later collider wins.
        float lowestHealth = 1;

        // The detect timer is reset at the start of each search.
        detectTimer = DetectTimer;
        var Colliders = Physics.OverlapSphere(myTransform.position, Stats.DetectRange);
        foreach (var col in Colliders)
        {
            if (col.tag == "Actor")
            {
                var actor = col.transform.GetComponent<BaseActor>();
                if (actor.Stats != null && actor.Stats.Team == Stats.Team)
                {
                    float pct = actor.Health / actor.MaxHealth;
                    if (pct <= lowestHealth)
                    {
                        target = actor;
                        lowestHealth = pct;
                    }
                }
            }
        }
        if (target != null)
            SetTarget(target);
    }

    public override System.Collections.IEnumerator DoProjectileAttack()
    {
        BaseProjectile proj = (BaseProjectile)Instantiate(ProjectileType, FireBone.transform.position, Quaternion.identity);
        proj.homeingTarget = target;
        // The heal lands after the projectile's estimated flight time; for example, a target 6
        // units away with moveSpeed 3 lands after 2 seconds.
        float waitTime = Vector3.Distance(proj.transform.position, target.transform.position) / proj.moveSpeed;
        yield return new WaitForSeconds(waitTime);
        if (targetActor != null)
        {
            float damage = Damage;
            // On a crit the heal grows by CritBonusDamage; for example, Damage 10 with a bonus of
            // 0.5 heals 15.
            if(Random.value < CritChance)
            {
                damage += damage * CritBonusDamage;
                Debug.Log("EPIC CRIT!");
            }
            targetActor.TakeDamage(this, -damage);
            // Clearing the target after each heal makes the next search pick the currently most
            // injured ally.
            SetTarget(null);
        }
    }

    protected override void Update()
    {
        switch (State)
        {
            case HeroGoal.Idle:
            case HeroGoal.Combat:
            // Idle and Combat are handled entirely by Hero.Update, which also updates abilities,
            // so this returns to avoid updating them twice.
            base.Update();
            return;
            case HeroGoal.Transition:
            DoTransition();
            break;
        }

        foreach (var ability in Abilities)
        {
            ability.UpdateAbility();
        }
    }
}
