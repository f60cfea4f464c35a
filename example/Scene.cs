// The scene, built in code as a designer would set it up in Unity's editor: the game's objects
// with their inspector values, the prefabs kept out of the scene, blank placeholder textures.
// Screen rects are fractions of the screen, as the scripts' Buttons take them.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each helper below returns the component it adds, so Build can set that component's fields as
/// inspector values. Every object the scripts are handed as an original goes through Prefab, which
/// keeps it out of the live scene.
/// </summary>
public static class Scene
{
	/// <summary>
	/// One layer number serves both sides. InteractMask gets bit 8, that is 256, and the Mana Shard
	/// and building prefabs are put on layer 8. Physics.Raycast with that mask therefore tests only
	/// colliders on layer 8, which here are those two kinds. Changing one side alone leaves the
	/// mask matching nothing built here.
	/// </summary>
	const int InteractLayer = 8;

	// Builds the scene and wakes it; PlayerPrefs are kept in prefsFile (null: in memory only).
	public static void Build(string prefsFile)
	{
		StandIn.Unload();
		// A fresh start, as in a new process: the game's static events begin empty.
		Game.OnBuildingUpdate = null;
		Game.OnHeroUpdate = null;
		Game.OnMobUpdate = null;
		Game.OnAchievementUpdate = null;
		StandIn.UsePlayerPrefsFile(prefsFile);

		// Camera.main returns the first live object carrying a Camera, and this is the only Camera
		// built here. Its transform stays at the origin, unrotated, so it faces +z; no level
		// camera point is applied to it here.
		new GameObject("Main Camera").AddComponent<Camera>();

		Globals globals = new GameObject("Globals").AddComponent<Globals>();
		// The floatie and the mana shard are prefabs, so GameObject.live is false for both.
		globals.DamageFloatie = MakeFloatie();
		globals.DamageColor = Color.red;
		globals.HealColor = Color.green;
		globals.CashColor = new Color(1f, 0.85f, 0f, 1f);
		globals.TranslucentColor = new Color(1f, 1f, 1f, 0.5f);
		globals.DisabledColor = new Color(0.5f, 0.5f, 0.5f, 1f);
		globals.BuildingCountTextColor = Color.white;
		globals.RedBar = Tex("Red bar");
		globals.NormalIconBorder = Tex("Icon border");
		globals.ActiveIconBorder = Tex("Active border");
		globals.HoverIconBorder = Tex("Hover border");
		globals.LockedIconBorder = Tex("Locked border");
		globals.UpgradeAvailableBorder = Tex("Upgrade available border");
		globals.ManaShardType = MakeManaShard();

		Game game = new GameObject("Game").AddComponent<Game>();
		// Equal to the BaseCost of 10 given to the Keep below.
		game.Stats.AvailableMoney = 10;
		game.InteractMask.value = 1 << InteractLayer;

		GameObject levels = new GameObject("Levels");
		LevelManager levelManager = levels.AddComponent<LevelManager>();
		// The two areas lie 60 units apart on x. The monster den below, at (60, 0, 10), shares the
		// Wilds' x. The hero spawn, at (0, 0, -4), shares the City's x.
		levelManager.BaseArea = MakeLevel("City", 0f);
		levelManager.FarmArea = MakeLevel("Wilds", 60f);
		// The same Transform as the City's Entrance, not a copy, so moving one moves the other.
		levelManager.BaseEntrance = levelManager.BaseArea.Entrance;
		LevelHUD levelHud = levels.AddComponent<LevelHUD>();
		levelHud.LevelInfo = B(0.40f, 0.01f, 0.15f, 0.04f, "");
		levelHud.CamSwitchButton = B(0.56f, 0.01f, 0.12f, 0.04f, "View Wilds", "Button");
		// The game starts in the City area.
		game.CurrentLevel = levelManager.BaseArea;

		GameObject achievements = new GameObject("Achievements");
		AchievementManager achievementManager = achievements.AddComponent<AchievementManager>();
		// Achieve passes the enum as Type and the number as AchievementType; the numbers 1 to 5
		// are all different here. The Keep entry's target type 1 is the BuildingType that
		// MakeBuilding gives the Keep, while the other entries pass 0.
		achievementManager.Achievements = new List<Achievement>
		{
			Achieve(AchievementType.TotalMoney, 1, 100, 0, "Earn 100 gold"),
			Achieve(AchievementType.BuildingCount, 2, 5, 1, "Own 5 Keeps"),
			Achieve(AchievementType.HeroCount, 3, 2, 0, "Hire 2 heroes"),
			Achieve(AchievementType.HeroLevel, 4, 3, 0, "Raise a hero to level 3"),
			Achieve(AchievementType.KillCount, 5, 10, 0, "Slay 10 monsters"),
		};
		AchievementHUD achievementHud = achievements.AddComponent<AchievementHUD>();
		// Manager, HUD and screen sit on the one Achievements object and are linked here: the
		// manager points to the HUD and the HUD to the screen.
		achievementManager.Hud = achievementHud;
		achievementHud.AchievementsButton = B(0.78f, 0.01f, 0.11f, 0.04f, "Achievements", "Button", "Your achievements");
		achievementHud.PopupBackground = B(0.35f, 0.85f, 0.30f, 0.10f, "", "Panel");
		achievementHud.PopupIcon = B(0.36f, 0.86f, 0.06f, 0.08f, "");
		achievementHud.PopupText = B(0.43f, 0.86f, 0.21f, 0.08f, "");
		AchievementScreen achievementScreen = achievements.AddComponent<AchievementScreen>();
		achievementHud.Screen = achievementScreen;
		achievementScreen.Background = B(0.25f, 0.15f, 0.50f, 0.45f, "", "Panel");
		achievementScreen.CloseButton = B(0.71f, 0.16f, 0.03f, 0.04f, "X", "Button", "Close");
		achievementScreen.AchievementDescription = B(0.27f, 0.16f, 0.40f, 0.04f, "Achievements: each one earned adds to your income");
		// This is the first achievement slot. With width 0.08 and the step of 0.09 set below,
		// neighbours are 0.01 apart. Five steps in a row from x 0.27 end at 0.71, inside the
		// background's right edge at 0.75.
		achievementScreen.AchievementButton = B(0.27f, 0.22f, 0.08f, 0.10f, "");
		achievementScreen.AchievementButton.DrawBorder = true;
		achievementScreen.ButtonsPerRow = 5;
		achievementScreen.buttonSpaceX = 0.09f;
		achievementScreen.buttonSpaceY = 0.12f;

		// The arguments after the type are health 20, stamina 5, strength 3, agility 2, attack
		// range 2 and base damage 2. This Peasant prefab is also the starter hero and the base
		// type of the Priest upgrade.
		Hero peasant = MakeHero<Hero>("Peasant", HeroType.Peasant, 20, 5, 3, 2, 2f, 2f);
		SingleTargetDamage strike = MakeAbility<SingleTargetDamage>("Power Strike", "Hits the target for 3x damage", 5f);
		strike.DamageMult = 3f;
		peasant.AbilityTypes.Add(strike);
		// The Priest is a Healer component, not a plain Hero. It attacks from range 6 and is given
		// a projectile below.
		Healer priest = MakeHero<Healer>("Priest", HeroType.Priest, 15, 3, 2, 2, 6f, 3f);
		SingleTargetHeal heal = MakeAbility<SingleTargetHeal>("Mending", "Heals the most hurt ally nearby", 4f);
		heal.BaseRange = 10;
		priest.AbilityTypes.Add(heal);
		// FireBone is a child of the Priest prefab, 1.5 above its root; because it sits under a
		// prefab root, it is not live either.
		priest.ProjectileType = MakeBolt();
		priest.FireBone = Point("Staff tip", 0f, 1.5f, 0f, priest.transform);
		// The arguments after the name are monster type, health, stamina, XP, gold, shard drop
		// chance and spawn weight. The Goblin is type 1 with weight 1, and the Orc is type 2 with
		// weight 2.
		BaseEnemy goblin = MakeMonster("Goblin", 1, 8, 2, 1, 5, 0.3f, 1);
		BaseEnemy orc = MakeMonster("Orc", 2, 20, 4, 3, 15, 0.5f, 2);
		// MakeMonster sets no BaseDamage, so only the Orc gets one here; the Goblin keeps the
		// value its BaseStats starts with.
		orc.Stats.BaseDamage = 3f;

		GameObject buildings = new GameObject("Buildings");
		BuildingManager buildingManager = buildings.AddComponent<BuildingManager>();
		// The arguments after the description are production speed 1, money 2, base cost 10 and
		// growth 1.15, which is stored as expFactor. The Gold Mine below uses 0.25, 20, 100 and
		// 1.2.
		BaseBuilding keep = MakeBuilding<Keep>("Keep", 1, "Collects taxes from your people", 1f, 2f, 10, 1.15f);
		// The Upgrade arguments after the description are first level available, level spread and
		// maximum ranks. Upgrade sets BonusToBuilding false, so each bonus flag is switched on
		// only by the lines that follow it.
		BuildingUpgradeInfo granary = Upgrade(keep, 1, "Granary", "+1 gold per Keep", 3, 0, 3);
		granary.BonusToBuilding = true;
		granary.BuildingBonusStats = new BuildingBonusStats { BonusProductionSpeed = 0f, BonusBaseMoney = 1f };
		BuildingUpgradeInfo yard = Upgrade(keep, 2, "Training Yard", "+2 damage for all heroes", 4, 0, 1);
		yard.BonusToHero = true;
		yard.ActorBonusStats = new ActorBonusStats { BonusDamage = 2 };
		// This is the only upgrade with a nonzero spread: first at level 5, spread 5, 3 ranks.
		Upgrade(keep, 3, "Barracks", "Room for one more hero", 5, 5, 3).CustomUpgrade = Custom<KeepUpgrade>("Barracks");
		// Custom runs the lambda after the component is added, so UnlockType holds the Priest
		// prefab by the time Custom returns.
		Upgrade(keep, 4, "Chapel", "Peasants can become Priests", 6, 0, 1).CustomUpgrade = Custom<BuildingHeroUnlockUpgrade>("Chapel", u => u.UnlockType = priest);
		BaseBuilding mine = MakeBuilding<Goldmine>("Gold Mine", 2, "Digs gold from the hills", 0.25f, 20f, 100, 1.2f);
		// The Orc starts locked in MonsterManager's list below, where only the Goblin has
		// bUnlocked set. This upgrade names the Orc as the type to unlock.
		Upgrade(mine, 1, "Deep Shafts", "Orcs come out of the deep", 1, 0, 1).CustomUpgrade = Custom<BuildingMobUnlockUpgrade>("Deep Shafts", u => u.UnlockType = orc);
		BuildingUpgradeInfo bounty = Upgrade(mine, 2, "Bounty Board", "Monsters drop 50% more gold", 2, 0, 1);
		bounty.BonusToMob = true;
		bounty.MobBonusType = -1;
		bounty.MobBonusStats = new MonsterBonusStats { BonusGoldPer = 0.5f };
		Upgrade(mine, 3, "Monster Lure", "More monsters roam the wilds", 3, 0, 1).CustomUpgrade = Custom<BuildingUpgradeMobSpawnLimit>("Monster Lure");
		Upgrade(mine, 4, "Dark Rituals", "Monsters can be raised one level higher", 4, 0, 1).CustomUpgrade = Custom<BuildingUpgradeMaxMobLevel>("Dark Rituals");
		// The spawn points are plain unparented objects, so unlike the prefabs they are live scene
		// objects. The Keep goes to (-8, 0, 8) and the Gold Mine to (8, 0, 8).
		buildingManager.BuildingTypes = new List<InitialBuilding>
		{
			new InitialBuilding { BuildingType = keep, SpawnPosition = Point("Keep site", -8f, 0f, 8f, null) },
			new InitialBuilding { BuildingType = mine, SpawnPosition = Point("Mine site", 8f, 0f, 8f, null) },
		};
		BuildingHUD buildingHud = buildings.AddComponent<BuildingHUD>();
		buildingHud.Background = B(0.70f, 0.07f, 0.29f, 0.26f, "", "Panel");
		// This is a plain Rect rather than a Button; BuildingXSpace is the step that goes with it.
		buildingHud.BuildingArea = new Rect(0.71f, 0.08f, 0.04f, 0.06f);
		buildingHud.BuildingXSpace = 0.12f;
		// Only width and height are set; x and y stay 0 here, as for BuyMaxButton.
		buildingHud.BuyButton = B(0f, 0f, 0.07f, 0.028f, "Buy", "Button");
		buildingHud.BuyMaxButton = B(0f, 0f, 0.07f, 0.028f, "Buy Max", "Button", "Buy as many as you can afford");
		// Back and bar share one rect, as do HeroScreen's XPBarBack and XPBar.
		buildingHud.XPBack = B(0.71f, 0f, 0.20f, 0.008f, "", "Progress back");
		buildingHud.XPBar = B(0.71f, 0f, 0.20f, 0.008f, "", "Progress");
		buildingHud.DividerButton = B(0.71f, 0f, 0.27f, 0.004f, "", "Divider");
		BuildingScreen buildingScreen = buildings.AddComponent<BuildingScreen>();
		buildingHud.buildingScreen = buildingScreen;
		buildingScreen.Background = B(0.495f, 0.08f, 0.20f, 0.2f, "", "Panel");
		buildingScreen.UpgradeButton = B(0.50f, 0.09f, 0.04f, 0.055f, "");
		buildingScreen.UpgradeButton.DrawBorder = true;
		buildingScreen.UpgradeText = B(0.545f, 0.09f, 0.15f, 0.06f, "");
		buildingScreen.UpgradeOffY = 0.07f;

		GameObject monsters = new GameObject("Monsters");
		MonsterManager monsterManager = monsters.AddComponent<MonsterManager>();
		// The Goblin starts unlocked and the Orc does not. Both can reach level 3, with base
		// upgrade costs of 20 and 60 and an upgrade scaler of 2.
		monsterManager.MobTypes = new List<MonsterSpawnInfo>
		{
			new MonsterSpawnInfo { MonsterType = goblin, bUnlocked = true, MaxLevel = 3, BaseUpgradeCost = 20, UpgradeScaler = 2f },
			new MonsterSpawnInfo { MonsterType = orc, MaxLevel = 3, BaseUpgradeCost = 60, UpgradeScaler = 2f },
		};
		// Compare with the spawn weights above: a Goblin weighs 1 and an Orc 2, against this limit
		// of 3.
		monsterManager.MaxEnemyWeight = 3;
		monsterManager.MinSpawnDelay = 1f;
		monsterManager.MobSpawnCenter = Point("Monster den", 60f, 0f, 10f, null);
		MonsterHUD monsterHud = monsters.AddComponent<MonsterHUD>();
		// The manager and the HUD point at each other.
		monsterManager.Hud = monsterHud;
		monsterHud.Manager = monsterManager;
		monsterHud.Background = B(0.70f, 0.07f, 0.29f, 0.40f, "", "Panel");
		monsterHud.MobIcon = B(0.71f, 0.08f, 0.06f, 0.08f, "");
		monsterHud.MobName = B(0.78f, 0.08f, 0.20f, 0.04f, "");
		monsterHud.MobInfo = B(0.71f, 0.17f, 0.27f, 0.14f, "");
		monsterHud.LevelUpbutton = B(0.71f, 0.33f, 0.13f, 0.05f, "", "Button");
		monsterHud.SpawnButton = B(0.85f, 0.33f, 0.13f, 0.05f, "Spawn", "Button", "Monsters of this kind roam the wilds");
		monsterHud.PrevButton = B(0.71f, 0.40f, 0.06f, 0.05f, "<", "Button", "Previous monster");
		monsterHud.NextButton = B(0.92f, 0.40f, 0.06f, 0.05f, ">", "Button", "Next monster");

		// Heroes wake after buildings: BuildingManager.Start re-applies a save's hero bonuses before
		// HeroManager.Start loads the heroes, and each hero's Start then adds them once.
		GameObject heroes = new GameObject("Heroes");
		HeroManager heroManager = heroes.AddComponent<HeroManager>();
		// AvailableHeroes 2 equals the count of the "Hire 2 heroes" achievement.
		heroManager.BaseHeroCost = 50;
		heroManager.AvailableHeroes = 2;
		// This is the same prefab as the first entry of HeroTypes and as the base type of the one
		// hero upgrade.
		heroManager.StarterHero = peasant;
		heroManager.HeroStarterPoint = Point("Hero spawn", 0f, 0f, -4f, null);
		heroManager.HeroTypes = new List<Hero> { peasant, priest };
		// A Peasant can become a Priest at level 2 for 100. The Chapel building upgrade also names
		// the Priest as its unlock type.
		heroManager.HeroUpgrades = new List<HeroUpgradeInfo>
		{
			new HeroUpgradeInfo { BaseHeroType = peasant, Upgrades = new List<HeroUpgradeEntry> { new HeroUpgradeEntry { UpgradeType = priest, RequiredLevel = 2, UpgradeCost = 100 } } },
		};
		HeroHUD heroHud = heroes.AddComponent<HeroHUD>();
		heroHud.AddHeroTexture = Tex("Add hero");
		heroHud.HeroArea = new Rect(0.01f, 0.08f, 0.06f, 0.08f);
		heroHud.HeroXSpace = 0.09f;
		// The sixth parameter of B is the texture, so "Level up" names this button's texture and
		// the button gets no tool tip. Its width of 0 leaves only the height set.
		heroHud.LevelUpButton = B(0f, 0f, 0f, 0.025f, "+", "Level up");
		heroHud.FarmButton = B(0.01f, 0.72f, 0.12f, 0.05f, "", "Button");
		HeroScreen heroScreen = heroes.AddComponent<HeroScreen>();
		heroHud.heroScreen = heroScreen;
		heroScreen.Background = B(0.09f, 0.08f, 0.40f, 0.62f, "", "Panel");
		heroScreen.CloseButton = B(0.45f, 0.09f, 0.03f, 0.04f, "X", "Button", "Close");
		heroScreen.HeroPortrait = B(0.10f, 0.09f, 0.06f, 0.08f, "");
		heroScreen.HeroSummary = B(0.17f, 0.09f, 0.27f, 0.10f, "");
		heroScreen.XPBarBack = B(0.10f, 0.20f, 0.30f, 0.02f, "", "XP bar back");
		heroScreen.XPBar = B(0.10f, 0.20f, 0.30f, 0.02f, "", "XP bar");
		heroScreen.XPText = B(0.10f, 0.225f, 0.30f, 0.03f, "");
		heroScreen.StrText = B(0.15f, 0.27f, 0.15f, 0.04f, "");
		heroScreen.StamText = B(0.15f, 0.32f, 0.15f, 0.04f, "");
		heroScreen.AgiText = B(0.15f, 0.37f, 0.15f, 0.04f, "");
		// The arrow is placed at 0, 0. UpgradeArrowXSpacing of 0.04 is one arrow width of 0.03
		// plus 0.01.
		heroScreen.UpgradeArrow = B(0f, 0f, 0.03f, 0.04f, "+", "Arrow");
		heroScreen.UpgradeArrowXSpacing = 0.04f;
		heroScreen.PointsText = B(0.10f, 0.42f, 0.20f, 0.04f, "");
		heroScreen.StatsText = B(0.31f, 0.27f, 0.17f, 0.15f, "");
		heroScreen.UpgradeButton = B(0.10f, 0.48f, 0.05f, 0.07f, "");
		heroScreen.UpgradeButton.DrawBorder = true;
		heroScreen.UpgradeSpacer = 0.06f;
		heroScreen.AbilitiesBackground = B(0.10f, 0.57f, 0.38f, 0.12f, "", "Panel");
		heroScreen.AbilitiesText = B(0.11f, 0.575f, 0.20f, 0.03f, "Abilities");
		heroScreen.AbilitiesButton = B(0.11f, 0.61f, 0.04f, 0.05f, "");
		heroScreen.AbilityButtonYSpacer = 0.06f;

		GameObject hudObject = new GameObject("HUD");
		HUD hud = hudObject.AddComponent<HUD>();
		hud.CashIcon = B(0.01f, 0.01f, 0.03f, 0.04f, "", "Gold icon");
		hud.CashDisplay = B(0.045f, 0.01f, 0.15f, 0.04f, "");
		hud.CPSDisplay = B(0.20f, 0.01f, 0.15f, 0.04f, "");
		hud.SettingsButton = B(0.90f, 0.01f, 0.09f, 0.04f, "Settings", "Button", "Mana shards and reset");
		SettingsScreen settings = hudObject.AddComponent<SettingsScreen>();
		// The HUD and the settings screen point at each other.
		hud.Settings = settings;
		settings.hud = hud;
		settings.Background = B(0.30f, 0.20f, 0.40f, 0.35f, "", "Panel");
		settings.CloseButton = B(0.66f, 0.21f, 0.03f, 0.04f, "X", "Button", "Close");
		// null is passed as the texture only so the call can reach the tool tip parameter.
		settings.ShardLabel = B(0.32f, 0.27f, 0.35f, 0.04f, "", null, "Each shard raises building income and hero damage");
		settings.PendingShardLabel = B(0.32f, 0.32f, 0.35f, 0.04f, "", null, "Collected shards, yours after a reset");
		settings.ResetButton = B(0.42f, 0.42f, 0.16f, 0.06f, "Reset", "Button");
		settings.ConfirmBackground = B(0.32f, 0.25f, 0.36f, 0.28f, "", "Panel");
		settings.ConfirmText = B(0.34f, 0.27f, 0.32f, 0.15f, "");
		settings.ConfirmYes = B(0.36f, 0.44f, 0.12f, 0.06f, "Yes", "Button");
		settings.ConfirmNo = B(0.52f, 0.44f, 0.12f, 0.06f, "No", "Button");

		// These references are set after every manager exists and before Wake, which comes last.
		game.Hud = hud;
		game.HeroManager = heroManager;
		game.BuildingManager = buildingManager;
		game.Achievements = achievementManager;
		game.MobManager = monsterManager;

		// Wake runs only after every reference above is set. AddComponent awakens a component at
		// once only while StandIn.woken is set and the object is live and active in its hierarchy.
		StandIn.Wake();
	}

