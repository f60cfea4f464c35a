/*
 * Draws one row per building while the base is being viewed: icon, info label, divider, buy and
 * buy-max buttons, and a production bar for owned buildings. Start creates a set of buttons per
 * building type, then UpdateButtons lays them out and fills their text; it runs again on
 * Game.OnBuildingUpdate and after the building screen handles a click. Clicking an owned
 * building's icon opens or closes a BuildingScreen placed beside that row. Rows are matched by
 * position between Manager.Buildings and the button lists.
 */
using UnityEngine;

using System.Collections.Generic;

public class BuildingHUD : InterfaceScreen 
{
	public Button LevelUpButton;
	public Button BuyButton;
	public Button BuyMaxButton;
	
	public Button DividerButton;
	public Button XPBack;
	public Button XPBar;
	
	public Rect BuildingArea;
	
	public BaseBuilding House;
	public Transform HousePosition;
	public Button Background;
	
	protected List<Button> BuyButtons = new List<Button>();
	protected List<Button> BuyMaxButtons = new List<Button>();
	
	protected List<Button> InfoButtons = new List<Button>();
	protected List<Button> DividerButtons = new List<Button>();
	
	protected List<Button> XPBacks = new List<Button> ();
	protected List<Button> XPBars = new List<Button> ();
	
	private BuildingManager Manager;
	
	public float BuildingXSpace = 0.05f;

	public BuildingScreen buildingScreen;
	
	public bool DrawBuildingScreen;
	
	
	public void Start()
	{
		Manager  = BuildingManager.Instance;
		
		// Every list gets one entry per building type; the draw and click loops index them by
		// position in Manager.Buildings, so that list must not be longer than BuildingTypes.
		for (int i = 0; i < Manager.BuildingTypes.Count ; i ++)
		{
			// Icon and info buttons start blank and are filled by UpdateButtons; the rest copy
			// templates to keep their size and look.
			GuiButtons.Add(new Button());
			BuyButtons.Add(BuyButton.ShallowCopy());
			BuyMaxButtons.Add(BuyMaxButton.ShallowCopy());
			InfoButtons.Add(new Button());
			DividerButtons.Add(DividerButton.ShallowCopy());
			XPBacks.Add(XPBack.ShallowCopy() );
			XPBars.Add(XPBar.ShallowCopy() );
		
		}
		
		UpdateButtons();
		Game.OnBuildingUpdate += OnBuildingUpdate;
	}
	
	public void OnBuildingUpdate()
	{
		UpdateButtons();
	}
	
	public BaseBuilding SpawnHouse()
	{
		return (BaseBuilding)Instantiate(House,HousePosition.position,Quaternion.identity);
	}
	
	public override void DrawGui()
	{
		if ( !LevelManager.Instance.ViewingBase)
			return;
		
		Utils.DrawButton(Background);
	
		int i = 0;
		
		foreach( BaseBuilding building in Manager.Buildings)
		{
			Utils.DrawBuildingButton( GuiButtons[i],  building);
			Utils.DrawLabel(InfoButtons[i]);
			Utils.DrawButton(DividerButtons[i]);
			// Availability is refreshed every frame, so buy buttons grey out as soon as money runs
			// short.
			BuyButtons[i].Unavailable = !building.CanAfford;
			BuyMaxButtons[i].Unavailable = !building.CanAfford;
			
			Utils.DrawButton(BuyButtons[i]);
			Utils.DrawButton(BuyMaxButtons[i]);
			
			if (building.Count > 0)
			{
				Utils.DrawButton(XPBacks[i]);

				Rect r = XPBars[i].ScreenPos;
				
				// The bar shrinks as production advances: at ProductionPercentage 0.25 its width
				// is 75% of the full bar.
				r.width =(1f - building.ProductionPercentage) * XPBars[i].ScreenPos.width;
				
				Utils.DrawButton(XPBars[i],r);
			}
			i ++;  
		}

		if (DrawBuildingScreen)
			buildingScreen.DrawGui();
	
	}
	
	public override bool CheckForHover(Vector2 hoverPos)
	{
		
		// While the base isn't viewed, the HUD neither draws nor takes hover or clicks.
		if ( !LevelManager.Instance.ViewingBase)
			return false;
		
		int i = 0;
		foreach (Button b in GuiButtons )
		{
			if (Utils.CheckForHover(hoverPos,b))
				return true;
			
			if (Utils.CheckForHover(hoverPos,BuyButtons[i]))
				return true;
			
			if (Utils.CheckForHover(hoverPos,BuyMaxButtons[i]))
				return true;

			
			i ++;  
		}
		
		if (Utils.CheckForHover(hoverPos,Background))
			return true;
		
		if ( DrawBuildingScreen )
			return buildingScreen.CheckForHover(hoverPos);
		
		return false;
	}
	
