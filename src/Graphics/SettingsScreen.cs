/*
 * Draws the settings panel, which shows the current and pending mana shard counts along with close
 * and reset buttons. It also draws a confirmation layer that stays visible while ShowConfirmScreen
 * is set. Reset works in two steps: ResetButton only opens the confirmation, ConfirmYes calls
 * Game.Instance.ResetGame, and ConfirmNo hides the confirmation again. Hover and click checks
 * return true when the position falls on any element of this screen, so the caller can treat that
 * input as handled. The confirmation elements are checked first, so they win over the panel
 * underneath.
 */
using UnityEngine;
public class SettingsScreen: InterfaceScreen {
	public Button ShardLabel; 
	public Button PendingShardLabel;

	public Button Background;
	public Button CloseButton;
	public Button ResetButton;
	public HUD hud;

	protected bool ShowConfirmScreen;
	public Button ConfirmBackground;
	public Button ConfirmYes;
	public Button ConfirmNo;
	public Button ConfirmText;

	public override void DrawGui() {
		// Label texts are rebuilt on every draw, so they always show the latest stats.
		ShardLabel.Text = "Current Mana Shards: " + Game.Instance.Stats.ManaShards;
		PendingShardLabel.Text = "Mana Shards on Reset: " + Game.Instance.Stats.PendingManaShards;

		Utils.DrawButton(Background);
		Utils.DrawButton(CloseButton);
		Utils.DrawButton(ResetButton);

		Utils.DrawLabel(ShardLabel);
		Utils.DrawLabel(PendingShardLabel);

		// The confirmation is drawn last so that it appears on top of the panel.
		if(ShowConfirmScreen) {
			Utils.DrawButton(ConfirmBackground);
			Utils.DrawLabel(ConfirmText);
			Utils.DrawButton(ConfirmYes);
			Utils.DrawButton(ConfirmNo);
		}
	}

	/// <summary>
	/// The order of checks matters because only the first element hit gets its tooltip processed.
	/// </summary>
	public override bool CheckForHover(Vector2 hoverPos) {
		if(ShowConfirmScreen) {
			if(Utils.CheckForHover(hoverPos, ConfirmYes))
				return true;
			if(Utils.CheckForHover(hoverPos, ConfirmNo))
				return true;
			if(Utils.CheckForHover(hoverPos, ConfirmBackground))
				return true;
		}

		if(Utils.CheckForHover(hoverPos, ShardLabel))
			return true;
		if(Utils.CheckForHover(hoverPos, PendingShardLabel))
			return true;
		if(Utils.CheckForHover(hoverPos, CloseButton))
			return true;

		if(Utils.CheckForHover(hoverPos, ResetButton)) {
			// The tooltip is rebuilt on hover so that the pending shard count stays current.
			ResetButton.ToolTip = "Reset your game and gain " + Game.Instance.Stats.PendingManaShards + " mana shards";
			return true;
		}
		// Background is checked last, so it catches any point inside the panel that missed the
		// other elements.
		if(Utils.CheckForHover(hoverPos, Background))
			return true;

		return false;
	}

	public override bool CheckClick(Vector2 clickPos) {
		// A click on ConfirmBackground is consumed here and never reaches the panel buttons
		// beneath it. Clicks outside it still fall through.
		if(ShowConfirmScreen) {
			if(Utils.CheckForButtonClick(clickPos, ConfirmYes)) {
				ResetClicked();
				return true;
			}
			if(Utils.CheckForButtonClick(clickPos, ConfirmNo)) {
				CancelConfirm();
				return true;
			}
			if(Utils.CheckForButtonClick(clickPos, ConfirmBackground))
				return true;
		}

		if(Utils.CheckForButtonClick(clickPos, ResetButton)) {
			ConfirmReset();
			return true;
		}
		if(Utils.CheckForButtonClick(clickPos, CloseButton)) {
			// Closing is done by clearing the HUD flag; this screen keeps no visibility state of
			// its own.
			hud.bDrawSettings = false;
			return true;
		}
		if(Utils.CheckForButtonClick(clickPos, Background))
			return true;

		return false;
	}

	protected void CancelConfirm() {
		ShowConfirmScreen = false;
	}

	protected void ConfirmReset() {
		ShowConfirmScreen = true;
		// The message records the pending shard count at the moment the confirmation opens.
		ConfirmText.Text = "This will reset all your progress, except for Achievements and manashards. You will earn " + Game.Instance.Stats.PendingManaShards + " mana shards on reset";
	}

	protected void ResetClicked() {
		Game.Instance.ResetGame();
		ShowConfirmScreen = false;
	}
}