	/// <summary>
	/// The texture is blank and carries only its name. GUI.DrawTexture records that name for each
	/// drawing, so the name is how a texture shows up in the recorded frame.
	/// </summary>
	static Texture2D Tex(string name)
	{
		return new Texture2D { name = name };
	}

	/// <summary>
	/// Without a texture name the Button's Texture is null, and GUI.DrawTexture draws nothing for a
	/// null image.
	/// </summary>
	static Button B(float x, float y, float width, float height, string text, string texture = null, string toolTip = "")
	{
		return new Button { ScreenPos = new Rect(x, y, width, height), Text = text, Texture = texture == null ? null : Tex(texture), ToolTip = toolTip };
	}

	/// <summary>
	/// SetParent runs before position is set, so x, y and z are world coordinates. For the Staff
	/// tip under the Priest prefab, whose root sits at the origin unrotated, local and world both
	/// come to (0, 1.5, 0).
	/// </summary>
	static Transform Point(string name, float x, float y, float z, Transform parent)
	{
		Transform t = new GameObject(name).transform;
		t.SetParent(parent);
		t.position = new Vector3(x, y, z);
		return t;
	}

	/// <summary>
	/// Marks the object as a prefab, so GameObject.live is false for it and for every object
	/// parented under it. A sphere collider of the given radius is added only when the radius is
	/// above 0.
	/// </summary>
	static GameObject Prefab(string name, float colliderRadius)
	{
		GameObject go = new GameObject(name);
		StandIn.MakePrefab(go);
		if (colliderRadius > 0f)
			go.AddComponent<Collider>().radius = colliderRadius;
		return go;
	}

