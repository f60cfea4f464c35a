/*
 * Draws the achievements toggle button, the achievement screen while it is toggled on, and a timed
 * popup for a newly earned achievement. DoAchievementPopup fills the popup and starts popupTimer,
 * Update counts it down, and the popup is drawn and hoverable only while the timer is positive.
 * Click and hover checks return true when this HUD handled the input.
 */
using UnityEngine;

public class AchievementHUD : InterfaceScreen
{
	protected float PopupTime = 3.0f;
	
	
	public Button AchievementsButton;
	public Button PopupBackground;
	public Button PopupIcon;
	public Button PopupText;
	
	protected float popupTimer;
	
	public bool DrawAchievementScreen; 
	
	public AchievementScreen Screen;
	
	
	
public override void DrawGui()
{
	
	Utils.DrawButton( AchievementsButton);
	
	if (DrawAchievementScreen)
		Screen.DrawGui();
	
	if (popupTimer > 0)
	{
		Utils.DrawButton(PopupBackground);
		Utils.DrawButton(PopupIcon);
		Utils.DrawLabel(PopupText);
	}
}
	
public override bool CheckClick( Vector2 clickPos)
{
		if (Utils.CheckForButtonClick( clickPos,AchievementsButton))
		{
			// The toggle is checked first, so a click on it never reaches the screen.
			DrawAchievementScreen = !DrawAchievementScreen;
			return true;
		}
		
		if (DrawAchievementScreen)
		{
			if ( Screen.CheckClick(clickPos))
			{
				return true;
			}
		}	
	
	return false;
}
	
public override bool CheckForHover( Vector2 hoverPos)
{	
	if (DrawAchievementScreen)
	{
		if ( Screen.CheckForHover(hoverPos))
			return true;
	}
	
	if (popupTimer > 0 &&  Utils.CheckForHover( hoverPos, PopupBackground ) )
		return true;
	
	if (Utils.CheckForHover( hoverPos, AchievementsButton))
		return true;
		
	return false;
}	
	
	public void Update()
	{
		// The timer may end slightly below zero, which is enough to hide the popup.
		if ( popupTimer > 0)
			popupTimer -= Time.deltaTime;
	}
		
	/// <summary>
	/// Restarts the timer, so a second achievement replaces the first popup.
	/// </summary>
	public void DoAchievementPopup( Achievement a )
	{
		PopupIcon.Texture = a.Icon;
		PopupText.Text = "Achievement Earned! \n" + a.Description;
		popupTimer = PopupTime;
		
	}
}
