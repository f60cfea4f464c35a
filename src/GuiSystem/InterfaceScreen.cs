/*
 * Base for GUI panels: by default clicks and hovers go unhandled, and drawing and closing do
 * nothing until overridden.
 */
using UnityEngine;
using System.Collections.Generic;

public class InterfaceScreen : MonoBehaviour {
	
	public bool IsActive = false;
	
	public List<Button> GuiButtons = new List<Button>();
	
	public virtual bool CheckClick(Vector2 clickPos)
	{
		return false;
	}
	
	public virtual void DrawGui()
	{
	}
	
	public virtual bool CheckForHover(Vector2 hoverPos)
	{
		return false;
	}
	
	public virtual void Close() { }
}
