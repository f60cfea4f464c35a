/*
 * A clickable, hoverable UI element whose ScreenPos is stored as fractions of the screen.
 * Utils.ConvertToScreen turns it into pixels. Its tooltip timer grows with each hover tick and
 * reports ready once it passes Utils.TooltipTime.
 */
using UnityEngine;
[System.Serializable]
public class Button : IHoverable {
	public string Text = "Button";
	public Rect ScreenPos;
	public Texture2D Texture;
	public Texture2D DisabledTexture;
	public string Function;
	public string ToolTip = "Nothing to see here!";
	public float tooltipTimer;
	public bool DrawBorder;
	public bool Unavailable;

	/// <summary>
	/// MemberwiseClone copies fields, so the copy shares the same Texture objects.
	/// </summary>
	public Button ShallowCopy() {
		return (Button)this.MemberwiseClone();
	}

	public virtual string GetToolTip() {
		return ToolTip;
	}

	/// <summary>
	/// With TooltipTime at 1.25, hovering for 1.3 seconds in total returns true.
	/// </summary>
	public virtual bool CalcDisplayTooltip(float dTime) {
		tooltipTimer += dTime;
		if(tooltipTimer > Utils.TooltipTime) {
			return true;
		}
		return false;
	}

	public virtual void ResetHoverTime() {
		tooltipTimer = 0;
	}

	public virtual Rect GetToolTipDrawPos() {
		return ScreenPos;
	}
}