	/// <summary>
	/// The entrance is placed at (x, 1, 0) and the camera point at (x, 22, -22), both as children
	/// of the level object.
	/// </summary>
	static Level MakeLevel(string name, float x)
	{
		Level level = new GameObject(name).AddComponent<Level>();
		level.Name = name;
		level.Entrance = Point(name + " entrance", x, 1f, 0f, level.transform);
		level.CameraPos = Point(name + " camera", x, 22f, -22f, level.transform);
		// The camera point looks along (0, -22, 26), down to the ground 4 units past the
		// entrance's z.
		level.CameraPos.LookAt(new Vector3(x, 0f, 4f));
		return level;
	}

	static Achievement Achieve(AchievementType type, int key, int count, int targetType, string description)
	{
		return new Achievement { Type = type, AchievementType = key, Count = count, TargetType = targetType, Description = description, Icon = Tex(description + " icon") };
	}

	static GameObject MakeFloatie()
	{
		// With radius 0, the floatie gets no collider.
		GameObject go = Prefab("Floatie", 0f);
		go.AddComponent<Floatie>().LifeSpan = 1f;
		go.AddComponent<TextMesh>();
		go.AddComponent<Renderer>();
		return go;
	}

	static ManaShard MakeManaShard()
	{
		// Radius 1 on layer 8 makes the shard a target for a ray cast with the game's
		// InteractMask.
		GameObject go = Prefab("Mana Shard", 1f);
		go.layer = InteractLayer;
		ManaShard shard = go.AddComponent<ManaShard>();
		shard.Name = "Mana Shard";
		shard.Quantity = 1;
		return shard;
	}

