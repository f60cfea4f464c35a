/*
 * Draws one portrait button per hero in a vertical column, a recruit slot after the last hero when
 * one is available, a raid toggle, and the hero detail screen while it is open. GuiButtons are
 * reused by position. Drawing, clicking and hovering each recompute the same positions, so hit
 * areas match what is drawn.
 */
using UnityEngine;

public class HeroHUD : InterfaceScreen {
	
	private HeroManager Manager;
	public Texture2D AddHeroTexture;
	
	public Button LevelUpButton;
	
	public HeroScreen heroScreen;
	public bool DrawHeroScreen;
	
	public Rect HeroArea;
	public Button FarmButton;
	public float HeroXSpace = 0.05f;
	
	// Use this for initialization
	public void Start () {
		Manager = HeroManager.Instance;
		// Adds one reusable button per hero slot. Index i serves the hero at position i, and the
		// recruit slot takes the index just after the last hero.
		for (int i=0; i<HeroManager.MaxHeroes; i++)
			GuiButtons.Add(new Button());
	}
	
	public override void DrawGui()
	{
		int i=0;
		foreach (Hero h in Manager.Heroes)
		{
			Button b = GuiButtons[i]; 
			b.ScreenPos = HeroArea;
			// Rows step down by HeroXSpace, so the third hero (i = 2) sits 2 * HeroXSpace below
			// HeroArea.
			b.ScreenPos.y += HeroXSpace * i;
			b.Texture = h.Stats.Icon;
			Utils.DrawHeroButton(b, h);
			
			if (h.CanUpgrade)
			{
				// One shared level-up overlay is moved onto each hero's button before it is drawn,
				// so a single Button serves every hero that can upgrade.
				LevelUpButton.ScreenPos.x = b.ScreenPos.x;
				LevelUpButton.ScreenPos.y = b.ScreenPos.y;
				LevelUpButton.ScreenPos.width = b.ScreenPos.width;
				Utils.DrawButton(LevelUpButton);
				LevelUpButton.ScreenPos.x += 0.001f;
			}
			i++;
		}
	
		if (Manager.HeroAvailable)
		{
			Button b = GuiButtons[i]; 
			b.ScreenPos = HeroArea;
			b.ScreenPos.y += HeroXSpace * i;
			b.Texture = AddHeroTexture;
			Utils.DrawHeroButton(b, null);
		}
		
		
		if (DrawHeroScreen)
		{
			heroScreen.DrawGui();
		}
		
		if (Manager.Heroes.Count > 0)
		{
			FarmButton.Text = LevelManager.Instance.Farming ? "Go to City" : " Go Raiding";
			FarmButton.ToolTip = LevelManager.Instance.Farming ? "Return heroes to your city" : "Sends heroes out to attack monsters";
			Utils.DrawButton(FarmButton);
		}
	}
	
	public override bool CheckClick(Vector2 clickPos)
	{
		if (DrawHeroScreen && heroScreen.CheckClick(clickPos))
			return true;
		
		int i=0;
		foreach (Hero h in Manager.Heroes)
		{
			Button b = GuiButtons[i]; 
			b.ScreenPos = HeroArea;
			b.ScreenPos.y += HeroXSpace * i;
		
			if (Utils.CheckForButtonClick(clickPos, b))
			{
				OpenHeroScreen(h);
				return true;				
			}
			i++;
		}
		
		
		// The recruit slot responds only when the hero cost is affordable. Otherwise the click
		// falls through to the raid toggle test.
		if (Manager.HeroAvailable && Manager.HeroCost <= Game.Instance.Stats.AvailableMoney)
		{
			Button b = GuiButtons[i]; 
			b.ScreenPos = HeroArea;
			b.ScreenPos.y += HeroXSpace * i;
			
			if (Utils.CheckForButtonClick(clickPos, b))
			{
				HeroManager.Instance.AddHero();
				return true;				
			}
		}
		
		if ((Manager.Heroes.Count > 0) && Utils.CheckForButtonClick(clickPos, FarmButton))
		{
			Manager.ToggleFarm();
			return true;
		}
		
		return false;
	}
	
	public virtual void OpenHeroScreen(Hero hero)
	{
		heroScreen.OpenScreen(hero);
		DrawHeroScreen = true;
	}
	
	public void CloseHeroScreen()
	{
		DrawHeroScreen = false;
	}
	
	public override bool CheckForHover(Vector2 hoverPos)
	{
		if (DrawHeroScreen && heroScreen.CheckForHover(hoverPos))
			return true;
		
		int i=0;
		foreach (Hero h in Manager.Heroes)
		{
			Button b = GuiButtons[i]; 
			b.ScreenPos = HeroArea;
			b.ScreenPos.y += HeroXSpace * i;
			// "{0:#}" rounds health to a whole number, so 37.6 with MaxHealth 100 gives "Health:
			// 38/100". A health of exactly 0 prints as an empty string.
			b.ToolTip = "Health: " + string.Format("{0:#}", h.Health) + "/" + h.MaxHealth;
			if (Utils.CheckForHover(hoverPos, b))
				return true;
			i++;
		}
		
		if (Manager.HeroAvailable)
		{
			Button b = GuiButtons[i]; 
			b.ScreenPos = HeroArea;
			b.ScreenPos.y += HeroXSpace * i;
		
			b.ToolTip = "Recruit New Hero\n$" + (Manager.HeroCost);
			if (Utils.CheckForHover(hoverPos, b))
				return true;
		}
		
		if ((Manager.Heroes.Count > 0) && Utils.CheckForHover(hoverPos, FarmButton))
		{
			return true;
		}
		return false;
	}
	
	public override void Close()
	{
		DrawHeroScreen = false;	
	}
}
