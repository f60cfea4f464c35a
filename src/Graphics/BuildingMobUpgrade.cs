/*
 * Building upgrade type whose Unity Start and Update hooks do nothing.
 */
using UnityEngine;
public class BuildingMobUpgrade : BuildingUpgrade {
	private void Start () {
	
	}

	private void Update () {
	
	}
}