	/// <summary>
	/// Fills the BaseStats it is given and returns the same object. Every hero and monster gets
	/// attack speed 0.5, plus 0.1 per point of agility.
	/// </summary>
	static BaseStats Stats(BaseStats s, string name, int team, int health, int stamina, int strength, int agility, float range)
	{
		s.Name = name;
		s.Icon = Tex(name + " icon");
		s.Team = team;
		s.BaseHealth = health;
		s.BaseStamina = stamina;
		s.BaseStrength = strength;
		s.BaseAgility = agility;
		s.BaseAttackRange = range;
		s.BaseAttackSpeed = 0.5f;
		s.AttackSpeedPerAgi = 0.1f;
		return s;
	}

	/// <summary>
	/// Heroes go on team 0 and monsters on team 1. Both are tagged Actor and get a collider of
	/// radius 0.5.
	/// </summary>
	static T MakeHero<T>(string name, HeroType type, int health, int stamina, int strength, int agility, float range, float damage) where T : Hero
	{
		GameObject go = Prefab(name, 0.5f);
		go.tag = "Actor";
		T hero = go.AddComponent<T>();
		Stats(hero.Stats, name, 0, health, stamina, strength, agility, range);
		hero.Stats.BaseDamage = damage;
		hero.Stats.HealthPerStam = 2f;
		hero.Stats.DamagePerAgi = 0.5f;
		hero.Stats.BaseMoveSpeed = 6f;
		hero.Stats.DetectRange = 15f;
		hero.Stats.IdleRegen = 2f;
		hero.Stats.CombatRegen = 0.5f;
		hero.Stats.BaseCritChance = 0.05f;
		hero.AttackDamageDelay = 0.5f;
		hero.HeroType = type;
		return hero;
	}

