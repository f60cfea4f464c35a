/*
 * Shows the active level's name and a button that switches between the city and wilds views
 * through LevelManager.ToggleView.
 */
using UnityEngine;

public class LevelHUD : InterfaceScreen {
	
	public LevelManager myLevel;
		
	public Button CamSwitchButton;
	
	public Level currentLevel;
	
	public Button LevelInfo;
	
	// Use this for initialization
	public void Start () {
		myLevel = LevelManager.Instance;
	}
	
	public override void DrawGui()
	{
		LevelInfo.Text = myLevel.ActiveLevel.Name;
		Utils.DrawButton(LevelInfo);
		
		// The label names the view that the button switches to.
		CamSwitchButton.Text = myLevel.ViewingBase ? "View Wilds" : "View City";
		CamSwitchButton.ToolTip = myLevel.ViewingBase ? "Switch view to the wilds" : "Switch view to your city";
		Utils.DrawButton(CamSwitchButton);
	}
	
	public override bool CheckForHover(Vector2 hoverPos)
	{
		if (Utils.CheckForHover(hoverPos, CamSwitchButton))
			return true;
		return false;
	}
	
	public override bool CheckClick(Vector2 clickPos)
	{
		if (Utils.CheckForButtonClick(clickPos, CamSwitchButton))
			myLevel.ToggleView();

		// Returns false even after toggling, so HUD keeps testing later buttons for the same
		// click.
		return false;
	}
}
