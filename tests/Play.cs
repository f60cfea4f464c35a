// Drives the example's scene as a player does: clicks on what the last frame drew, time passing.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Every test drives the same scene and the shared Instance singletons, so tests are run one at a
/// time.
/// </summary>
static class Play
{
	// A fresh start on the scene the example builds; prefs null keeps PlayerPrefs in memory.
	public static void Start(string prefs = null)
	{
		Program.Start(prefs);
	}

	public static string NewPrefsFile()
	{
		string path = Path.Combine(Path.GetTempPath(), "idle-test-" + Guid.NewGuid() + ".txt");
		// The unique path is cleared so the first start finds no save.
		File.Delete(path);
		return path;
	}

	public static void Wait(float seconds) { Program.Wait(seconds); }

	public static Drawing[] All(string textOrTexture)
	{
		// Only the last drawn frame is searched, so anything new needs a Wait before it can be
		// found.
		return StandIn.LastFrame.Where(d => d.Text == textOrTexture || d.Texture == textOrTexture).ToArray();
	}

	public static bool Shows(string textOrTexture) { return All(textOrTexture).Length > 0; }

	public static void Click(string textOrTexture, int nth = 0)
	{
		Drawing[] found = All(textOrTexture);
		Assert.True(found.Length > nth, "not on screen: " + textOrTexture);
		Rect r = found[nth].Rect;
		// Clicks the centre of the drawn rect.
		Click(r.x + r.width / 2, r.y + r.height / 2);
	}

	public static void Click(float x, float y) { Program.Click(x, y); }

	public static long Money
	{
		get { return Game.Instance.Stats.AvailableMoney; }
		set { Game.Instance.Stats.AvailableMoney = value; }
	}

	public static BaseBuilding Building(string name)
	{
		return BuildingManager.Instance.Buildings.First(b => b.stats.Name == name);
	}

	// Buys buildings with the Buy button until count are owned, paying for them.
	public static void Own(string name, int count)
	{
		// Keep's Buy button is drawn first; any other building uses the second one.
		int nth = name == "Keep" ? 0 : 1;
		for (int tries = 0; Building(name).Count < count; tries++)
		{
			// A cap on tries so a building that never gets cheaper fails the test instead of
			// looping forever.
			Assert.True(tries < 50, "cannot buy " + name);
			// Pays the exact cost each time, so the player's money is unchanged at the end.
			Money += Building(name).CurrentCost;
			Click("Buy", nth);
		}
	}

	// Owns enough of the building, opens its upgrade screen and buys the upgrade shown with that icon.
	public static void BuyUpgrade(string building, string upgrade)
	{
		BuildingUpgradeInfo info = Building(building).Upgrades.First(u => u.Name == upgrade);
		Own(building, info.MinCount);
		Click(building + " icon");
		Money += info.Cost;
		Click(upgrade + " icon");
		// A second click on the building icon closes its upgrade screen.
		Click(building + " icon");
	}

	public static Hero Hire()
	{
		// Gives exactly the hire cost, so money is unchanged after hiring.
		Money += HeroManager.Instance.HeroCost;
		Click("Add hero");
		return HeroManager.Instance.Heroes.Last();
	}
}
