/*
 * Shows a grid of achievement icons built from AchievementManager's list, with a background, close
 * button and description label. Start caches the HUD, builds the buttons and subscribes to
 * Game.OnAchievementUpdate so the grid is rebuilt whenever achievements change.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementScreen : InterfaceScreen 
{
public Button Background;
public Button CloseButton;
public Button AchievementButton;
public List<Button> AchievementButtons;
public Button AchievementDescription;


public int ButtonsPerRow = 5;

public float buttonSpaceX = .01f;
public float buttonSpaceY = .01f;
	
	protected AchievementHUD hud;

public void Start()
{
	hud = AchievementManager.Instance.Hud;
	UpdateAchievementButtons();
	Game.OnAchievementUpdate += UpdateAchievementButtons;
}

public override void DrawGui()
{
	Utils.DrawButton( Background);
	Utils.DrawButton(CloseButton);
	Utils.DrawLabel(AchievementDescription);
	
    foreach ( Button b in AchievementButtons)
		Utils.DrawButton(b);
}

protected void UpdateAchievementButtons()
{
	// The list is rebuilt from scratch each time, so no old buttons remain.
	AchievementButtons = new List<Button>();
	
	int i = 0;
	foreach( Achievement a in AchievementManager.Instance.Achievements)
	{
		// Each icon copies the template; unearned achievements are marked unavailable.
		Button button = AchievementButton.ShallowCopy();
		button.Texture = a.Icon;
		button.ToolTip = a.Description;
		button.Unavailable = !a.Earned;
		
		// Grid position comes from the index: with 5 per row, index 7 lands in column 2, row 1,
		// shifted by 2 * buttonSpaceX and 1 * buttonSpaceY.
		button.ScreenPos.x += (i % ButtonsPerRow) * buttonSpaceX;
		button.ScreenPos.y += (i / ButtonsPerRow ) * buttonSpaceY;
		
		AchievementButtons.Add(button);
		i ++;
	}
	
}	
	
public override bool CheckClick(Vector2 clickPos)
{
	// Closing only clears the HUD flag; the click is reported as handled only if it also lies on
	// the background.
	if (Utils.CheckForButtonClick(clickPos, CloseButton))
		hud.DrawAchievementScreen = false;
	
	if (Utils.CheckForButtonClick(clickPos,Background))
		return true;
	
	return false;
}

public override bool CheckForHover( Vector2 hoverPos)
{
	// Icons are tested before the background so their hover wins.
	foreach ( Button b in AchievementButtons)
	{
		if (Utils.CheckForHover(hoverPos,b))
			return true;
	}
	
	if (Utils.CheckForHover(hoverPos, Background))
		return true;
	
	return false;
}


}
