/*
 * Raises the mob spawn weight limit by IncreaseAmount, then destroys this upgrade object.
 */
using UnityEngine;
public class BuildingUpgradeMobSpawnLimit : BuildingUpgrade {
	public float IncreaseAmount = 1.0f; 

	public override void OnUpgrade(BaseBuilding target) {
		MonsterManager.Instance.IncreaseSpawnWeightLimit(IncreaseAmount);
		GameObject.Destroy(this.gameObject);
	}
}
