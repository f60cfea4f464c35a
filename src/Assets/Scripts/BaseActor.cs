using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//   BaseActor provides basic combat logic, defines essential functionality for any actor-controlled character.
//   Does not include any functionality related to XPWorth, for smooth inheritance

[System.Serializable]
public class BaseActor : MonoBehaviour 
{
    /// <summary>
    /// Replaced, not mutated, by the + and - operators, so any object passed to AddBonusStats is
    /// left unchanged.
    /// </summary>
    public ActorBonusStats BonusStats = new ActorBonusStats();

	public BaseStats Stats;	//Base stats for the object should be defined in the prefab, here

	#region stats
	public float MaxHealth = 1;
	public float IdleRegen, CombatRegen, Damage, AttackSpeed, MoveSpeed, CritChance, CritBonusDamage, AttackRange;
	public int Strength, Stamina, Agility;
	public float Health = 1f;
	public float DetectTimer = 1f;
	#endregion 


	#region Basic Combat
	//targetting, general
	public Transform target;				//Pointer to the target's transform, BaseEnemy or BaseHero
	public BaseActor targetActor;			//Pointer to the target's actor component

	//attack timers
	protected Transform myTransform;

	protected float detectTimer;
	protected float attackTimer;
	#endregion

	#region animation
	//Animations generally assume an 'idle' state, and 'move' will override state
	public AnimationClip IdleAnim;
	public AnimationClip AttackAnim;
	public AnimationClip RunAnim;

	//animator reference
	public Animation myAnim;

	//animation state pointers
	protected AnimationState mIdleAnim;
	protected AnimationState mAttackAnim;
	protected AnimationState mRunAnim;
	#endregion	

	#region Variables for actual gameplay functions:
	#region Idle
	//Idle targetting and timers
	protected Vector3 IdleTarget;
	public Transform Anchor;				//if an idle actor has no target, it will move within idleRange of the anchor location
	protected float MinIdle = 1f, MaxIdle = 3f;	//Idle Timer indicates how long an actor will wait after reaching an idlemove target before moving again, in seconds
	protected float idleRange = 20f;			//Max distance an idle actor will move from anchor actor
	protected float idleTimer;					//When not attacking, a random time will be chosen between min and max idle.  After arriving at idlemove target, actors will wait this many seconds
	protected bool bIdleMove;					//Do we have an 'idlemove' destination?
	#endregion

	#region Projectiles
	//Attack a target within range using a projectile to deal damage
	public float ProjectileWaitTime;			//How long the projectile needs to collide with the target, in seconds, or AttackDamageDelay if there is no projectile
	public BaseProjectile ProjectileType;		//What type of projectile to fire
	#endregion

	#region Attack Animation Timing, without projectile
	public float AttackDamageDelay = 1f;		//How many seconds into the attack animation should the base damage be dealt?
	public Transform FireBone;					//Lowest bone in the fire emitter chain, launches projectiles
	#endregion
	#endregion

	public bool AdjustAnimTiming;		//Should anims be scaled to move speed?

	public virtual bool ValidTarget { get { return true; } }
	#region game logic

	protected virtual void Start()
	{
		myTransform = transform;
		// Actors live on a flat plane at Stats.Height; MoveTo re-pins y every step.
		myTransform.position = new Vector3(myTransform.position.x, Stats.Height, myTransform.position.z);
		InitAnims();
		// UpdateStats must run before Health is set, so the actor starts at the computed MaxHealth
		// rather than the field default.
		UpdateStats();
        Health = MaxHealth;
    }

    /// <summary>
    /// Health is not rescaled here; the regen Mathf.Min in DoIdle or AttackTarget pulls it down to
    /// a lowered MaxHealth on the next frame.
    /// </summary>
    public virtual void AddBonusStats(ActorBonusStats bonus)
    {
        BonusStats += bonus;
        UpdateStats();
    }
    /// <summary>
    /// Subtracts field by field, so the bonus removed must carry the same values as the one added.
    /// </summary>
    public virtual void RemoveBonusStats(ActorBonusStats bonus)
    {
        BonusStats -= bonus;
        UpdateStats();
    }
    
