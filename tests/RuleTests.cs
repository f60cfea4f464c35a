// The rules, branches and error paths the jobs rest on.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts a fresh scene with 10 gold and checks one rule through the same Play helpers as
/// the job tests.
/// </summary>
public class RuleTests
{
	[Fact]
	public void Clicks_the_player_cannot_afford_change_nothing()
	{
		Play.Start();
		// Index 1 is the Gold Mine's Buy. 10 gold is not enough for it, nor for a hero at 50 or a
		// goblin level at 20.
		Play.Click("Buy", 1);
		Assert.Equal(0, Play.Building("Gold Mine").Count);
		Play.Click("Add hero");
		Assert.Empty(HeroManager.Instance.Heroes);
		Play.Click("View Wilds");
		Play.Click("Upgrade 0/3");
		Assert.Equal(0, MonsterManager.Instance.MobTypes[0].CurrentLevel);
		Play.Click("View City");
		Play.Own("Keep", 3);
		Play.Click("Keep icon");
		// 21 is one gold short of the Granary's price of 22.
		Play.Money = 21;
		Play.Click("Granary icon");
		Assert.Equal(0, Play.Building("Keep").Upgrades[0].Rank);
	}

	[Fact]
	public void Building_costs_grow_by_their_factor_and_upgrades_come_back_at_their_spread()
	{
		Play.Start();
		BaseBuilding keep = Play.Building("Keep");
		int[] costs = new int[6];
		// costs[count] is read before the next buy, so it holds the price of Keep number count +
		// 1.
		for (int count = 0; count < 6; count++)
		{
			costs[count] = keep.CurrentCost;
			Play.Own("Keep", count + 1);
		}
		Assert.Equal(new[] { 10, 11, 13, 15, 17, 20 }, costs);
		BuildingUpgradeInfo granary = keep.Upgrades.First(u => u.Name == "Granary");
		BuildingUpgradeInfo barracks = keep.Upgrades.First(u => u.Name == "Barracks");
		Assert.Equal(3, granary.MinCount);
		Assert.Equal(5, barracks.MinCount);
		Play.BuyUpgrade("Keep", "Granary");
		Play.BuyUpgrade("Keep", "Barracks");
		// Buying an upgrade raises its MinCount by its first value (Granary 3 to 6, Barracks 5 to
		// 10) and the Granary's cost from 22 to 34.
		Assert.Equal(3 + 3, granary.MinCount);
		Assert.Equal(34, granary.Cost);
		Assert.Equal(5 + 5, barracks.MinCount);
		Play.Click("Keep icon");
		// With five Keeps the Granary icon is expected to show again, while Barracks, now needing
		// 10, is not.
		Assert.True(Play.Shows("Granary icon"));
		Assert.False(Play.Shows("Barracks icon"));
	}

	[Fact]
	public void Bonus_stats_added_then_removed_leave_the_stats_as_they_were()
	{
		Play.Start();
		Hero hero = Play.Hire();
		Play.Wait(0.1f);
		float damage = hero.Damage, health = hero.MaxHealth, speed = hero.AttackSpeed, crit = hero.CritChance;
		ActorBonusStats bonus = new ActorBonusStats { BonusStrength = 2, BonusStamina = 3, BonusAgility = 1, BonusDamagePer = 0.5f, BonusAttackSpeedPer = 0.2f, BonusCritChance = 0.1f };
		hero.AddBonusStats(bonus);
		// The expected damage is 2, plus strength 3 + 2, plus half of agility 2 + 1, all times 1.5
		// for BonusDamagePer 0.5. The expected max health is 20 plus 2 for each point of stamina,
		// here 5 + 3.
		Assert.Equal((2f + 5f + 1.5f) * 1.5f, hero.Damage, 4);
		Assert.Equal(20f + 8 * 2f, hero.MaxHealth);
		// Removing the same bonus must restore every stat; the float stats are compared to four
		// decimals.
		hero.RemoveBonusStats(bonus);
		Assert.Equal(damage, hero.Damage, 4);
		Assert.Equal(health, hero.MaxHealth);
		Assert.Equal(speed, hero.AttackSpeed, 4);
		Assert.Equal(crit, hero.CritChance, 4);

		BuildingBonusStats building = new BuildingBonusStats { BonusBaseMoney = 2f, BonusMoneyPer = 0.5f };
		// Adding and then subtracting the same bonus must give back the defaults: 1 for
		// BonusProductionSpeed and 0 for the others.
		BuildingBonusStats backBuilding = new BuildingBonusStats() + building - building;
		Assert.Equal(1f, backBuilding.BonusProductionSpeed);
		Assert.Equal(0f, backBuilding.BonusBaseMoney + backBuilding.BonusMoneyPer);
		MonsterBonusStats monster = new MonsterBonusStats { BonusGoldPer = 0.5f, BonuxXPPer = 0.25f, BonusShardChance = 0.1f };
		MonsterBonusStats backMonster = new MonsterBonusStats() + monster - monster;
		Assert.Equal(0f, backMonster.BonusGoldPer + backMonster.BonuxXPPer + backMonster.BonusShardChance);
	}

	[Fact]
	public void Xp_carries_over_several_levels_at_once()
	{
		Play.Start();
		Hero hero = Play.Hire();
		Play.Wait(0.1f);
		// Seven XP from level 1 spend 1 on level 2 and 4 on level 3, leaving 2, with one point for
		// each level gained.
		hero.EarnXP(1 + 4 + 2);
		Assert.Equal(3, hero.Level);
		Assert.Equal(2, hero.XP);
		Assert.Equal(2, hero.AvailablePoints);
		Assert.True(AchievementManager.Instance.Achievements.First(a => a.Type == AchievementType.HeroLevel).Earned);
	}

