/*
 * Player hero actor with XP and levels, stat points spent on Strength, Stamina and Agility, and a
 * Idle/Transition/Combat state machine that moves it between the base and the farm area. At Start
 * it merges the stat bonuses from HeroManager and the mana shards, then spawns its ability
 * instances under its own transform. After every stat change the abilities are told to recompute.
 * Death is handed to HeroManager, and Save/Load keep level, XP and point allocation under
 * per-index PlayerPrefs keys.
 */
using UnityEngine;

public class Hero : BaseActor
{
    public int XP;
    public int AvailablePoints;
    public int Level = 1;

    public ActorBonusStats LevelUpStats = new ActorBonusStats();
    public HeroType HeroType;
    public Level mylevel;

    public HeroGoal State;
    

    /// <summary>
    /// The XP needed to leave a level is the level squared; for example, level 3 needs 9 XP.
    /// </summary>
    public int XPNextLevel { get { return (int)(Mathf.Pow(Level, 2)); } }
    public bool CanUpgrade { get { return AvailablePoints > 0; } }
    /// <summary>
    /// Enemies can only target a hero while it is in Combat.
    /// </summary>
    public override bool ValidTarget { get { return State == HeroGoal.Combat; } }

    /// <summary>
    /// AbilityTypes are prefabs; Abilities holds the instances spawned from them at Start, which
    /// are the ones updated each frame.
    /// </summary>
    public System.Collections.Generic.List<BaseAbility> AbilityTypes = new System.Collections.Generic.List<BaseAbility>();
    public System.Collections.Generic.List<BaseAbility> Abilities = new System.Collections.Generic.List<BaseAbility>();
    /// <summary>
    /// For example, 500 mana shards add 0.5 to BonusDamagePer.
    /// </summary>
    static float DamageBonusPerManaShard = 0.001f;

    public string[] StatNames = new string[3];
    public string[] StatDesc = new string[3];


    protected override void Start()
    {
        if (BonusStats == null)
        {
            BonusStats = HeroManager.Instance.GetBonusStats(this);
        }
        else
        {
            BonusStats += HeroManager.Instance.GetBonusStats(this);
        }
        // The shard bonus is added after the HeroManager bonus, so it is applied on top of
        // whichever BonusStats object results.
        BonusStats.BonusDamagePer += DamageBonusPerManaShard * Game.Instance.Stats.ManaShards;

        base.Start();
        foreach (var a in AbilityTypes)
        {
            // Each ability is parented to the hero, and BaseAbility.Start looks for the Hero
            // component on its transform root.
            var ab = (BaseAbility)Instantiate(a, myTransform.position,myTransform.rotation);
            ab.transform.SetParent(myTransform);
            Abilities.Add(ab);   
        }
    }

    public void MagicLevelup(int level, int amount)
    {
        Level = level;
        XP = amount;
        // Points are set to the level itself, not added to the current count, and Health is
        // refilled after the stats are recomputed.
        AvailablePoints = level;
        UpdateStats();
        Health = MaxHealth;
    }

    public void EarnXP(int amount)
    {
        XP += amount;
        // The loop allows several level-ups from one award. For example, at level 1 with 0 XP,
        // earning 6 goes to level 2 with 5 XP, then to level 3 with 1 XP, and stops because level
        // 3 needs 9.
        while(XP >= XPNextLevel) 
        {
            LevelUp();
        }
    }

    protected void LevelUp()
    {
        // The requirement of the current level is subtracted before Level increases.
        XP -= XPNextLevel;
        Level++;
        AvailablePoints++;
        UpdateStats();
        Health = MaxHealth;
        AchievementManager.Instance.HeroLevelled(Level);
    }

    public void UpgradeStr()
    {
        if (AvailablePoints <= 0)
        {
            return;
        }
        // Removing LevelUpStats before changing it and adding it back afterwards keeps exactly one
        // copy of it inside the combined bonus.
        RemoveBonusStats(LevelUpStats);
        LevelUpStats.BonusStrength++;
        AvailablePoints--;
        AddBonusStats(LevelUpStats);
    }

    public void UpgradeStam()
    {
        if (AvailablePoints <= 0)
        {
            return;
        }
        RemoveBonusStats(LevelUpStats);
        LevelUpStats.BonusStamina++;
        AvailablePoints--;
        AddBonusStats(LevelUpStats);
    }

    public void UpgradeAgi()
    {
        if (AvailablePoints <= 0)
        {
            return;
        }
        RemoveBonusStats(LevelUpStats);
        LevelUpStats.BonusAgility++;
        AvailablePoints--;
        AddBonusStats(LevelUpStats);
    }

