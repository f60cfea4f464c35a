/*
 * Holds game-wide tuning constants as statics, plus scene-assigned visual assets (floatie prefabs,
 * colours, bar and icon-border textures, and the mana-shard prefab) reached through the static
 * Instance.
 */
using UnityEngine;

public class Globals : MonoBehaviour
{
    public static float AchievementBonus = 0.01f;
    public static float MobHealthPerLevel = 0.15f;
    public static float MobDamagePerLevel = 0.15f;
    public static float MobXPPerLevel = 0.1f;
    public static float MobGoldPerLevel = 0.1f;

    private static Globals mInstance;
    public static Globals Instance { get { return mInstance; } }

    public GameObject DamageFloatie;
    public Color DamageColor;
    public Color HealColor;
    public Texture2D RedBar;

    public GameObject CashFloatie;
    public Color CashColor;

    public Color TranslucentColor;
    public Color DisabledColor;

    public Texture2D NormalIconBorder;
    public Texture2D ActiveIconBorder;
    public Texture2D HoverIconBorder;
    public Texture2D LockedIconBorder;
    public Texture2D UpgradeAvailableBorder;

    public Color BuildingCountTextColor;

    public ManaShard ManaShardType;

    // Use this for initialization
    void Awake()
    {
        // FindObjectsOfType counts this object too, so a count above one means an earlier Globals
        // already exists and this copy removes itself.
        if (FindObjectsOfType(GetType()).Length > 1)
        {
            Destroy(gameObject);
        }
        else
        {
            mInstance = this;        
            // The surviving instance is kept across scene loads.
            DontDestroyOnLoad(gameObject);
        }
    }

    /// <summary>
    /// Reset is the editor callback when the component is added or reset, so Instance is also set
    /// in edit mode.
    /// </summary>
    void Reset()
    {
       mInstance = this;
    }
}
