// One test a job of the game, played on the example's scene through clicks and time.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Every test opens with Play.Start, and StandIn keeps its frame state in static fields, so these
/// tests depend on the assembly attribute in Play that turns off parallel runs.
/// </summary>
public class JobTests
{
	[Fact]
	public void Job01_start_wakes_the_scene_and_draws_the_hud()
	{
		Play.Start();
		// Each label must equal a Drawing's Text or Texture exactly, leading spaces included; the
		// second argument names the missing label when the assert fails.
		foreach (string shown in new[] { "Gold icon", " 10", "$/s: 0", "Settings", "City", "View Wilds", "Add hero", "Keep icon", "Gold Mine icon", "Achievements" })
			Assert.True(Play.Shows(shown), shown);
		// There is one Buy and one Buy Max button for each building; Play.Own clicks index 0 for
		// the Keep and index 1 for any other building.
		Assert.Equal(2, Play.All("Buy").Length);
		Assert.Equal(2, Play.All("Buy Max").Length);
	}

	[Fact]
	public void Job02_buy_and_buy_max_pay_the_cost_and_raise_the_count()
	{
		Play.Start();
		BaseBuilding keep = Play.Building("Keep");
		Play.Click("Buy");
		// Money starts at 10 and the first Keep costs 10; TotalMoneyEarned is added so that
		// anything the stats already count as earned is part of the expected balance.
		Assert.Equal(10 - 10 + Game.Instance.Stats.TotalMoneyEarned, Play.Money);
		Assert.Equal(1, keep.Count);
		// The Keep's cost series, as the rule tests check it, is 10, 11, 13, 15, 17, 20, so after
		// one Keep the next costs 11.
		Assert.Equal(11, keep.CurrentCost);
		Play.Money = 60;
		// With 60 gold, Buy Max pays 11, 13, 15 and 17 (56 in all) and keeps 4, which is short of
		// the next cost of 20, so the count ends at 1 + 4 = 5.
		Play.Click("Buy Max");
		Assert.Equal(5, keep.Count);
		Assert.Equal(60 - 11 - 13 - 15 - 17, Play.Money);
		Assert.Equal(20, keep.CurrentCost);
	}

	[Fact]
	public void Job03_an_owned_building_pays_every_production_time()
	{
		Play.Start();
		Play.Click("Buy");
		long money = Play.Money;
		// Wait(3.5) runs Math.Round(3.5 × 30) = 105 frames; in that span the test expects three
		// payouts of 2 gold from the one Keep, and a HUD rate of 2.
		Play.Wait(3.5f);
		Assert.Equal(money + 3 * 2, Play.Money);
		Assert.True(Play.Shows("$/s: 2"));
	}

	[Fact]
	public void Job04_an_upgrade_shows_at_its_min_count_and_applies_its_bonus()
	{
		Play.Start();
		// Own adds each cost to the balance before clicking Buy, so the balance is unchanged after
		// the purchases; three is the Granary's MinCount, as the rule tests check.
		Play.Own("Keep", 3);
		Play.Click("Keep icon");
		// The Granary tooltip shows its price and its effect, and the Training Yard icon is
		// expected to stay hidden at three Keeps.
		Assert.True(Play.Shows("$22\n+1 gold per Keep"));
		Assert.False(Play.Shows("Training Yard icon"));
		// The balance is set to exactly the price, so a successful buy leaves 0 and raises each
		// Keep's output from 2 to 3.
		Play.Money = 22;
		Play.Click("Granary icon");
		Assert.Equal(0, Play.Money);
		Assert.Equal(3f, Play.Building("Keep").ProductionAmountPerBuilding);
	}