    protected override void Update()
    {
        switch (State)
        {
            case HeroGoal.Idle:
            DoIdle();
            break;
            case HeroGoal.Combat:
            base.Update();
            break;
            case HeroGoal.Transition:
            DoTransition();
            break;
        }

        // Abilities are updated in every state; each ability's own checks decide whether it acts.
        foreach (var ability in Abilities)
        {
            ability.UpdateAbility();
        }
    }

    protected void DoTransition()
    {
        // Which entrance the hero heads for follows LevelManager.Farming, and arriving within 1
        // unit of it ends the transition in Combat or Idle.
        if (LevelManager.Instance.Farming)
        {
            MoveTo(LevelManager.Instance.FarmArea.Entrance.position);
            if (Vector3.Distance(LevelManager.Instance.FarmArea.Entrance.position, myTransform.position) < 1f)
            {
                State = HeroGoal.Combat;
            }
        }
        else
        {
            MoveTo(LevelManager.Instance.BaseEntrance.position);
            if (Vector3.Distance(LevelManager.Instance.BaseEntrance.position, myTransform.position) < 1f)
            {
                State = HeroGoal.Idle;
            }            
        }
    }

    public void ToggleFarm()
    {
        State = HeroGoal.Transition;
        if (LevelManager.Instance.Farming)
        {
            // Anchor uses BaseArea.Entrance, while DoTransition walks to
            // LevelManager.BaseEntrance.
            Anchor = LevelManager.Instance.FarmArea.Entrance;
        }
        else
        {
            Anchor = LevelManager.Instance.BaseArea.Entrance;
        }
    }

    protected override void UpdateStats()
    {
        base.UpdateStats();
        foreach(var ability in Abilities)
        {
            // Abilities such as SingleTargetHeal recompute their amounts from the new stats here.
            ability.HeroUpdated();
        }
    }

    public override float TakeDamage(BaseActor attacker, float damage)
    {
        // Negative damage heals; the Min call stops a heal from going past MaxHealth.
        Health -= damage;
        Health = Mathf.Min(Health, MaxHealth);
        if (Health <= 0)
        {
            Die();
        }
        else if (damage > 0 && target == null)
        {
            SetTarget(attacker);
        }
        if (damage < 0)
        {
            Utils.SpawnFloatie(myTransform.position, Globals.Instance.DamageFloatie, "+"+Mathf.Abs(damage), Globals.Instance.HealColor);
        }
        // The requested damage is returned, not the amount actually applied after clamping.
        return damage;
    }

    protected override void Die()
    {
        // Heroes are not destroyed on death; HeroManager handles resurrection.
        HeroManager.Instance.ResurrectHero(this);
    }

    public void Save(int heroIdx)
    {
        PlayerPrefs.SetString("Hero" + heroIdx + "_type", HeroType.ToString());
        PlayerPrefs.SetInt("Hero" + heroIdx + "_Level", Level);
        PlayerPrefs.SetInt("Hero" + heroIdx + "_XP", XP);
        PlayerPrefs.SetInt("Hero" + heroIdx + "_AvailablePoints", AvailablePoints);
        // Only points spent on level-ups are stored; other bonuses are re-derived at Start.
        PlayerPrefs.SetInt("Hero" + heroIdx + "_Strength", LevelUpStats.BonusStrength);
        PlayerPrefs.SetInt("Hero" + heroIdx + "_Stamina", LevelUpStats.BonusStamina);
        PlayerPrefs.SetInt("Hero" + heroIdx + "_Agility", LevelUpStats.BonusAgility);
    }

    public void Load(int heroIdx)
    {
        // GetInt returns 0 for a missing key, so an unknown index loads as level 0 with no points.
        Level = PlayerPrefs.GetInt("Hero" + heroIdx + "_Level");
        XP = PlayerPrefs.GetInt("Hero" + heroIdx + "_XP");
        AvailablePoints = PlayerPrefs.GetInt("Hero" + heroIdx + "_AvailablePoints");
        LevelUpStats = new ActorBonusStats();
        LevelUpStats.BonusStrength = PlayerPrefs.GetInt("Hero" + heroIdx + "_Strength");
        LevelUpStats.BonusStamina = PlayerPrefs.GetInt("Hero" + heroIdx + "_Stamina");
        LevelUpStats.BonusAgility = PlayerPrefs.GetInt("Hero" + heroIdx + "_Agility");
        // The loaded allocation is added on top of whatever BonusStats already holds.
        AddBonusStats(LevelUpStats);
    }
}
