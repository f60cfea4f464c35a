/*
 * A Button that also carries the building upgrade it stands for.
 */
using UnityEngine;

public class BuildingUpgradeButton : Button
{
	public BuildingUpgradeInfo TargetUpgrade;
}