	protected virtual void InitAnims()
	{
		//init anim if there is a reference
		if (myAnim == null) return;

		if (IdleAnim)
			mIdleAnim = myAnim[IdleAnim.name];

		if (AttackAnim)
		{
			mAttackAnim = myAnim[AttackAnim.name];
			// Layer 1 lets the attack play over idle and run, because CrossFade only fades clips
			// on the same layer.
			mAttackAnim.layer = 1;
		}

		if (RunAnim)
			mRunAnim = myAnim[RunAnim.name];

		if (mIdleAnim != null)
			myAnim.CrossFade(mIdleAnim.name);
	}

	protected virtual void UpdateStats()
	{
		Strength = (Stats.BaseStrength + BonusStats.BonusStrength);
        // Percent bonuses apply after flat ones and truncate to int: (10 + 2) with 0.2 gives 12 +
        // (int)2.4 = 14.
        Strength += (int)(Strength * BonusStats.BonusStrPer);

        Stamina = Stats.BaseStamina + BonusStats.BonusStamina;
        Stamina += (int)(Stamina * BonusStats.BonusStamPer);

        Agility = Stats.BaseAgility + BonusStats.BonusAgility;
        Agility += (int)(Agility * BonusStats.BonusAgiPer);

        // With BaseHealth 1, no bonus, Stamina 5 and HealthPerStam 1, MaxHealth is 6.
        MaxHealth = (Stats.BaseHealth + BonusStats.BonusBaseHealth) + (Stamina * Stats.HealthPerStam);

        Damage = Stats.BaseDamage + BonusStats.BonusDamage + Strength * Stats.DamagePerStr + Agility * Stats.DamagePerAgi;
        Damage += Damage * BonusStats.BonusDamagePer;

        AttackSpeed = Stats.BaseAttackSpeed + Agility * Stats.AttackSpeedPerAgi;
        AttackSpeed += AttackSpeed * BonusStats.BonusAttackSpeedPer;
        // Inverted into seconds between attacks: base 2 + Agility 1 × 1 = 3 per second, so 1/3 s.
        // The sum must stay positive.
        AttackSpeed = 1.0f / AttackSpeed;

        MoveSpeed = Stats.BaseMoveSpeed + Agility * Stats.MoveSpeedPerAgi;
        MoveSpeed += MoveSpeed * BonusStats.BonusMoveSpeedPer;

        AttackRange = Stats.BaseAttackRange + BonusStats.BonusAttackRange;
        AttackRange += AttackRange * BonusStats.BonusAttackRangePer;

        CritChance = Stats.BaseCritChance + BonusStats.BonusCritChance + (Agility * Stats.CritPerAgi);
        CritBonusDamage = Stats.BaseCritDamage + BonusStats.BonusCritDamageBonus;

        IdleRegen = Stats.IdleRegen;
        IdleRegen += IdleRegen * BonusStats.BonusIdleRegenPer;

        CombatRegen = Stats.CombatRegen;
        CombatRegen += CombatRegen * BonusStats.BonusCombatRegenPre;

        // Scale the run animation to the base move speed
        if (myAnim && AdjustAnimTiming)
		{
            if (mRunAnim != null)
            {
                // Uses BaseMoveSpeed, so speed bonuses never change the run clip rate; a base
                // speed of 4 plays it at normal speed.
                myAnim[mRunAnim.name].speed = Stats.BaseMoveSpeed / 4f;
            }
            else
            {
                Debug.Log("No run anim");
            }
		}
	}

	// Update is called once per frame
	protected virtual void Update() 
	{
		//what are we doing?
		if(target != null)
		{
			//we have an enemy!
			AttackTarget();
		}
		else
		{
			//update regen
			DoIdle();

			//search for enemies
			detectTimer -= Time.deltaTime;
			// SearchForTarget resets detectTimer, so scans run once per DetectTimer seconds while
			// there is no target.
			if(detectTimer <= 0)
				SearchForTarget();
		}
	}

	protected virtual void OnGUI()
	{
		DrawSelf();
	}

	protected virtual void DrawSelf()
	{

	}

	#endregion