	[Fact]
	public void Job05_custom_upgrades_do_their_own_work()
	{
		Play.Start();
		// BuyUpgrade owns the upgrade's MinCount of the building, pays its cost, clicks its icon
		// and clicks the building icon again. Each assert after it checks that upgrade's one
		// effect: a third hero slot, the first hero class upgrade unlocked, the second monster
		// type unlocked, a max level of 4 for every monster type, and an enemy weight limit of 6.
		Play.BuyUpgrade("Keep", "Barracks");
		Assert.Equal(3, HeroManager.Instance.AvailableHeroes);
		Play.BuyUpgrade("Keep", "Chapel");
		Assert.False(HeroManager.Instance.HeroUpgrades[0].Upgrades[0].Locked);
		Play.BuyUpgrade("Gold Mine", "Deep Shafts");
		Assert.True(MonsterManager.Instance.MobTypes[1].bUnlocked);
		Play.BuyUpgrade("Gold Mine", "Dark Rituals");
		Assert.All(MonsterManager.Instance.MobTypes, m => Assert.Equal(4, m.MaxLevel));
		Play.BuyUpgrade("Gold Mine", "Monster Lure");
		Assert.Equal(6, MonsterManager.Instance.MaxEnemyWeight);
	}

	[Fact]
	public void Job06_the_free_slot_recruits_a_hero_and_the_cost_grows()
	{
		Play.Start();
		// With 60 gold, a hire that costs 50 leaves 10, and the next hire is expected to cost 200.
		Play.Money = 60;
		Play.Click("Add hero");
		Assert.Equal(10, Play.Money);
		Assert.Single(HeroManager.Instance.Heroes);
		Assert.Equal(200, HeroManager.Instance.HeroCost);
		// Wait(0.1) is three frames; the hero's icon is checked after them, not in the frame of
		// the click.
		Play.Wait(0.1f);
		Assert.True(Play.Shows("Peasant icon"));
	}

	[Fact]
	public void Job07_the_hero_screen_shows_the_hero_and_spends_a_point()
	{
		Play.Start();
		Hero hero = Play.Hire();
		Play.Wait(0.1f);
		// One XP takes a level 1 hero to level 2 with one upgrade point (the rule tests show that
		// 4 more XP reach level 3).
		hero.EarnXP(1);
		Play.Click("Peasant icon");
		foreach (string shown in new[] { "Peasant\nLevel 2 Peasant\nHealth: 30/30", "XP: 0/4", "Strength: 3", "Stamina: 5", "Agility: 2", "Upgrade Points: 1", "Power Strike icon" })
			Assert.True(Play.Shows(shown), shown);
		// Only the start of this long stat text is matched; damage 6 at strength 3 should become 7
		// after the point is spent.
		Assert.Contains(StandIn.LastFrame, d => d.Text != null && d.Text.StartsWith("Damage:6\nSpeed: 1.43\nRange: 2\n"));
		// Index 0 is the first Arrow drawn, which the next asserts take to be the strength arrow.
		Play.Click("Arrow", 0);
		Assert.True(Play.Shows("Strength: 4"));
		Assert.True(Play.Shows("Upgrade Points: 0"));
		Assert.Equal(7f, hero.Damage);
		// Closing the screen with X removes its labels from the next frame's drawings.
		Play.Click("X");
		Assert.False(Play.Shows("Upgrade Points: 0"));
	}

	[Fact]
	public void Job08_an_unlocked_class_upgrade_replaces_the_hero_at_its_level()
	{
		Play.Start();
		Hero hero = Play.Hire();
		Play.Wait(0.1f);
		hero.EarnXP(1);
		Play.Click("Peasant icon");
		// The Priest class is not offered until the Chapel upgrade has been bought.
		Assert.False(Play.Shows("Priest icon"));
		Play.Click("X");
		Play.BuyUpgrade("Keep", "Chapel");
		Play.Click("Peasant icon");
		Play.Money = 100;
		// The class change costs exactly 100 here, and the new Healer keeps the old hero's level
		// of 2.
		Play.Click("Priest icon");
		Hero priest = HeroManager.Instance.Heroes.Single();
		Assert.IsType<Healer>(priest);
		Assert.Equal(2, priest.Level);
		Assert.Equal(0, Play.Money);
		Play.Wait(0.1f);
		// The replaced hero is expected to compare equal to null once a few frames have run, and
		// only the priest's icon should remain.
		Assert.True(hero == null);
		Assert.True(Play.Shows("Priest icon"));
		priest.EarnXP(4);
		Play.Wait(5f);
		priest.TakeDamage(null, priest.MaxHealth - 1f);
		Play.Wait(1.1f);
		priest.TakeDamage(null, priest.Health - 1f);
		Play.Wait(2.5f);
		// The priest is brought to 1 health and then waits 2.5 s, over which it should regain
		// IdleRegen per second, with a tolerance of 0.2.
		Assert.Equal(1f + 2.5f * priest.IdleRegen, priest.Health, 0.2f);
	}

