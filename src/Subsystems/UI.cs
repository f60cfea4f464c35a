/*
 * Component that holds the scene's HUD reference.
 */
using UnityEngine;
public class UI: MonoBehaviour {
	public HUD Hud;
}
