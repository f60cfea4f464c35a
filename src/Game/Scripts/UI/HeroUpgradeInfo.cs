/*
 * Serializable configuration records: for each base hero type, a list of upgrade options with
 * required level, cost and a locked flag, plus a record pairing a hero type with its bonus stats.
 */
using UnityEngine;

[System.Serializable]
public class HeroUpgradeEntry
{
    public Hero UpgradeType;
    public int RequiredLevel;
    public int UpgradeCost;
    public bool Locked = true;
}
[System.Serializable]
public class HeroUpgradeInfo
{
    public Hero BaseHeroType;
    public System.Collections.Generic.List<HeroUpgradeEntry> Upgrades;
}

[System.Serializable]
public class HeroBonusTracker
{
    public HeroType HeroType;
    public ActorBonusStats BonusStats;
}
