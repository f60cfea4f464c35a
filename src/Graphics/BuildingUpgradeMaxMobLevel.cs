/*
 * Raises the maximum mob level by one, then destroys this upgrade object.
 */
using UnityEngine;
public class BuildingUpgradeMaxMobLevel: BuildingUpgrade {
	public override void OnUpgrade(BaseBuilding target) {
		MonsterManager.Instance.IncreaseMaxMobLevel(1);
		GameObject.Destroy(this.gameObject);
	}
}