	/// <summary>
	/// Ability prefabs carry no collider.
	/// </summary>
	static T MakeAbility<T>(string name, string desc, float timer) where T : BaseAbility
	{
		T ability = Prefab(name, 0f).AddComponent<T>();
		ability.Name = name;
		ability.Desc = desc;
		ability.Icon = Tex(name + " icon");
		ability.AbilityTimer = timer;
		return ability;
	}

	static BaseProjectile MakeBolt()
	{
		BaseProjectile bolt = Prefab("Holy Bolt", 0f).AddComponent<BaseProjectile>();
		bolt.moveSpeed = 15f;
		bolt.distTolerance = 0.5f;
		bolt.lifeSpan = 5f;
		return bolt;
	}

	/// <summary>
	/// Monsters get strength and agility 1, range 1.5, no damage per agility, and shard drops of 1
	/// to 3.
	/// </summary>
	static BaseEnemy MakeMonster(string name, int type, int health, int stamina, int xp, int gold, float shardChance, int weight)
	{
		GameObject go = Prefab(name, 0.5f);
		go.tag = "Actor";
		BaseEnemy mob = go.AddComponent<BaseEnemy>();
		Stats(mob.Stats, name, 1, health, stamina, 1, 1, 1.5f);
		mob.Stats.DamagePerAgi = 0f;
		mob.Stats.BaseMoveSpeed = 3f;
		mob.Stats.DetectRange = 6f;
		mob.MonsterType = type;
		mob.MobStats = new MonsterStats { XPWorth = xp, GoldWorth = gold, ShardDropChance = shardChance, MinShardDrop = 1, MaxShardDrop = 3 };
		mob.SpawnWeight = weight;
		mob.IndicatorBack = B(-0.02f, -0.06f, 0.04f, 0.008f, "", "Health bar back");
		mob.IndicatorFront = B(-0.02f, -0.06f, 0.04f, 0.008f, "", "Health bar");
		return mob;
	}

