/*
 * Unlocks the assigned enemy type, then destroys this upgrade's own GameObject.
 */
using UnityEngine;
public class BuildingMobUnlockUpgrade : BuildingUpgrade {
	public BaseEnemy UnlockType;

	public override void OnUpgrade(BaseBuilding target) {
		MonsterManager.Instance.UnlockMonsterType(UnlockType);
		GameObject.Destroy(this.gameObject);
	}
}
