/*
 * Top-level HUD that draws the level, hero, building, monster and achievement panels, plus cash,
 * income and a settings toggle, and routes clicks and hovers to them. Start fetches the panels
 * from manager singletons, so those managers must exist first. Click and hover tests run in a
 * fixed priority order and stop at the first panel that reports it handled the input.
 */
using UnityEngine;

public class HUD : InterfaceScreen {
	
	public HeroHUD heroHud;
	
	public BuildingHUD buildingHud;
	
	public LevelHUD levelHud;
	
	public MonsterHUD monsterHud;
	
	public AchievementHUD achievementHud;
	
	
	public Button CashIcon;
	public Button CashDisplay;
	public Button CPSDisplay;
	public Button SettingsButton;
	
	public bool bDrawSettings = false;
	public SettingsScreen Settings;
	
	// Use this for initialization
	public void Start () {
		heroHud = HeroManager.Instance.Hud;
		buildingHud = BuildingManager.Instance.Hud;
		levelHud = LevelManager.Instance.Hud;
		monsterHud = MonsterManager.Instance.Hud;
		achievementHud = AchievementManager.Instance.Hud;
	}
	
	public override void DrawGui()
	{
		levelHud.DrawGui();
		Utils.DrawButton(SettingsButton);
		
		Utils.DrawButton(CashIcon);
		
		if (CashDisplay != null)
		{
			// "{0:0}" prints the amount rounded to a whole number, with no decimals.
			CashDisplay.Text = string.Format(" {0:0}", Game.Instance.Stats.AvailableMoney);
			Utils.DrawLabel(CashDisplay);
		}
		
		if (CPSDisplay != null)
		{
			CPSDisplay.Text = string.Format("$/s: {0:0}", BuildingManager.Instance.CPS);
			Utils.DrawLabel(CPSDisplay);
		}
		
		heroHud.DrawGui();
		buildingHud.DrawGui();
		monsterHud.DrawGui();
		achievementHud.DrawGui();
		
		if (bDrawSettings)
			Settings.DrawGui();
	}
	
	public override bool CheckClick(Vector2 clickPos)
	{
		// The open settings panel is tested first, so it takes input ahead of everything beneath
		// it. The building panel is tested only in the city view and the monster panel only
		// outside it.
		if (bDrawSettings && Settings.CheckClick(clickPos))
			return true;
		
		if (achievementHud.CheckClick(clickPos))
			return true;
		
		if (heroHud.CheckClick(clickPos))
			return true;
		
		if (LevelManager.Instance.ViewingBase && buildingHud.CheckClick(clickPos))
			return true;
		
		if (!LevelManager.Instance.ViewingBase && monsterHud.CheckClick(clickPos))
			return true;
			
		// LevelHUD.CheckClick returns false even after it toggles the view, so the same click
		// still reaches the settings button test.
		if (levelHud.CheckClick(clickPos))
			return true;
			
		if (Utils.CheckForButtonClick(clickPos, SettingsButton))
		{
			bDrawSettings =!bDrawSettings;
			return true;
		}
		return false;
	}
	
	public override bool CheckForHover(Vector2 hoverPos)
	{
		if (bDrawSettings && Settings.CheckForHover(hoverPos))
			return true;
		
		if (achievementHud.CheckForHover(hoverPos))
			return true;
		
		if (heroHud.CheckForHover(hoverPos))
			return true;
		
		if (LevelManager.Instance.ViewingBase && buildingHud.CheckForHover(hoverPos))
			return true;
		
		if (!LevelManager.Instance.ViewingBase && monsterHud.CheckForHover(hoverPos))
			return true;
		
		if (levelHud.CheckForHover(hoverPos))
			return true;
		
		if (Utils.CheckForHover(hoverPos, SettingsButton))
			return true;
		return false;
	}
}
