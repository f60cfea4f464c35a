/*
 * Static helpers for Unity immediate-mode GUI. All layout rects are fractions of the screen and
 * are scaled to pixels on each call. Hit tests compare a pixel position with the converted rect.
 * Hover tooltips go through a shared static hoverItem: each hover check asks the item whether its
 * timer has passed TooltipTime and draws the tooltip beside the cursor once it has.
 */
using UnityEngine;
public class Utils {
	public static float MoveRangeMult = 0.9f;
	/// <summary>
	/// Number of seconds an item must be hovered before its tooltip appears.
	/// </summary>
	public static float TooltipTime = 1.25f;
	/// <summary>
	/// Number of characters used to measure tooltip width; longer text wraps onto more lines.
	/// </summary>
	public static int MaxToolTipSize = 32;

	/// <summary>
	/// The item hovered most recently. When a different item is hovered, this one's timer is reset.
	/// </summary>
	protected static IHoverable hoverItem;

	/// <summary>
	/// The button's ScreenPos x and y act as an offset from the actor's on-screen point. The y
	/// value is flipped because world-to-screen points count from the bottom. With a 600-pixel-high
	/// screen and pos.y of 100, the base y is 500.
	/// </summary>
	public static void DrawIndicator(BaseActor c, Button b) {
		Vector2 pos = Camera.main.WorldToScreenPoint(c.transform.position);

		Rect r = ConvertToScreen(b.ScreenPos);
		r.x += pos.x;
		r.y += Screen.height - pos.y;

		if(b.Texture != null)
			GUI.DrawTexture(r, b.Texture);
	}

	public static void DrawHeroButton(Button b, Hero h) {
		Rect r = Utils.ConvertToScreen(b.ScreenPos);
		GUI.DrawTexture(r, b.Texture);

		// The red overlay covers the missing-health part of the icon, measured from the bottom. At
		// percent 0.75 it starts three quarters of the way down and fills the last quarter.
		if(h != null && h.Health < h.MaxHealth) {
			Color c = GUI.color;
			GUI.color = Globals.Instance.TranslucentColor;
			float percent = h.Health / h.MaxHealth;
			Rect bar = Utils.ConvertToScreen(new Rect(b.ScreenPos.x, b.ScreenPos.y + b.ScreenPos.height * percent, b.ScreenPos.width, b.ScreenPos.height * (1.0f - percent)));
			GUI.DrawTexture(bar, Globals.Instance.RedBar);
			// The GUI colour is restored so that the translucent tint does not affect later
			// drawing.
			GUI.color = c;
		}
		GUI.DrawTexture(r, Globals.Instance.NormalIconBorder);
	}

	public static void DrawBuildingButton(Button b, BaseBuilding building) {
		Rect r = Utils.ConvertToScreen(b.ScreenPos);
		GUI.DrawTexture(r, b.Texture);
		// The normal border is drawn after the upgrade border, so it sits on top.
		if(building.UpgradeAvailable)
			GUI.DrawTexture(r, Globals.Instance.UpgradeAvailableBorder);
		GUI.DrawTexture(r, Globals.Instance.NormalIconBorder);
	}

	public static bool CheckForButtonClick(Vector2 clickPos, Button b) {
		return CheckForButtonClick(clickPos, b.ScreenPos);
	}

	public static bool CheckForButtonClick(Vector2 clickPos, Rect drawPos) {
		if(Utils.ConvertToScreen(drawPos).Contains(clickPos)) {
			return true;
		}
		return false;
	}

	public static Rect ConvertToScreen(Rect r) {
		// On an 800x600 screen, x 0.5 and width 0.1 become 400 and 80 pixels.
		return new Rect(r.x * Screen.width, r.y * Screen.height, r.width * Screen.width, r.height * Screen.height);
	}