	/// <summary>
	/// Buildings get a collider of radius 3 on layer 8. BasicVisuals is an inactive child, and
	/// GetComponentsInChildren in this host skips inactive objects and everything under them.
	/// </summary>
	static BaseBuilding MakeBuilding<T>(string name, int type, string desc, float speed, float money, int cost, float growth) where T : BaseBuilding
	{
		GameObject go = Prefab(name, 3f);
		go.layer = InteractLayer;
		T building = go.AddComponent<T>();
		building.stats = new BaseBuildingStats { Name = name, Desc = desc, Icon = Tex(name + " icon"), BaseProductionSpeed = speed, BaseMoney = money, BaseCost = cost, expFactor = growth };
		building.BuildingType = type;
		building.BasicVisuals = Point(name + " model", 0f, 0f, 0f, go.transform);
		building.BasicVisuals.gameObject.SetActive(false);
		return building;
	}

	/// <summary>
	/// Appends to the building's Upgrades, so the order of calls is the order of that list; the
	/// type numbers run 1 to 4 for each building.
	/// </summary>
	static BuildingUpgradeInfo Upgrade(BaseBuilding building, int type, string name, string desc, int first, int spread, int ranks)
	{
		BuildingUpgradeInfo info = new BuildingUpgradeInfo { UpgradeType = type, Name = name, Desc = desc, Icon = Tex(name + " icon"), FirstLevelAvailable = first, LevelSpread = spread, MaxRanks = ranks, BonusToBuilding = false };
		building.Upgrades.Add(info);
		return info;
	}

	/// <summary>
	/// The component sits on a prefab, which is not live, so AddComponent does not awaken it even
	/// after the scene has woken. setUp runs after AddComponent returns.
	/// </summary>
	static T Custom<T>(string name, System.Action<T> setUp = null) where T : BuildingUpgrade
	{
		T upgrade = Prefab(name + " upgrade", 0f).AddComponent<T>();
		if (setUp != null)
			setUp(upgrade);
		return upgrade;
	}
}