	[Fact]
	public void Job09_go_raiding_sends_the_heroes_to_the_wilds_and_back()
	{
		Play.Start();
		Hero hero = Play.Hire();
		// The raid button's label starts with a space and has to be matched exactly as it is
		// drawn.
		Play.Click(" Go Raiding");
		Assert.True(LevelManager.Instance.Farming);
		Assert.Equal(HeroGoal.Transition, hero.State);
		// The test allows fifteen seconds for the walk to the wilds and twenty for the walk back.
		Play.Wait(15f);
		Assert.Equal(HeroGoal.Combat, hero.State);
		Play.Click("Go to City");
		Assert.False(LevelManager.Instance.Farming);
		Play.Wait(20f);
		Assert.Equal(HeroGoal.Idle, hero.State);
	}

	[Fact]
	public void Job10_raiding_heroes_fight_and_their_ability_fires()
	{
		Play.Start();
		Hero hero = Play.Hire();
		Play.Wait(0.1f);
		// Four extra range should let the hero attack from farther away, which the loop below
		// measures.
		hero.AddBonusStats(new ActorBonusStats { BonusAttackRange = 4 });
		Play.Click(" Go Raiding");
		Play.Click("View Wilds");
		Play.Click("Spawn");
		bool strike = false, healthBar = false;
		float attackedFrom = 0f;
		// The loop runs for at most 1800 frames (60 s at 30 frames a second). It stops early once
		// a kill, a health bar, the strike text and an attack distance have all been seen.
		for (int frame = 0; frame < 60 * 30 && !(strike && healthBar && Game.Instance.Stats.TotalMobsKilled > 0 && attackedFrom > 0f); frame++)
		{
			Vector3 at = hero.transform.position;
			StandIn.RunFrame(1f / 30f);
			// A frame in which the hero has a target but does not move is taken as an attack. The
			// distance from the hero's position to the target then gives the attack range, which
			// should lie between the base range of 2 and 2 + 4.
			if (attackedFrom == 0f && hero.target != null && Vector3.Distance(at, hero.transform.position) == 0f)
				attackedFrom = Vector3.Distance(at, hero.target.position);
			healthBar |= Play.Shows("Health bar");
			// The test counts any TextMesh in the scene that reads "18" as the ability having
			// fired.
			strike |= Object.FindObjectsOfType(typeof(TextMesh)).Any(t => ((TextMesh)t).text == "18");
		}
		Assert.True(Game.Instance.Stats.TotalMobsKilled > 0);
		Assert.True(healthBar);
		Assert.True(strike);
		Assert.InRange(attackedFrom, 2f, 2f + 4f);
	}

