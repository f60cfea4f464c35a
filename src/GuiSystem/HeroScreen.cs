/*
 * Detail panel for one hero, showing the portrait, summary, XP bar, stat labels with spend-point
 * arrows, combat stats, class upgrade buttons and ability icons. OpenScreen selects the hero and
 * builds the stat text, upgrade buttons and ability buttons. A hero update event rebuilds them
 * while a hero is selected. HeroHUD draws and tests this panel only while its DrawHeroScreen flag
 * is set, and this panel asks HeroHUD to close it.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A button that keeps the upgrade entry it buys, so a click can pass that entry to
/// HeroManager.UpgradeHero.
/// </summary>
public class HeroUpgradeButton : Button {
	public HeroUpgradeEntry Info;
};

public class HeroScreen : InterfaceScreen {
	
	public Button Background;
	
	public Button CloseButton;
	
	public Button HeroPortrait;
	public Button HeroSummary;
	
	public Button XPBarBack;
	public Button XPBar;
	public Button XPText;
	
	public Button StrText;
	public Button StamText;
	public Button AgiText;
	
	public Button PointsText;
	
	public Button StatsText;
	
	public Hero SelectedHero;
	
	public HeroHUD Hud;
	
	public Button UpgradeArrow;
	public float UpgradeArrowXSpacing = 0.05f;
	
	public Button UpgradeButton;
	public float UpgradeSpacer = 0.05f;
	public List<HeroUpgradeButton> UpgradeButtons;
	
	public Button AbilitiesText;
	public Button AbilitiesBackground;
	public Button AbilitiesButton;
	public float AbilityButtonYSpacer = 0.1f;
	
	public List<Button> AbilityButtons = new List<Button>();

	public void Start() {
		Hud = HeroManager.Instance.Hud;
		Game.OnHeroUpdate += OnHeroUpdate;
	}
	
	/// <summary>
	/// Rebuilds only while a hero is selected, because every update method reads SelectedHero.
	/// </summary>
	private void OnHeroUpdate() {
		if (SelectedHero != null)
		{
			UpdateStatsText();	
			UpdateUpgrades();
			UpdateAbilities();
		}
	}
	
	public override void DrawGui()
	{
		Utils.DrawButton(Background);
		Utils.DrawButton(CloseButton);
		
		
		if (SelectedHero)
		{
			Utils.DrawButton(HeroPortrait);
		
			HeroSummary.Text = SelectedHero.Stats.Name + "\nLevel " + SelectedHero.Level + " " + SelectedHero.Stats.Name + "\nHealth: " + string.Format("{0:#}", SelectedHero.Health) + "/" + (SelectedHero.MaxHealth);
			Utils.DrawLabel(HeroSummary);
			
			
			//Draws XP Bar
			Utils.DrawButton(XPBarBack);
			// This is the fraction of the level reached. With XP 30 and XPNextLevel 120, the bar
			// is drawn at 0.25 of its full width.
			float nXp = ((float)SelectedHero.XP / SelectedHero.XPNextLevel);
			Utils.DrawButton(XPBar, new Rect(XPBar.ScreenPos.x,XPBar.ScreenPos.y,XPBar.ScreenPos.width*nXp,XPBar.ScreenPos.height));
			XPText.Text = "XP: "+ SelectedHero.XP + "/" + SelectedHero.XPNextLevel;
			Utils.DrawLabel(XPText);
			
			Utils.DrawLabel(StrText);
			Utils.DrawLabel(StamText);
			Utils.DrawLabel(AgiText);
			
			Utils.DrawLabel(StatsText);
			
			PointsText.Text = "Upgrade Points: " + SelectedHero.AvailablePoints;
			Utils.DrawLabel(PointsText);
			
			
			if (SelectedHero.CanUpgrade)
			{
				// One Rect copy is moved to the left of each stat label in turn. CheckClick
				// recomputes the same three positions to hit-test the arrows.
				Rect ArrowPos = UpgradeArrow.ScreenPos;
								
				ArrowPos.x = StrText.ScreenPos.x - UpgradeArrowXSpacing;
				ArrowPos.y = StrText.ScreenPos.y;
				Utils.DrawButton(UpgradeArrow, ArrowPos);
				
				ArrowPos.x = StamText.ScreenPos.x - UpgradeArrowXSpacing;
				ArrowPos.y = StamText.ScreenPos.y;
				Utils.DrawButton(UpgradeArrow, ArrowPos);
				
				ArrowPos.x = AgiText.ScreenPos.x - UpgradeArrowXSpacing;
				ArrowPos.y = AgiText.ScreenPos.y;
				Utils.DrawButton(UpgradeArrow, ArrowPos);
			}
			
			
			foreach (HeroUpgradeButton h in UpgradeButtons)
			{
				// The button is greyed when the hero's level is below the requirement or the cost
				// exceeds available money. It is recomputed each frame because money changes.
				h.Unavailable = (h.Info.RequiredLevel > SelectedHero.Level) || (h.Info.UpgradeCost > Game.Instance.Stats.AvailableMoney);
				Utils.DrawButton(h);
			}
			
			if (SelectedHero.Abilities.Count > 0)
			{
				Utils.DrawButton(AbilitiesBackground);
				Utils.DrawLabel(AbilitiesText);
				foreach (Button b in AbilityButtons)
				{
					Utils.DrawButton(b);	
				}
			}
		}
		base.DrawGui();
	}
	
	public override bool CheckForHover(Vector2 hoverPos)
	{
		if (Utils.CheckForHover(hoverPos, CloseButton))
			return true;
		
		if (Utils.CheckForHover(hoverPos, StrText))
			return true;
		
		if (Utils.CheckForHover(hoverPos, StamText))
			return true;
		
		if (Utils.CheckForHover(hoverPos, AgiText))
			return true;
		
		foreach (Button h in UpgradeButtons)
		{
			if (Utils.CheckForHover(hoverPos, h))
				return true;
		}
		
		// Hovering anywhere on the background counts as handled, so the hover does not pass
		// through the panel.
		if (Utils.CheckForHover(hoverPos, Background))
			return true;
		
		if (SelectedHero.Abilities.Count > 0)
		{
			foreach (Button h in AbilityButtons)
			{
				if (Utils.CheckForHover(hoverPos, h))
					return true;
			}
			
			if (Utils.CheckForHover(hoverPos, AbilitiesBackground))
				return true;
		}
	
		return false;
	}
	
	public override bool CheckClick(Vector2 clickPos)
	{
		if (Utils.CheckForButtonClick(clickPos, CloseButton))
		{
			Hud.CloseHeroScreen();
			return true;
		}
		
		// The arrows are tested only while the hero can upgrade, which matches when DrawGui shows
		// them. Each arrow click spends a point through the hero and refreshes the stat text at
		// once.
		if (SelectedHero.CanUpgrade)
		{
			Rect ArrowPos = UpgradeArrow.ScreenPos;
			
			ArrowPos.x = StrText.ScreenPos.x - UpgradeArrowXSpacing;
			ArrowPos.y = StrText.ScreenPos.y;
			if (Utils.CheckForButtonClick(clickPos, ArrowPos))
			{
				SelectedHero.UpgradeStr();
				UpdateStatsText();
				return true;
			}
	
			ArrowPos.x = StamText.ScreenPos.x - UpgradeArrowXSpacing;
			ArrowPos.y = StamText.ScreenPos.y;
			if (Utils.CheckForButtonClick(clickPos, ArrowPos))
			{
				SelectedHero.UpgradeStam();
				UpdateStatsText();
				return true;
			}
			
			ArrowPos.x = AgiText.ScreenPos.x - UpgradeArrowXSpacing;
			ArrowPos.y = AgiText.ScreenPos.y;
			if (Utils.CheckForButtonClick(clickPos, ArrowPos))
			{
				SelectedHero.UpgradeAgi();
				UpdateStatsText();
				return true;
			}
		}
		
		// Buying a class upgrade closes the screen straight after calling HeroManager.UpgradeHero.
		foreach (HeroUpgradeButton h in UpgradeButtons)
		{
			if (Utils.CheckForButtonClick(clickPos, h))
			{
				HeroManager.Instance.UpgradeHero(SelectedHero, h.Info);
				Hud.CloseHeroScreen();
				return true;
			}
		}
		
		// Clicks on the background are consumed, so they do not reach panels underneath.
		if (Utils.CheckForButtonClick(clickPos, Background))
			return true;
		
		return false;
	}
	
	public void OpenScreen(Hero h)
	{
		SelectedHero = h;
		// The portrait is set only here, so it changes only when a different hero is opened.
		HeroPortrait.Texture = SelectedHero.Stats.Icon;
		UpdateStatsText();
		UpdateUpgrades();
		UpdateAbilities();
	}
	
	protected void UpdateStatsText()
	{
		// StatNames and StatDesc entries 0, 1 and 2 map to strength, stamina and agility. A null
		// or empty entry falls back to the default label or tooltip.
		if (string.IsNullOrEmpty(SelectedHero.StatNames[0]))
			StrText.Text = "Strength: " + SelectedHero.Strength;
		else
			StrText.Text = SelectedHero.StatNames[0] + ": " + SelectedHero.Strength;
		
		if (string.IsNullOrEmpty(SelectedHero.StatNames[1]))
			StamText.Text = "Stamina: " + SelectedHero.Stamina;
		else
			StamText.Text = SelectedHero.StatNames[1] + ": " + SelectedHero.Stamina;
		
		if (string.IsNullOrEmpty(SelectedHero.StatNames[2]))
			AgiText.Text = "Agility: " + SelectedHero.Agility;
		else
			AgiText.Text = SelectedHero.StatNames[2] + ": " + SelectedHero.Agility;
		
		if (string.IsNullOrEmpty(SelectedHero.StatDesc[0]))
			StrText.ToolTip = "Increases hero damage";
		else
			StrText.ToolTip = SelectedHero.StatDesc[0];
		if (string.IsNullOrEmpty(SelectedHero.StatDesc[1]))
			StamText.ToolTip = "Increases hero health";
		else
			StamText.ToolTip = SelectedHero.StatDesc[1];
		
		if (string.IsNullOrEmpty(SelectedHero.StatDesc[2]))
			AgiText.ToolTip = "Increases attack speed and critical strike chance";
		else
			AgiText.ToolTip = SelectedHero.StatDesc[2];
		
		
		StatsText.Text = "Damage:" + SelectedHero.Damage + "\n";
		// Attack speed is printed with two decimals, so 1.5 shows as "1.50". The other values use
		// their default string form.
		StatsText.Text += "Speed: " + string.Format("{0:0.00}", SelectedHero.AttackSpeed) + "\n";
		StatsText.Text += "Range: " + SelectedHero.AttackRange + "\n";
		StatsText.Text += "Crit %: " + SelectedHero.CritChance + "\n";
		StatsText.Text += "Crit Bonus: " + SelectedHero.CritBonusDamage;
		
	}
	
	protected void UpdateUpgrades()
	{
		// A fresh list is assigned before the null check, so a hero with no upgrade info ends with
		// no upgrade buttons rather than the previous hero's.
		UpgradeButtons = new List<HeroUpgradeButton>();
		
		HeroUpgradeInfo heroUp = HeroManager.Instance.GetHeroUpgrades(SelectedHero);
		if (heroUp == null) return;
		
		int i=0;
		foreach (HeroUpgradeEntry u in heroUp.Upgrades)
		{
			// Locked entries are skipped without advancing i, so the shown buttons sit side by
			// side. The second one shown is UpgradeSpacer to the right of the template.
			if (u.Locked)
				continue;
		
			HeroUpgradeButton upButton = new HeroUpgradeButton();
			upButton.ScreenPos = UpgradeButton.ScreenPos;
			upButton.DrawBorder = UpgradeButton.DrawBorder;
			upButton.ScreenPos.x += i * UpgradeSpacer;
			upButton.Texture = u.UpgradeType.Stats.Icon;
			upButton.Text = string.Empty;
			upButton.ToolTip = "Upgrade to " + u.UpgradeType.Stats.Name + "\nRequired Level: " + (u.RequiredLevel + "\n$" + u.UpgradeCost);
			upButton.Info = u;
			i++;
			UpgradeButtons.Add(upButton);
		}
	}
	
	protected void UpdateAbilities()
	{
		// The list is cleared and refilled in place. Each ability copies the template button and
		// moves down by AbilityButtonYSpacer per index.
		AbilityButtons.Clear();
		
		int i = 0;
		foreach (BaseAbility u in SelectedHero.Abilities)
		{
			Button b = AbilitiesButton.ShallowCopy();
			b.Texture = u.Icon;
			b.ToolTip = u.Name + "\n" + u.Desc;
			b.ScreenPos.y += i * AbilityButtonYSpacer;
			AbilityButtons.Add(b);
			i++;
		}
	}
}