	public static void CalcToolTip(Vector2 drawPos, IHoverable c) {
		// Only the current item's timer keeps growing. Moving to another item resets the previous
		// one to zero.
		if(c != hoverItem) {
			if(hoverItem != null)
				hoverItem.ResetHoverTime();
			hoverItem = c;
		}
		if(c.CalcDisplayTooltip(Time.deltaTime)) {
			DisplayToolTip(drawPos, c.GetToolTip());
		}
	}

	public static void DisplayToolTip(Vector2 drawPos, string toolTip) {
		Rect r;
		r = new Rect();
		// Width is measured from the first MaxToolTipSize characters, plus 1% padding. Height is
		// then measured for the full text at that width.
		r.width = 1.01f * GUI.skin.textArea.CalcSize(new GUIContent(toolTip.Substring(0, Mathf.Min(Utils.MaxToolTipSize, toolTip.Length)))).x;
		r.height = GUI.skin.textArea.CalcHeight(new GUIContent(toolTip), r.width);
		r.x = drawPos.x;
		r.y = drawPos.y;

		// The box flips left if it would run off the right edge. Otherwise it shifts right by 2.5%
		// of the screen width to clear the cursor.
		if(r.x + r.width > Screen.width) {
			r.x -= r.width;
		} else {
			r.x += Screen.width * 0.025f;
		}
		// The box flips above the point if it would run past the bottom edge.
		if(r.y + r.height > Screen.height) {
			r.y -= r.height;
		}
		GUI.TextArea(r, toolTip);
	}

	public static bool CheckForHover(Vector2 hoverPos, IHoverable h) {
		return CheckForHover(hoverPos, ConvertToScreen(h.GetToolTipDrawPos()), h);
	}
	public static bool CheckForHover(Vector2 hoverPos, Rect screenPos, IHoverable h) {
		// Returns true whenever the point is inside the rect, but tooltip timing only runs for a
		// non-empty tooltip.
		if(screenPos.Contains(hoverPos)) {
			if(!string.IsNullOrEmpty(h.GetToolTip()))
				CalcToolTip(hoverPos, h);
			return true;
		}
		return false;
	}

	public static void DrawButton(Button b) {
		Utils.DrawButton(b, b.ScreenPos);
	}
	public static void DrawButton(Button b, Rect drawPos) {
		Rect r = ConvertToScreen(drawPos);
		Color origColor = GUI.color;
		// The disabled tint applies only to the texture. The colour is restored before the text is
		// drawn.
		if(b.Unavailable) {
			GUI.color = Globals.Instance.DisabledColor;
		}
		if(b.Texture != null)
			GUI.DrawTexture(r, b.Texture);
		GUI.color = origColor;
		if(!string.IsNullOrEmpty(b.Text)) {
			GUIStyle middleAlign = new GUIStyle(GUI.skin.label);
			middleAlign.alignment = TextAnchor.MiddleCenter;
			GUI.Label(r, b.Text, middleAlign);
		}
		// Unavailable buttons get the locked border instead of the normal one.
		if(b.DrawBorder) {
			if(b.Unavailable)
				GUI.DrawTexture(r, Globals.Instance.LockedIconBorder);
			else
				GUI.DrawTexture(r, Globals.Instance.NormalIconBorder);
		}
	}

	/// <summary>
	/// Draws only the text, with no texture or border.
	/// </summary>
	public static void DrawLabel(Button b) {
		Rect r = ConvertToScreen(b.ScreenPos);
		GUI.Label(r, b.Text);
	}

	public static void SpawnFloatie(Vector3 spawnPos, GameObject floatieType, string floatieText, Color floatieColor) {
		// Text and colour are set only if the spawned prefab has a TextMesh. Otherwise the object
		// is left as it was spawned.
		GameObject floatie = (GameObject)GameObject.Instantiate(floatieType, spawnPos, Quaternion.identity);
		TextMesh text = floatie.GetComponent<TextMesh>();
		if(text) {
			text.text = floatieText;
			// The colour is set on the renderer's material.
			text.GetComponent<Renderer>().material.color = floatieColor;
		}
	}
}