	[Fact]
	public void Job11_a_kill_pays_gold_xp_and_a_kill_and_spawns_another()
	{
		Play.Start();
		Hero hero = Play.Hire();
		Play.Click("View Wilds");
		Play.Click("Spawn");
		// Two seconds give the first goblins time to appear, so that Mobs[0] exists.
		Play.Wait(2f);
		MonsterManager monsters = MonsterManager.Instance;
		int mobsOut = monsters.Mobs.Count;
		BaseEnemy goblin = monsters.Mobs[0];
		long money = Play.Money;
		goblin.TakeDamage(hero, 100f);
		// One goblin kill should pay 5 gold, add one kill to the stats and give enough XP for
		// level 2. A replacement keeps the number of mobs out unchanged.
		Assert.Equal(money + 5, Play.Money);
		Assert.Equal(2, hero.Level);
		Assert.Equal(1, hero.AvailablePoints);
		Assert.Equal(1, Game.Instance.Stats.TotalMobsKilled);
		Assert.Equal(mobsOut, monsters.Mobs.Count);
		Assert.DoesNotContain(goblin, monsters.Mobs);

		// two hits in one frame kill once: one payment, one replacement
		goblin = monsters.Mobs[0];
		money = Play.Money;
		goblin.TakeDamage(hero, 100f);
		goblin.TakeDamage(hero, 100f);
		Assert.Equal(money + 5, Play.Money);
		Assert.Equal(2, Game.Instance.Stats.TotalMobsKilled);
		Assert.Equal(mobsOut, monsters.Mobs.Count);

		// a replacement killed in the frame it spawned, before its Start, still drops its shards
		for (int i = 0; i < 20; i++)
		{
			// Mobs.Last() may be the replacement spawned by the kill on the line above, killed in
			// its spawn frame before its Start; twenty rounds give a shard chances to drop.
			monsters.Mobs[0].TakeDamage(hero, 100f);
			monsters.Mobs.Last().TakeDamage(hero, 100f);
			Play.Wait(0.1f);
		}
		Assert.NotEmpty(Object.FindObjectsOfType(typeof(ManaShard)));
	}

	[Fact]
	public void Job12_a_dropped_shard_shows_its_tooltip_and_is_collected_by_a_click()
	{
		Play.Start();
		Play.Click("View Wilds");
		Play.Click("Spawn");
		Play.Wait(2f);
		// Kills go on until at least two shards are on the ground, for at most 50 rounds.
		for (int i = 0; i < 50 && Object.FindObjectsOfType(typeof(ManaShard)).Length < 2; i++)
		{
			MonsterManager.Instance.Mobs[0].TakeDamage(null, 100f);
			Play.Wait(0.1f);
		}
		int shards = Object.FindObjectsOfType(typeof(ManaShard)).Length;
		// The point has to be one the main camera sees, with x below 700 and y above 60 in GUI
		// pixels.
		Vector2 point = StandIn.Seen().First(s => s.Key == "Mana Shard(Clone)" && s.Value.x < 700f && s.Value.y > 60f).Value;
		StandIn.MoveMouse(point.x, point.y);
		// After one second of hovering no tooltip is drawn yet, and by 1.5 s it is.
		Play.Wait(1f);
		Assert.DoesNotContain(StandIn.LastFrame, d => d.Text != null && d.Text.StartsWith("Mana Shard"));
		Play.Wait(0.5f);
		Assert.Contains(StandIn.LastFrame, d => d.Text != null && d.Text.StartsWith("Mana Shard"));
		Play.Click(point.x, point.y);
		// A click collects the shard into the pending shards; the test accepts a count of one or
		// two.
		Assert.InRange(Game.Instance.Stats.PendingManaShards, 1, 2);
		Play.Wait(0.1f);
		Assert.Equal(shards - 1, Object.FindObjectsOfType(typeof(ManaShard)).Length);
	}

	[Fact]
	public void Job13_the_monster_panel_browses_upgrades_and_chooses_the_spawn()
	{
		Play.Start();
		Play.Click("View Wilds");
		Assert.True(Play.Shows("Goblin"));
		// The rect is saved on the Goblin page because the button's label changes once a level is
		// bought. It is then reused on the locked Orc page.
		Rect upgrade = Play.All("Upgrade 0/3")[0].Rect;
		Play.Click(">");
		Assert.True(Play.Shows("LOCKED"));
		Assert.False(Play.Shows("Spawn"));
		Play.Money = 60;
		// A click where the upgrade button was, on the locked page and with 60 gold, must leave
		// the Orc's level at 0.
		Play.Click(upgrade.x + 5, upgrade.y + 5);
		Assert.Equal(0, MonsterManager.Instance.MobTypes[1].CurrentLevel);
		Play.Click("<");
		Play.Money = 20;
		// The goblin's first level costs 20, so the balance goes from 20 to 0.
		Play.Click("Upgrade 0/3");
		Assert.Equal(1, MonsterManager.Instance.MobTypes[0].CurrentLevel);
		Assert.Equal(0, Play.Money);
		Assert.True(Play.Shows("Upgrade 1/3"));
		Play.Click("Spawn");
		Play.Wait(3f);
		BaseEnemy goblin = MonsterManager.Instance.Mobs[0];
		Play.Click("View City");
		Play.BuyUpgrade("Gold Mine", "Deep Shafts");
		Play.Click("View Wilds");
		Play.Click(">");
		Assert.True(Play.Shows("Orc"));
		Play.Click("Spawn");
		Play.Wait(2f);
		// Spawning Orcs should clear the old goblin within two seconds and leave only type 2 mobs
		// out.
		Assert.True(goblin == null);
		Assert.NotEmpty(MonsterManager.Instance.Mobs);
		Assert.All(MonsterManager.Instance.Mobs, m => Assert.Equal(2, m.MonsterType));
	}

