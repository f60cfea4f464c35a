/*
 * Contract that Utils uses to time, place and show hover tooltips.
 */
using UnityEngine;
public interface IHoverable {
	string GetToolTip();
	bool CalcDisplayTooltip(float deltaTime);
	void ResetHoverTime();
	Rect GetToolTipDrawPos();
}
