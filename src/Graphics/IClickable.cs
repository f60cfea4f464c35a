/*
 * Contract for things that react to a click at a mouse position.
 */
using UnityEngine;
public interface IClickable {
	bool OnClick(Vector2 mousePos);
}
