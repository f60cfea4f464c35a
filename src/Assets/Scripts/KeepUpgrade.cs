using UnityEngine;

//   A custom keep upgrade that applies none of the regular bonus stats, it just raises the number of available heroes.

public class KeepUpgrade : BuildingUpgrade 
{
	public override void OnUpgrade( BaseBuilding target)
	{
		// Runs once per rank, including ranks replayed by BaseBuilding.Load.
		HeroManager.Instance.AvailableHeroes += 1;
	}
}
