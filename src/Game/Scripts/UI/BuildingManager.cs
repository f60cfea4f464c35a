/*
 * Spawns one building per configured InitialBuilding and keeps the live instances. It handles
 * purchases, keeps the combined production rate (CPS) up to date on the building event, and
 * forwards save, load, reset and stat refreshes to each building.
 */
using UnityEngine;

[System.Serializable]
public class InitialBuilding
{
    public BaseBuilding BuildingType;
    public Transform SpawnPosition;
}

public class BuildingManager : MonoBehaviour
{

    private static BuildingManager _instance;
    public static BuildingManager Instance { get { return _instance; } }

    public System.Collections.Generic.List<InitialBuilding> BuildingTypes;
    public System.Collections.Generic.List<BaseBuilding> Buildings;

    public BuildingHUD Hud;

    public float CPS;

    public void Awake()
    {
        _instance = this;
        if (!Hud)
        {
            Hud = gameObject.GetComponent<BuildingHUD>();
        }
        InitBuildings();
        // Subscribes to the static building event so CPS is recalculated whenever it fires.
        Game.OnBuildingUpdate += OnBuildingUpdate;
    }

    public void Start()
    {

        Load();
    }

    public void OnBuildingUpdate()
    {
        // CPS is rebuilt from zero as the sum of every building's ProductionRate.
        CPS = 0;
        foreach (var b in Buildings)
        {
            CPS += b.ProductionRate;
        }
    }

    protected void InitBuildings()
    {
        foreach (var b in BuildingTypes)
        {
            var building = (BaseBuilding)Instantiate(b.BuildingType, b.SpawnPosition.position, b.SpawnPosition.rotation);
            // Only successfully spawned instances are added, so Buildings can hold fewer entries
            // than BuildingTypes.
            if(building != null)
            {
                Buildings.Add(building);
            }
        }
    }

    public void BuyBuilding(BaseBuilding b)
    {
        // The price is charged before Buy, so it is the cost in effect before the purchase.
        Game.Instance.SpendMoney(b.CurrentCost);
        b.Buy(1);
        AchievementManager.Instance.BoughtBuilding(b.Count, b.BuildingType);
    }

    public void BuyMaxBuilding(BaseBuilding b)
    {
        // Buys one at a time, rechecking CanAfford each time, so it stops at the first
        // unaffordable price.
        while(b.CanAfford)
        {
            BuyBuilding(b);
        }
    }

    public void Save()
    {
        foreach (var b in Buildings)
        {
            b.Save();
        }
    }

    public void Load()
    {
        if (!PlayerPrefs.HasKey("LastSave"))
        {
            return;
        }
        foreach (var b in Buildings)
        {
            b.Load();
        }
    }

    public void ResetGame()
    {
        foreach(var b in Buildings)
        {
            Destroy(b.gameObject);
        }
        // A new list replaces the old one so the destroyed instances are dropped before
        // respawning.
        Buildings = new System.Collections.Generic.List<BaseBuilding>();
        InitBuildings();
    }

    public void UpdateBuildings()
    {
        foreach(var b in Buildings)
        {
            b.UpdateStats();
        }
    }
}
