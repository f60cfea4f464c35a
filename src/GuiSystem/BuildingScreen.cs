/*
 * Shows the buyable upgrades of one selected building as a column of icon buttons, each with a
 * cost-and-description label, over a background panel. OpenScreen or a building update event
 * rebuilds both lists from the building's upgrades, and drawing and clicking then walk those
 * lists. A draw offset shifts the background and every rebuilt row together.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuildingScreen : InterfaceScreen {
	
	public Button Background;
	
	protected BuildingHUD Hud;
	
	public BaseBuilding SelectedBuilding;
	
	public Button UpgradeButton;
	public Button UpgradeText;
	public float UpgradeOffX = 0.05f;
	public float UpgradeOffY = 0.01f;
	public List<BuildingUpgradeButton> UpgradeButtons;
	
	protected List<Button> UpgradeDescs;
	
	protected float drawOffsetY;
	protected float drawOffsetX;
	
	// Use this for initialization
	public void Start () {
		Hud = BuildingManager.Instance.Hud;
		Game.OnBuildingUpdate += OnBuildingUpdate;
	}
	
	public void OnBuildingUpdate()
	{
		UpdateUpgradeButtons();	
	}
	
	/// <summary>
	/// The old offset is subtracted first, so repeated calls do not stack: going from 0.1 to 0.3
	/// moves the background by 0.2 in total. Upgrade rows pick up the new offset only when they are
	/// next rebuilt.
	/// </summary>
	public void SetDrawOffset(float offX, float offY)
	{
		Background.ScreenPos.x -= drawOffsetX;
		Background.ScreenPos.y -= drawOffsetY;
		
		drawOffsetX = offX;
		drawOffsetY = offY;
		
		Background.ScreenPos.x += drawOffsetX;
		Background.ScreenPos.y += drawOffsetY;
	}
	
	public void OpenScreen(BaseBuilding h)
	{
		SelectedBuilding = h;
		UpdateUpgradeButtons();
	}
	
	public void UpdateUpgradeButtons()
	{
		if (SelectedBuilding == null)
			return;
		
		UpgradeButtons = new List<BuildingUpgradeButton>();
		UpgradeDescs = new List<Button>();
		
		int i = 0;
	
		foreach (BuildingUpgradeInfo u in SelectedBuilding.Upgrades)
		{
			// A row is made only for an upgrade that is available and whose MinCount the
			// building's Count reaches. i counts only the rows shown, so hidden upgrades leave no
			// gaps.
			if ((u.MinCount > SelectedBuilding.Count) || (!u.Available))
				continue;
			
			BuildingUpgradeButton upButton = new BuildingUpgradeButton();
			upButton.ScreenPos = UpgradeButton.ScreenPos;			
			upButton.Texture = u.Icon;
			upButton.ScreenPos.y += (UpgradeOffY*i) + drawOffsetY;
			upButton.ScreenPos.x += drawOffsetX;
			upButton.TargetUpgrade = u;			
			upButton.DrawBorder = UpgradeButton.DrawBorder;
			upButton.Text = string.Empty;
			UpgradeButtons.Add(upButton);
			
			Button upDesc = this.UpgradeText.ShallowCopy();
			upDesc.ScreenPos.y += (UpgradeOffY*i) + drawOffsetY;
			upDesc.ScreenPos.x += drawOffsetX;
			upDesc.Text = "$" + u.Cost + "\n" + u.Desc;
			UpgradeDescs.Add(upDesc);
			i++;
		}
		
		// The panel grows by one spacing for each row past the first: three rows with a spacing of
		// 0.01 give 0.22, and zero or one row give 0.2.
		Background.ScreenPos.height = 0.2f + Mathf.Max(0,  (i-1) * UpgradeOffY);
	}
	
	public override bool CheckForHover(Vector2 hoverPos)
	{
		if (Utils.CheckForHover(hoverPos, Background))
			return true;
		return false;
	}
	
	public override bool CheckClick(Vector2 clickPos)
	{
		foreach (BuildingUpgradeButton b in UpgradeButtons)
		{
			// Money is checked here as well as in DrawGui. After a purchase the lists are rebuilt
			// and the method returns, so one click buys at most one upgrade.
			if ((b.TargetUpgrade.Cost <= Game.Instance.Stats.AvailableMoney) && Utils.CheckForButtonClick(clickPos, b))
			{
				SelectedBuilding.BuyUpgrade(b.TargetUpgrade, false);
				UpdateUpgradeButtons();
				return true;				
			}
		}
		return false;
	}
	
	public override void DrawGui()
	{
		Utils.DrawButton(Background);
		foreach (BuildingUpgradeButton b in UpgradeButtons)
		{
			b.Unavailable = (b.TargetUpgrade.Cost > Game.Instance.Stats.AvailableMoney);
			Utils.DrawButton(b);
		}
		
		foreach (Button b in UpgradeDescs)
		{
			Utils.DrawLabel(b);
		}
	}
}
