/*
 * Per-type building settings that BaseBuilding reads for income, production speed and cost growth.
 */
using UnityEngine;

[System.Serializable]
public class BaseBuildingStats
{
	public Texture2D Icon;
	public string Name;
	public string Desc;
	public float BaseProductionSpeed = 3f;
	public float BaseMoney = 10f;
	public int BaseCost = 10;
	public float expFactor = 1.8f;
}
