/*
 * Tracks achievement definitions and their earned flags. Game, Hero and BuildingManager report
 * running totals through the named entry points, which all funnel into CheckAchievements. Newly
 * met thresholds trigger a HUD popup, the achievement event and a building stats refresh. Flags
 * are saved per AchievementType key and only loaded when a save exists.
 */
using UnityEngine;

[System.Serializable]
public class Achievement
{
    public AchievementType Type;
    /// <summary>
    /// Matched against the type argument of hero-hire and building-purchase checks; ignored when no
    /// type is passed.
    /// </summary>
    public int TargetType;
    public Texture2D Icon;
    public string Description;

    /// <summary>
    /// Threshold the reported total must reach.
    /// </summary>
    public int Count;
    /// <summary>
    /// Integer key under which the earned flag is saved; entries sharing a value share one key.
    /// </summary>
    public int AchievementType;
    public bool Earned;
}

public class AchievementManager : MonoBehaviour
{
    protected static AchievementManager _instance;
    public static AchievementManager Instance { get { return _instance; } }

    public System.Collections.Generic.List<Achievement> Achievements;
    public AchievementHUD Hud;

    public void Awake()
    {
        _instance = this;
    }

    public void Start()
    {
        Load();
    }

    public int AchievementCount()
    {
        int count = 0;
        foreach(var a in Achievements)
        {
            if (a.Earned)
            {
                count++;
            }
        }
        return count;
    }

    public void EnemyKilled(long totalKills)
    {
        CheckAchievements(AchievementType.KillCount, totalKills);
    }

    public void GoldEarned(long totalMoney)
    {
        CheckAchievements(AchievementType.TotalMoney, totalMoney);
    }

    public void HeroLevelled(long heroLevel)
    {
        CheckAchievements(AchievementType.HeroLevel, heroLevel);
    }

    public void HeroHired(long numHeroes, int heroType)
    {
        CheckAchievements(AchievementType.HeroCount, numHeroes, heroType);
    }

    public void BoughtBuilding(long buildingCount, int buildingType)
    {
        CheckAchievements(AchievementType.BuildingCount, buildingCount, buildingType);
    }

    public void CheckAchievements(AchievementType type, long compValue, int compType = -1)
    {
        foreach (var a in Achievements)
        {
            if (a.Type != type || a.Earned)
            {
                continue;
            }
            // A compType of -1 means no type filter.
            if(compType != -1 && a.TargetType !=  compType)
            {
                continue;
            }
            // Reaching the threshold exactly counts; for example, Count 100 is earned when the
            // reported total is 100. Already earned entries are skipped above, so each popup shows
            // once.
            if (a.Count <= compValue)
            {
                EarnAchievement(a);
            }
        }
    }

    public void Save()
    {
        foreach(var a in Achievements)
        {
            PlayerPrefs.SetInt("Achievements_" + a.AchievementType, a.Earned ? 1 : 0);
        }
    }

    public void Load()
    {
        if (!PlayerPrefs.HasKey("LastSave"))
        {
            return;
        }
        foreach (var a in Achievements)
        {
            // A missing key reads as 0, so the flag is false.
            a.Earned = PlayerPrefs.GetInt("Achievements_" + a.AchievementType, 0) > 0;
        }
        // Game.Awake registers a handler, so this invocation has a subscriber.
        Game.OnAchievementUpdate();
    }

    public void EarnAchievement(Achievement a)
    {
        a.Earned = true;
        Hud.DoAchievementPopup(a);
        Game.OnAchievementUpdate();
        // Every building recomputes its stats after an achievement is earned.
        BuildingManager.Instance.UpdateBuildings();
    }
}
