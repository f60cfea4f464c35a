/*
 * Draws a fixed "Coming soon!" label in the lower middle of the screen.
 */
using UnityEngine;

public class ComingSoon : MonoBehaviour {

	public void OnGUI()	{
		GUI.Label(new Rect(Screen.width * 0.5f, Screen.height * 0.75f, Screen.width, Screen.height), "Coming soon!");
	}
}