	public override bool CheckClick(Vector2 clickPos)
	{
		
		if ( !LevelManager.Instance.ViewingBase)
			return false;
		
		int i = 0;
		
		foreach (BaseBuilding building in Manager.Buildings)
		{
			// Only owned buildings open the screen; clicking the building whose screen is already
			// open closes it.
			if ( building.Count > 0 &&  Utils.CheckForButtonClick(clickPos,GuiButtons[i] ))
			{
					if (DrawBuildingScreen && buildingScreen.SelectedBuilding == building )
						CloseBuildingScreen();
					else
					{
						// The screen is shifted down by the same spacing as the rows, so it lines
						// up with row i.
						SetBuildScreenOffset(0,BuildingXSpace * i);
						OpenBuildingScreen( building ); 
					}
					return true;  
			}
			
			
			// buy buttons usually update the building manager stuff		
			if (building.CanAfford )
			{
				if ( Utils.CheckForButtonClick(clickPos,BuyButtons[i] ))
				{
					Manager.BuyBuilding( building );
					return true;
				}
				
				if ( Utils.CheckForButtonClick(clickPos,BuyMaxButtons[i] ))
				{
					Manager.BuyMaxBuilding( building );
					return true;
				}
			}
			
			i ++;  
		}
		
		// The building screen may change building stats, so the rows are refreshed after it
		// handles a click.
		if ( DrawBuildingScreen && buildingScreen.CheckClick(clickPos))
		{
			UpdateButtons();
			return true;
		}
		
	// A click on the background counts as handled even when it hits no button.
	return Utils.CheckForButtonClick(clickPos,Background);
	}

	protected void UpdateButtons()
	{
		
		int i = 0;
		
		foreach( BaseBuilding building in Manager.Buildings)
		{	Button b = GuiButtons[i];
			b.ScreenPos = BuildingArea;
			// Rows stack by BuildingXSpace per index: with the default 0.05, row 2 sits 0.1 below
			// BuildingArea's y.
			b.ScreenPos.y +=  BuildingXSpace * i; 
			
			b.Texture = building.stats.Icon;
			
			b.ToolTip = building.stats.Name + "\n" + building.stats.Desc +"\n" + string.Format("{0:0.00}",building.ProductionAmountPerBuilding) 
				+ " every " + string.Format("{0:0.00}",building.ProductionTime) + " seconds per building";

			Button infoButton = InfoButtons[i];
			
			// The rate line is ProductionAmount divided by ProductionTime with two decimals, e.g.
			// 10 every 4 seconds shows 2.50.
			infoButton.Text = building.stats.Name 
				+ "\nx" + building.Count 
				+ "\n$" + string.Format("{0:0.00}",building.ProductionAmount / building.ProductionTime)
				+ " $/s ";
			
			infoButton.ScreenPos = b.ScreenPos;
			// The info label begins just past the icon, at 1.05 icon widths.
			infoButton.ScreenPos.x +=  b.ScreenPos.width * 1.05f;
			
			infoButton.ScreenPos.width = 0.2f;
			infoButton.ScreenPos.height = 0.2f;
			
			Button xpBack = XPBacks[i];
			xpBack.ScreenPos.y = b.ScreenPos.y + 0.09f;
			// The same local is reused so the bar and its background share one y.
			xpBack = XPBars[i];
			xpBack.ScreenPos.y = b.ScreenPos.y + 0.09f;
			
			Button dividerButton = DividerButtons[i];
			dividerButton.ScreenPos.y = b.ScreenPos.y + 0.1f;
			
			// the buildings change each time because their amounts increase
			Button buyButton =  BuyButtons[i];
			buyButton.ToolTip = "$" + building.CurrentCost;
			buyButton.ScreenPos.y =  b.ScreenPos.y;
			buyButton.ScreenPos.x =  b.ScreenPos.x + .123f;
			
			buyButton =  BuyMaxButtons[i];
			// Buy-max sits 0.03 below the buy button in the same column.
			buyButton.ScreenPos.y =  b.ScreenPos.y + 0.03f;
			buyButton.ScreenPos.x =  b.ScreenPos.x + .123f;
			
			i ++;  
		}
	}


protected void SetBuildScreenOffset( float x, float y)
{
	
buildingScreen.SetDrawOffset(x,y);
}


protected void OpenBuildingScreen( BaseBuilding b)
{
	// The screen gets its building before the flag is set, so the first draw already has it.
	buildingScreen.OpenScreen(b);
	
	DrawBuildingScreen = true;
}
	
public void CloseBuildingScreen()
{
	DrawBuildingScreen = false;
}
	
}
