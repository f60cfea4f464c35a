/*
 * Unlocks the assigned hero type, then destroys this upgrade's own GameObject.
 */
using UnityEngine;
public class BuildingHeroUnlockUpgrade: BuildingUpgrade {
	public Hero UnlockType;

	public override void OnUpgrade(BaseBuilding target) {
		HeroManager.Instance.UnlockHeroUpgrade(UnlockType);
		GameObject.Destroy(this.gameObject);
	}
}