	protected virtual void SearchForTarget()
	{
		BaseActor newEnemy = null;
		// Ten times the radius, so any collider the sphere returns beats the start value.
		float smallestDist = (Stats.DetectRange*10);
		detectTimer = DetectTimer;
		Collider[] cols;
		//OverlapSphere is probably expensive.  Timers are in place, use it sparingly!
		cols = Physics.OverlapSphere(myTransform.position, Stats.DetectRange);
		foreach (Collider col in cols)
		{
			if (col.tag == "Actor") //Only consider actors
			{
				BaseActor actor;
				// Every collider tagged "Actor" is expected to carry a BaseActor.
				actor = col.transform.GetComponent<BaseActor>();
				if (actor.Stats != null) //Only actors with stats
				{
					// Also excludes this actor itself, since it shares its own team.
					if (actor.Stats.Team != Stats.Team)	//don't attack your allies
					{
						if (actor.ValidTarget) //we don't want an invalid target
						{
							//pick the closest enemy
							float dist = Vector3.Distance(col.transform.position, myTransform.position);	//save us the trouble of doing this twice
							// With <=, a later candidate at an equal distance replaces an earlier
							// one.
							if (dist <= smallestDist)
							{
								newEnemy = actor;
								smallestDist = dist;
							}
						}
					}
				}
			}
		}

		if (newEnemy != null)
		{
			SetTarget(newEnemy);
		}
	}

	protected virtual void AttackTarget()
	{
        // Combat regen applies only while a target is held; idle regen applies otherwise.
        Health = Mathf.Min(Health + Time.deltaTime * CombatRegen, MaxHealth);

		//lookat
		myTransform.LookAt(target);

		//move if not in range!
		float dist = Vector3.Distance(myTransform.position, target.position);
		// ValidTarget is checked only while out of range; an invalid target inside AttackRange
		// keeps being attacked.
		if (dist >= AttackRange)
		{
			//Break off attack if the target is too far away
			if (dist > Stats.DetectRange*2 || !targetActor.ValidTarget)	//Lose aggro at 2x range
			{
				SetTarget(null);
			}
			else //we are in aggro range, continue to move into attack range
			{
				MoveTo(target.position);
			}
		}
		else
		{
			//attack
			AttackEnemy();
		}
	}

	protected virtual void MoveTo(Vector3 moveTarget)
	{
        if (mRunAnim != null) myAnim.CrossFade(mRunAnim.name);	//Play run animation while moving

		myTransform.LookAt(moveTarget);
		Vector3 dir = (moveTarget - myTransform.position).normalized;
		myTransform.position += dir * Time.deltaTime * MoveSpeed;
		// Keeps the actor on its fixed height after LookAt and the move tilt it toward a target at
		// another y.
		myTransform.position = new Vector3(myTransform.position.x, Stats.Height, myTransform.position.z);
	}

	public virtual float TakeDamage(BaseActor attacker, float damage)
	{
		// A second hit in the same frame is reported but not applied, so Die runs once.
		if(Health <= 0)		//Died already this frame; Destroy takes effect at its end
			return damage;

		//apply damage
		Health -= damage;
		// Negative damage heals, but never above MaxHealth.
		Health = Mathf.Min(Health, MaxHealth);
		if(Health <= 0)
			Die();
		else
		{
			// Retaliates only when idle; an existing target is kept.
			if(target == null)
				SetTarget(attacker);
		}
		return damage;
	}

	protected virtual void Die()
	{
		Destroy(gameObject);
	}

	protected virtual void AttackEnemy()
	{
        // Stand idle between attacks
        if (mIdleAnim != null) myAnim.CrossFade(mIdleAnim.name);

		//update timer
		attackTimer -= Time.deltaTime;
		if(attackTimer <= 0)
		{
			// The first attack is immediate because attackTimer starts at zero. Overlapping
			// DoAttack coroutines run if AttackDamageDelay exceeds AttackSpeed.
			attackTimer = AttackSpeed;

			StartCoroutine(DoAttack());
		}
	}

	//might be overridden, to do custom functions in inherited scripts, such as animation timed attack or effects
	public virtual IEnumerator DoAttack()
	{
		//attack anim
		if(myAnim != null)
		{
			if(mAttackAnim != null)
				myAnim.CrossFade(mAttackAnim.name);
		}

		//wait for anim
        yield return new WaitForSeconds(AttackDamageDelay); //Sync with animation; this emulates the dealing of damage at the yield time.


		//deal damage, handle projectiles
        if (ProjectileType)			//The actor deals damage with a projectile, it collides and deals at a later delay
            StartCoroutine(DoProjectileAttack());
		else if (targetActor != null)		//Otherwise, the actor deals damage directly
		{
			float newDamage = Damage;
			// Random.value lies in [0, 1], so CritChance of 1 or more always crits.
			// CritBonusDamage 0.25 turns 10 damage into 12.5.
			if (Random.value < CritChance)	//Roll for a  critical hit
			{
				newDamage += newDamage * CritBonusDamage;
				Debug.Log("EPIC CRIT!");
			}
			targetActor.TakeDamage(this, newDamage);
			// Health is read after the hit, so the target is dropped on the same frame it dies.
			if(targetActor.Health <= 0)		//Did the attack kill its target?  Clear the reference to it now
				SetTarget(null);
		}
	
		//done
	}