	[Fact]
	public void Job14_the_view_switch_moves_the_camera_and_swaps_the_panels()
	{
		Play.Start();
		Play.Click("View Wilds");
		// The Wilds view puts the camera at x 60 and the City view at x 0, and each view draws
		// only its own panel's icons.
		Assert.Equal(60f, Camera.main.transform.position.x);
		Assert.True(Play.Shows("Wilds"));
		Assert.True(Play.Shows("Goblin icon"));
		Assert.False(Play.Shows("Keep icon"));
		Play.Click("View City");
		Assert.Equal(0f, Camera.main.transform.position.x);
		Assert.True(Play.Shows("Keep icon"));
		Assert.False(Play.Shows("Goblin icon"));
	}

	[Fact]
	public void Job15_an_achievement_pops_up_shows_earned_on_its_screen_and_adds_income()
	{
		Play.Start();
		Play.Own("Keep", 5);
		Assert.True(Play.Shows("Achievement Earned! \nOwn 5 Keeps"));
		// Five Keeps at 2 gold each, raised 1% by the achievement, are compared to three decimals.
		Assert.Equal(5 * 2f * 1.01f, Play.Building("Keep").ProductionAmount, 3);
		// The popup is expected to be gone after 3.1 s.
		Play.Wait(3.1f);
		Assert.False(Play.Shows("Achievement Earned! \nOwn 5 Keeps"));
		Play.Click("Achievements");
		Rect earned = Play.All("Own 5 Keeps icon")[0].Rect;
		Rect locked = Play.All("Slay 10 monsters icon")[0].Rect;
		// Earned and locked achievements are told apart by which border is drawn at the icon's
		// rect.
		Assert.Contains(Play.All("Icon border"), d => d.Rect.Equals(earned));
		Assert.Contains(Play.All("Locked border"), d => d.Rect.Equals(locked));
	}

	[Fact]
	public void Job16_a_confirmed_reset_turns_pending_shards_into_shards_and_starts_over()
	{
		Play.Start();
		Play.Own("Keep", 2);
		Play.Hire();
		// Four shards are added to the pending count directly, with no kills.
		Game.Instance.EarnShard(4);
		Play.Click("View Wilds");
		Play.Money = 20;
		Play.Click("Upgrade 0/3");
		Play.Click("View City");
		Play.Click("Settings");
		Assert.True(Play.Shows("Current Mana Shards: 0"));
		// Before the reset, the screen should show 0 current shards and 4 pending.
		Assert.True(Play.Shows("Mana Shards on Reset: 4"));
		Play.Click("Reset");
		Assert.Contains(StandIn.LastFrame, d => d.Text != null && d.Text.EndsWith("You will earn 4 mana shards on reset"));
		// After Yes, the pending shards become owned shards, money goes back to 10, and the
		// heroes, building counts and goblin upgrade cost all start over.
		Play.Click("Yes");
		Assert.Equal(4, Game.Instance.Stats.ManaShards);
		Assert.Equal(0, Game.Instance.Stats.PendingManaShards);
		Assert.Equal(10, Play.Money);
		Assert.Empty(HeroManager.Instance.Heroes);
		Assert.All(BuildingManager.Instance.Buildings, b => Assert.Equal(0, b.Count));
		Assert.Equal(20, MonsterManager.Instance.MobTypes[0].Cost);
		Play.Click("X");
		Play.Click("Buy");
		// With 4 shards, the Keep's 2 gold is expected to rise by 1% and a new hero's damage of 6
		// by 0.4%.
		Assert.Equal(2f * 1.01f, Play.Building("Keep").ProductionAmountPerBuilding, 4);
		Hero hero = Play.Hire();
		Play.Wait(0.1f);
		Assert.Equal(6f * 1.004f, hero.Damage, 4);
	}

