/*
 * Wilds panel that shows one monster type at a time from MonsterManager.MobTypes, indexed by
 * curMob, with its computed stats, an upgrade button and a spawn button. Start selects index 0, so
 * MobTypes must hold an entry by then. Prev and Next move the index within bounds and reselect.
 * Drawing, clicks and hovers do nothing while the city view is active, and a mob update event
 * recomputes the info text.
 */
using UnityEngine;

public class MonsterHUD : InterfaceScreen {
		
	public MonsterManager Manager;
	
	public Button Background;
	
	public Button MobIcon;
	public Button MobName;
	public Button MobInfo;
	
	public Button LevelUpbutton;
	public Button SpawnButton;
	public Button NextButton;
	public Button PrevButton;
	
	protected int curMob = 0;
	
	public MonsterSpawnInfo SelectedMob;
	
	// Use this for initialization
	public void Start () {
		Manager = MonsterManager.Instance;
		SelectMob();
		Game.OnMobUpdate += OnUpdateMob;
	}
	
	public override void DrawGui()
	{
		if (LevelManager.Instance.ViewingBase)
			return;
		
		Utils.DrawButton(Background);
		Utils.DrawButton(MobIcon);
		
		Utils.DrawLabel(MobName);
		Utils.DrawLabel(MobInfo);
		
		if (SelectedMob.bUnlocked)
		{
			// The button is greyed at maximum level or when the cost exceeds available money.
			LevelUpbutton.Unavailable = ((SelectedMob.CurrentLevel >= SelectedMob.MaxLevel) || (SelectedMob.Cost > Game.Instance.Stats.AvailableMoney));
			Utils.DrawButton(LevelUpbutton);
			Utils.DrawButton(SpawnButton);
		}
		
		if (curMob > 0)
			Utils.DrawButton(PrevButton);
		
		if (curMob < Manager.MobTypes.Count - 1)
			Utils.DrawButton(NextButton);
	}
	
	public override bool CheckClick(Vector2 clickPos)
	{
		if (LevelManager.Instance.ViewingBase)
			return false;
		
		// Upgrading refreshes the info text at once, so the new level shows in the stats and the
		// button label.
		if (SelectedMob.bUnlocked && (SelectedMob.CurrentLevel < SelectedMob.MaxLevel) && Utils.CheckForButtonClick(clickPos, LevelUpbutton))
		{
			Manager.UpgradeMonsterType(SelectedMob);
			UpdateMobInfo();
			return true;
		}
		if (SelectedMob.bUnlocked && Utils.CheckForButtonClick(clickPos, SpawnButton))
		{
			Manager.SetMobSpawn(SelectedMob);
			return true;
		}
		
		if ((curMob > 0) && Utils.CheckForButtonClick(clickPos, PrevButton))
		{
			curMob--;
			SelectMob();
			return true;
		}
		if ((curMob < (Manager.MobTypes.Count-1)) && Utils.CheckForButtonClick(clickPos, NextButton))
		{
			curMob++;
			SelectMob();
			return true;
		}
		if (Utils.CheckForButtonClick(clickPos, Background))
			return true;
		
		return false;
	}
	
	public override bool CheckForHover(Vector2 hoverPos)
	{
		if (LevelManager.Instance.ViewingBase)
			return false;
		
		if ((curMob < (Manager.MobTypes.Count-1)) && Utils.CheckForHover(hoverPos, NextButton))
			return true;
		if ((curMob > 0) && Utils.CheckForHover(hoverPos, PrevButton))
			return true;
		
		if (Utils.CheckForHover(hoverPos, LevelUpbutton))
			return true;
		if (Utils.CheckForHover(hoverPos, SpawnButton))
			return true;
		if (Utils.CheckForHover(hoverPos, Background))
			return true;
		return false;
	}
	
	protected void UpdateMobInfo()
	{
		if (SelectedMob == null)
			return;
		
		MobIcon.Texture = SelectedMob.MonsterType.Stats.Icon;
		MobIcon.Unavailable = !SelectedMob.bUnlocked;
	
		if (SelectedMob.bUnlocked) MobName.Text = SelectedMob.MonsterType.Stats.Name;
		else MobName.Text = "LOCKED";
	
		// The figures below combine the type's base stats with base bonuses, mob bonuses and the
		// per-level rates in Globals.
		ActorBonusStats abs = Manager.GetBaseBonusStats(SelectedMob.MonsterType);
		MonsterBonusStats ms = Manager.GetMobBonusStats(SelectedMob.MonsterType);
	
		BaseStats stats = SelectedMob.MonsterType.Stats;
		// Health = ((BaseStamina + BonusStamina) * (1 + BonusStamPer + rate * CurrentLevel)) *
		// HealthPerStam + BaseHealth, truncated to a whole number. For example, stamina 10, no
		// bonuses, a rate of 0.1, level 2, HealthPerStam 10 and BaseHealth 50 give 10 * 1.2 * 10 +
		// 50 = 170.
		float Health = stats.BaseStamina + abs.BonusStamina;
		Health += Health * (abs.BonusStamPer + Globals.MobHealthPerLevel * SelectedMob.CurrentLevel);
		Health *= stats.HealthPerStam;
		Health += stats.BaseHealth;
		Health = (int)Health;
		
		float Str = stats.BaseStrength + abs.BonusStrength;
		Str += Str * (abs.BonusStrPer);
		float Agl =stats.BaseAgility + abs.BonusAgility;
		Agl += Agl * (abs.BonusAgiPer);
		
		// Damage is not truncated, so it can show decimals.
		float Damage = stats.BaseDamage + abs.BonusDamage + (Str*stats.DamagePerStr) + (Agl * stats.DamagePerAgi);
		Damage += Damage * (abs.BonusDamagePer + Globals.MobDamagePerLevel * SelectedMob.CurrentLevel);
		
		// XP and gold are each scaled by 1 plus their bonus and level rates, then truncated to
		// whole numbers.
		int XP = (int)(SelectedMob.MonsterType.MobStats.XPWorth * (1 + (ms.BonuxXPPer + Globals.MobXPPerLevel * SelectedMob.CurrentLevel)));
		int Gold = (int)(SelectedMob.MonsterType.MobStats.GoldWorth * (1 + (ms.BonusGoldPer + Globals.MobGoldPerLevel * SelectedMob.CurrentLevel)));
		float Chance = SelectedMob.MonsterType.MobStats.ShardDropChance + ms.BonusBaseShardChance;
		Chance += Chance * ms.BonusShardChance;
		MobInfo.Text = "Health: " + Health + "\n"
			+ "Damage: " + Damage + "\n"
			+ "XP Drop: " + XP + "\n"
			+ "Gold Drop: " + Gold + "\n"
			+ "Shard drop %" + string.Format("{0:0.00}", (Chance * 100f));
		
		LevelUpbutton.Text = "Upgrade " + SelectedMob.CurrentLevel + "/" + SelectedMob.MaxLevel;
		LevelUpbutton.ToolTip = "Increase monster xp/gold drop by 10%, but also increases health/damage by 15%." + "\nCost: " + SelectedMob.Cost;
	}
	
	public void SelectMob()
	{
		SelectedMob = Manager.MobTypes[curMob];
		UpdateMobInfo();
	}
	
	public void OnUpdateMob()
	{
		UpdateMobInfo();
	}
}