    public virtual IEnumerator DoProjectileAttack()
    {
		float waitTime = 0;
        //fire projectile
        if (target != null)
        {
            // FireBone must be assigned whenever ProjectileType is set.
            BaseProjectile proj = (BaseProjectile)Instantiate(ProjectileType, FireBone.transform.position, Quaternion.identity);
            proj.homeingTarget = target;
			// Uses the distance at firing time: 10 units at moveSpeed 5 waits 2 s, whether or not
			// the target moves.
			waitTime = Vector3.Distance(FireBone.transform.position, target.transform.position) / ProjectileType.moveSpeed;
        }

        //wait for projectile to arrive	
		yield return new WaitForSeconds(waitTime);

        // targetActor is read after the wait, so the damage goes to whatever target is current
        // then.
        if (targetActor != null)
        {
            float newDamage = Damage;
            if (Random.value < CritChance)		//Roll for crit bonus
            {
                newDamage += newDamage * CritBonusDamage;
                Debug.Log("EPIC CRIT!");
            }
            targetActor.TakeDamage(this, newDamage);
            //Clear the reference from actors killed by projectiles
            if (targetActor.Health <= 0)		//Did the projectile arrive and kill its target?
                SetTarget(null);
        }

    }
	
	protected void SetTarget(BaseActor newEnemy)
	{
		if(newEnemy == null)
		{
			target = null;
			targetActor = null;
			// Zero forces a scan on the next idle frame.
			detectTimer = 0; //immediately search for a new target.
		}
		else
		{
			targetActor = newEnemy;
			target = newEnemy.transform;
		}
	}

	//Debug
	public void OnDrawGizmosSelected()
	{
		if (Stats == null) return;
		//search
		Gizmos.color = Color.white;
		Gizmos.DrawWireSphere(transform.position, Stats.DetectRange);
		//attack
		Gizmos.color = Color.red;
		// Draws the base range, not the bonus-adjusted AttackRange.
		Gizmos.DrawWireSphere(transform.position, Stats.BaseAttackRange);
	}

	protected virtual void DoIdle()
	{
		//update regen
        Health = Mathf.Min(Health + (Time.deltaTime * IdleRegen),  MaxHealth);

		// The actor stays idle until idleTimer drops below zero, then walks to an idle target.
		if (idleTimer >= 0f)
		{
			idleTimer -= Time.deltaTime;
			if (mIdleAnim != null) myAnim.CrossFade(mIdleAnim.name);
		}
		else
		{
			if (!bIdleMove)						//Pick a new idlemove location
				PickIdleTarget();
			MoveTo(IdleTarget);

			float dist = Vector3.Distance(myTransform.position, IdleTarget);
			// Arrival uses a 0.25 window, because a frame step rarely lands exactly on the point.
			if (dist <= 0.25f)					//Arrived at idlemove target, choose a random time before moving on
			{
				idleTimer = Random.Range(MinIdle, MaxIdle);
				bIdleMove = false;
			}
		}
	}

	protected virtual void PickIdleTarget()
	{
		//Simple idle movement pattern; each creature picks a random destination within range of its anchor, with no path
		float delta = Random.Range(0f, idleRange);
		// The integer overload returns whole degrees from 0 to 359.
		float rotate = Random.Range(0, 360);
		if (Anchor == null)					//Without an anchor, wander around the current position
			IdleTarget = transform.position;	
		else
			IdleTarget = Anchor.position;
		IdleTarget.x += (delta * Mathf.Cos(rotate * Mathf.Deg2Rad));
		IdleTarget.z += (delta * Mathf.Sin(rotate * Mathf.Deg2Rad));
		// Keeps the current height so the later LookAt stays level.
		IdleTarget.y = myTransform.position.y;
		myTransform.LookAt(IdleTarget);
		bIdleMove = true;
	}
}