	[Fact]
	public void Job17_a_restart_on_the_same_prefs_restores_the_autosave()
	{
		string prefs = Play.NewPrefsFile();
		Play.Start(prefs);
		Play.BuyUpgrade("Keep", "Granary");
		Hero hero = Play.Hire();
		Play.Wait(0.1f);
		hero.EarnXP(5);
		hero.UpgradeStr();
		Play.Click("View Wilds");
		// The 20 for the goblin's level is added to the balance already held.
		Play.Money += 20;
		Play.Click("Upgrade 0/3");
		Game.Instance.EarnShard(2);
		Game.Instance.EarnMoney(100);
		float played = 0f;
		// The loop runs one frame at a time until the autosave writes LastSave, stopping at 40 s;
		// the save should come between 25 and 31 s.
		while (!PlayerPrefs.HasKey("LastSave") && played < 40f)
		{
			Play.Wait(1f / 30f);
			played += 1f / 30f;
		}
		Assert.InRange(played, 25f, 31f);
		// The saved strings are the values the restarted game should show.
		string money = PlayerPrefs.GetString("AvailableMoney");
		string total = PlayerPrefs.GetString("TotalMoney");

		// A second Start on the same file loads the autosave.
		Play.Start(prefs);
		Play.Wait(0.1f);
		Assert.Equal(money, Play.Money.ToString());
		Assert.Equal(total, Game.Instance.Stats.TotalMoneyEarned.ToString());
		Assert.Equal(2, Game.Instance.Stats.PendingManaShards);
		// Three Keeps were owned for the Granary, and its rank of 1 gives 3 gold per Keep.
		Assert.Equal(3, Play.Building("Keep").Count);
		Assert.Equal(1, Play.Building("Keep").Upgrades[0].Rank);
		Assert.Equal(3f, Play.Building("Keep").ProductionAmountPerBuilding, 3);
		Hero loaded = HeroManager.Instance.Heroes.Single();
		Assert.Equal(HeroType.Peasant, loaded.HeroType);
		// EarnXP(5) from level 1 spends one XP on level 2 and four on level 3, leaving 0 XP and 2
		// points. UpgradeStr then spends one point, taking strength from 3 to 4.
		Assert.Equal(3, loaded.Level);
		Assert.Equal(0, loaded.XP);
		Assert.Equal(1, loaded.AvailablePoints);
		Assert.Equal(4, loaded.Strength);
		Assert.Equal(1, MonsterManager.Instance.MobTypes[0].CurrentLevel);
		Assert.True(AchievementManager.Instance.Achievements[0].Earned);
		Assert.False(AchievementManager.Instance.Achievements[1].Earned);
		// The temporary prefs file is deleted once the checks are done.
		System.IO.File.Delete(prefs);
	}

	[Fact]
	public void Job18_hovering_a_button_or_a_building_shows_its_tooltip_after_a_while()
	{
		Play.Start();
		// The mouse is placed 5 pixels inside the button's top-left corner.
		Rect buyMax = Play.All("Buy Max")[0].Rect;
		StandIn.MoveMouse(buyMax.x + 5, buyMax.y + 5);
		Play.Wait(1f);
		Assert.False(Play.Shows("Buy as many as you can afford"));
		Play.Wait(0.5f);
		Assert.True(Play.Shows("Buy as many as you can afford"));
		// Keep(Clone) is a world object, found through its collider's point on the screen.
		Vector2 keep = StandIn.Seen().First(s => s.Key == "Keep(Clone)").Value;
		StandIn.MoveMouse(keep.x, keep.y);
		Play.Wait(1.5f);
		Assert.True(Play.Shows("Keep\nCollects taxes from your people"));
	}
}
