/*
 * Destroys its own game object LifeSpan seconds after it starts.
 */
using UnityEngine;

public class AutoDestruct : MonoBehaviour 
{
public float LifeSpan = 1.0f;

private void Start ()
{
	Destroy(gameObject,LifeSpan);
}
	
}
