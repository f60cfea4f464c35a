/*
 * Rises at FloatRate units per second, turns to match the main camera's rotation each frame, and
 * destroys itself after LifeSpan seconds.
 */
using UnityEngine;

public class Floatie : MonoBehaviour 
{
public float LifeSpan =2f;
public float FloatRate = 10f;

private void Awake()
{
	Destroy(gameObject,LifeSpan);
}

private void Update()
{

	transform.localPosition += Vector3.up * Time.deltaTime * FloatRate;
    transform.rotation =  Camera.main.transform.rotation;  
}
	
}
