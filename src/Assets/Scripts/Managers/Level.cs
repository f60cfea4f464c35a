/*
 * Holds a level's camera position, name and entrance point.
 */
using UnityEngine;


public class Level : MonoBehaviour 
{
	public Transform CameraPos;
	public string Name;
	public Transform Entrance;
}
