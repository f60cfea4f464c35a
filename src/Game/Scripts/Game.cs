/*
 * Central game controller, reached through the static Instance. It holds the persistent money,
 * kill and mana-shard totals, routes mouse clicks and hovers first to the HUD and then to world
 * objects under the cursor, and autosaves on a timer. Save writes its own totals to PlayerPrefs,
 * then asks the building, hero, achievement and monster managers to save. ResetGame wipes prefs,
 * banks pending shards and rebuilds the managers.
 */
using UnityEngine;

/// <summary>
/// Serializable so the totals can be set in the Inspector; Game.Awake creates a fresh instance if
/// none is assigned.
/// </summary>
[System.Serializable]
public class GameStats
{
    public long TotalMoneyEarned;
    public long TotalMobsKilled;
    public long ManaShards;
    public long PendingManaShards;
    public long AvailableMoney = 100000;
}

public class Game : MonoBehaviour
{
    public delegate void HeroUpdate();
    public delegate void BuildingUpdate();
    public delegate void MobUpdate();
    public delegate void AchievementUpdate();

    public Level CurrentLevel;
    public GameStats Stats;

    protected static Game _instance;
    public static Game Instance { get { return _instance; } }

    public HUD Hud;
    public HeroManager HeroManager;
    public BuildingManager BuildingManager;
    public AchievementManager Achievements;
    public MonsterManager MobManager;

    protected Camera _camera;
    public LayerMask InteractMask;

    public static float SaveTimer = 30f;
    private float saveTimer;

    /// <summary>
    /// Static multicast events; Awake adds an empty handler to each, so invoking one directly does
    /// not throw for lack of subscribers.
    /// </summary>
    public static HeroUpdate OnHeroUpdate;
    public static BuildingUpdate OnBuildingUpdate;
    public static MobUpdate OnMobUpdate;
    public static AchievementUpdate OnAchievementUpdate;

    public void Awake()
    {
        // Instance is set before Load so other components can reach it from their own Start.
        _instance = this;
        Application.runInBackground = true;
        OnBuildingUpdate += BaseOnBuildingUpdate;
        OnHeroUpdate += BaseOnHeroUpdate;
        OnMobUpdate += BaseOnMobUpdate;
        OnAchievementUpdate += BaseOnAchievementUpdate;
        saveTimer = SaveTimer;
        if (Stats == null)
        {
            Stats = new GameStats();
        }
        Load();
    }

    // Use this for initialization
    public void Start()
    {
        _camera = Camera.main;
        Achievements = AchievementManager.Instance;
    }

   /// <summary>
   /// TotalMoneyEarned only grows, which is the figure gold achievements compare against.
   /// </summary>
   public void EarnMoney(int amount)
    {
        Stats.AvailableMoney += amount;
        Stats.TotalMoneyEarned += amount;
        Achievements.GoldEarned(Stats.TotalMoneyEarned);
    }

    /// <summary>
    /// There is no funds check here; BuyMaxBuilding asks the building's CanAfford before each
    /// purchase.
    /// </summary>
    public void SpendMoney(int amount)
    {
        Stats.AvailableMoney -= amount;
    }

    public void OnGUI()
    {
        Hud.DrawGui();
        Vector2 mousePos = Input.mousePosition;
        // Input.mousePosition has its origin at the bottom left, while GUI coordinates start at
        // the top left, so y is flipped.
        mousePos.y = Screen.height - mousePos.y;
        // The HUD gets first claim on hover, and world tooltips appear only when no HUD element is
        // under the cursor.
        if (Hud.CheckForHover(mousePos))
        {
            return;
        }
        CheckWorldForHover();
    }

    public bool CheckWorldForHover()
    {
        RaycastHit hit;
        var ray = _camera.ScreenPointToRay(Input.mousePosition);
        // Only colliders on InteractMask layers are hit, and the first one hit decides the result
        // even if it has no IHoverable.
        if (Physics.Raycast(ray, out hit, Mathf.Infinity, InteractMask))
        {
            var hoverable = hit.transform.GetComponent<IHoverable>();
            if (hoverable != null)
            {
                Vector2 mousePos = Input.mousePosition;
                mousePos.y = Screen.height - mousePos.y;
                Utils.CalcToolTip(mousePos, hoverable);
                return true;
            }
        }
        return false;
    }