	[Fact]
	public void A_building_count_achievement_is_earned_by_its_target_type_only()
	{
		Play.Start();
		Achievement keeps = AchievementManager.Instance.Achievements.First(a => a.Type == AchievementType.BuildingCount);
		// Five Gold Mines and four Keeps do not earn it; the fifth Keep does.
		Play.Own("Gold Mine", 5);
		Assert.False(keeps.Earned);
		Play.Own("Keep", 4);
		Assert.False(keeps.Earned);
		Play.Own("Keep", 5);
		Assert.True(keeps.Earned);
	}

	[Fact]
	public void A_monster_level_is_not_raised_past_its_max()
	{
		Play.Start();
		Play.Click("View Wilds");
		// The Drawing is kept because its label changes after each level is bought.
		Drawing upgrade = Play.All("Upgrade 0/3")[0];
		Play.Money = 1000;
		for (int i = 0; i < 5; i++)
			Play.Click(upgrade.Rect.x + 5, upgrade.Rect.y + 5);
		Assert.Equal(3, MonsterManager.Instance.MobTypes[0].CurrentLevel);
		// The three levels cost 20, 40 and 80; the fourth and fifth clicks charge nothing.
		Assert.Equal(1000 - 20 - 40 - 80, Play.Money);
		Assert.True(Play.Shows("Upgrade 3/3"));
	}

	[Fact]
	public void No_hero_slot_past_the_available_heroes()
	{
		Play.Start();
		Play.Hire();
		Play.Hire();
		Assert.False(Play.Shows("Add hero"));
		Play.Money = 10000;
		Rect slot = Utils.ConvertToScreen(HeroManager.Instance.Hud.HeroArea);
		// HeroXSpace is multiplied by Screen.height, so it is used as a fraction of the screen
		// height; the click lands where a third slot would be.
		Play.Click(slot.x + 5, slot.y + 2 * HeroManager.Instance.Hud.HeroXSpace * Screen.height + 5);
		Assert.Equal(2, HeroManager.Instance.Heroes.Count);
		Assert.Equal(10000, Play.Money);
	}

	[Fact]
	public void A_dead_hero_is_raised_at_the_city_and_the_raid_ends_when_none_is_left_fighting()
	{
		Play.Start();
		Hero first = Play.Hire();
		Hero second = Play.Hire();
		Play.Click(" Go Raiding");
		Play.Wait(15f);
		first.TakeDamage(null, 1000f);
		// A dead hero goes straight to Idle at z -4, and the raid goes on while another hero is
		// still fighting.
		Assert.Equal(HeroGoal.Idle, first.State);
		Assert.Equal(-4f, first.transform.position.z);
		Assert.True(LevelManager.Instance.Farming);
		second.TakeDamage(null, 1000f);
		Assert.False(LevelManager.Instance.Farming);
		Play.Wait(5f);
		Assert.True(Play.Shows(" Go Raiding"));
		// Five seconds after the raid ends, the first hero has health again.
		Assert.True(first.Health > 0f);
	}

	[Fact]
	public void Upgrade_bonuses_reach_monsters_out_and_spawned_later()
	{
		Play.Start();
		Play.Click("View Wilds");
		Play.Click("Spawn");
		Play.Wait(1f);
		BaseEnemy early = MonsterManager.Instance.Mobs[0];
		Play.Click("View City");
		Play.BuyUpgrade("Gold Mine", "Bounty Board");
		early.TakeDamage(null, 100f);
		BaseEnemy late = MonsterManager.Instance.Mobs.Last();
		// Bounty Board raises gold from 5 to 7, both for the goblin already out and for the
		// replacement its kill spawned.
		Assert.Equal(7, early.MoneyValue);
		Assert.Equal(7, late.MoneyValue);
	}

	[Fact]
	public void Monsters_out_rise_after_the_spawn_limit_upgrade_with_kills_before_it()
	{
		Play.Start();
		Play.Click("View Wilds");
		Play.Click("Spawn");
		Play.Wait(5f);
		// Five seconds fill the wilds to 3 mobs.
		Assert.Equal(3, MonsterManager.Instance.Mobs.Count);
		MonsterManager.Instance.Mobs[0].TakeDamage(null, 100f);
		Play.Wait(1f);
		MonsterManager.Instance.Mobs[0].TakeDamage(null, 100f);
		Play.Wait(3f);
		Play.Click("View City");
		Play.BuyUpgrade("Gold Mine", "Monster Lure");
		Play.Wait(5f);
		// After Monster Lure raises the weight limit to 6, the number of mobs out reaches 6, even
		// though kills happened before the upgrade.
		Assert.Equal(6, MonsterManager.Instance.Mobs.Count);
	}

	[Fact]
	public void A_hero_bonus_is_carried_once_by_heroes_hired_before_after_and_restored()
	{
		string prefs = Play.NewPrefsFile();
		Play.Start(prefs);
		Hero before = Play.Hire();
		Play.BuyUpgrade("Keep", "Training Yard");
		Hero after = Play.Hire();
		Play.Wait(0.1f);
		// Training Yard adds 2 to the base damage of 6 for heroes hired both before and after it.
		// The restored heroes must also have 8, not a second +2.
		Assert.Equal(6f + 2f, before.Damage);
		Assert.Equal(before.Damage, after.Damage);
		// Thirty seconds is past the autosave time seen in the restore job.
		Play.Wait(30f);
		Assert.True(PlayerPrefs.HasKey("LastSave"));

		Play.Start(prefs);
		Play.Wait(0.1f);
		Assert.Equal(2, HeroManager.Instance.Heroes.Count);
		Assert.All(HeroManager.Instance.Heroes, h => Assert.Equal(6f + 2f, h.Damage));
		System.IO.File.Delete(prefs);
	}
}