    public bool CheckWorldForClick()
    {
        RaycastHit hit;
        var ray = _camera.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(ray, out hit, Mathf.Infinity, InteractMask))
        {
            var clickable = hit.transform.GetComponent<IClickable>();
            if (clickable != null)
            {
                Vector2 mousePos = Input.mousePosition;
                mousePos.y = Screen.height - mousePos.y;
                if (clickable.OnClick(mousePos))
                {
                    return true;
                }
            }
        }
        return false;
    }

    // Update is called once per frame
    public void Update()
    {
        // A click is offered to the HUD first and then to the world; a handled click returns
        // early, which skips the autosave countdown for that frame.
        if (Input.GetMouseButtonUp(0))
        {
            Vector2 mousePos = Input.mousePosition;
            mousePos.y = Screen.height - mousePos.y;
            if (Hud.CheckClick(mousePos))
            {
                return;
            }
            if (CheckWorldForClick())
            {
                return;
            }
        }
        // Autosave fires once saveTimer drops to zero or below, every SaveTimer seconds (30 by
        // default).
        saveTimer -= Time.deltaTime;
        if (saveTimer <= 0)
        {
            Save();
            saveTimer = SaveTimer;
        }
    }

    public void BaseOnBuildingUpdate()
    {

    }

    public void BaseOnHeroUpdate()
    {

    }

    public void BaseOnMobUpdate()
    {

    }

    public void BaseOnAchievementUpdate()
    {

    }

    public void Save()
    {
        // LastSave is the marker that a save exists; the Load methods of this class,
        // AchievementManager and BuildingManager all return early without it.
        PlayerPrefs.SetString("LastSave", System.DateTime.UtcNow.ToString());
        PlayerPrefs.SetString("AvailableMoney", Stats.AvailableMoney.ToString());
        PlayerPrefs.SetString("TotalMoney", Stats.TotalMoneyEarned.ToString());
        PlayerPrefs.SetString("TotalKills", Stats.TotalMobsKilled.ToString());
        PlayerPrefs.SetString("ManaShards", Stats.ManaShards.ToString());
        PlayerPrefs.SetString("PendingShards", Stats.PendingManaShards.ToString());

        BuildingManager.Save();
        HeroManager.Save();
        Achievements.Save();
        MobManager.Save();

        Debug.Log("Game Saved");
    }

    public void Load()
    {
        // Once LastSave exists, every key below is expected to be present, because Save writes
        // them all together with it.
        if (!PlayerPrefs.HasKey("LastSave"))
        {
            return;
        }
        Stats.AvailableMoney = long.Parse(PlayerPrefs.GetString("AvailableMoney"));
        Stats.TotalMoneyEarned = long.Parse(PlayerPrefs.GetString("TotalMoney"));
        Stats.ManaShards = long.Parse(PlayerPrefs.GetString("ManaShards"));
        Stats.PendingManaShards = long.Parse(PlayerPrefs.GetString("PendingShards"));
        Stats.TotalMobsKilled = long.Parse(PlayerPrefs.GetString("TotalKills"));
    }

    /// <summary>
    /// Shards collected during a run stay pending and only become spendable ManaShards at
    /// ResetGame.
    /// </summary>
    public void EarnShard(int quantity)
    {
        Stats.PendingManaShards += quantity;
    }

    /// <summary>
    /// PlayerPrefs are wiped before the managers reset, and the final Save rewrites everything
    /// still in memory. TotalMoneyEarned, TotalMobsKilled and achievement flags therefore survive
    /// the reset, while money drops to 10.
    /// </summary>
    public void ResetGame()
    {
        PlayerPrefs.DeleteAll();
        Stats.ManaShards += Stats.PendingManaShards;
        Stats.PendingManaShards = 0;
        Stats.AvailableMoney = 10;
        BuildingManager.ResetGame();
        HeroManager.ResetGame();
        MobManager.ResetGame();
        Save();
    }
}
