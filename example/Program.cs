// The start: builds the game's scene, wakes it and runs it, reading one typed mouse command a
// line on standard input. PlayerPrefs go to the file named by the first argument.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	const float Frame = 1f / 30f;
	const string Usage = "commands: click X Y | move X Y | wait SECONDS | show | quit   (X Y in GUI pixels, origin top-left)";

	public static void Main(string[] args)
	{
		Start(args.Length > 0 ? args[0] : "playerprefs.txt");
		Console.WriteLine(Usage);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			if (words[0] == "quit" && words.Length == 1)
				break;
			float x, y, seconds;
			if (words[0] == "show" && words.Length == 1)
				Show();
			else if (words[0] == "wait" && words.Length == 2 && Number(words[1], out seconds) && seconds >= 0f)
				Wait(seconds);
			else if ((words[0] == "click" || words[0] == "move") && words.Length == 3 && Number(words[1], out x) && Number(words[2], out y))
			{
				if (words[0] == "click")
					Click(x, y);
				else
					StandIn.MoveMouse(x, y);
			}
			else
				Console.WriteLine(Usage);
		}
	}

	// Builds the scene, wakes it and runs its first frame; PlayerPrefs in prefsFile (null: in memory only).
	public static void Start(string prefsFile)
	{
		Scene.Build(prefsFile);
		StandIn.RunFrame(Frame);
	}

	// Moves the mouse to x, y (GUI pixels) and releases the left button in the next frame.
	public static void Click(float x, float y)
	{
		StandIn.MoveMouse(x, y);
		StandIn.ReleaseMouse();
		StandIn.RunFrame(Frame);
	}

	static bool Number(string word, out float value)
	{
		return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value) && !float.IsNaN(value) && !float.IsInfinity(value);
	}

	public static void Wait(float seconds)
	{
		for (int i = (int)Math.Round(seconds / Frame); i > 0; i--)
			StandIn.RunFrame(Frame);
	}

	static void Show()
	{
		foreach (Drawing d in StandIn.LastFrame)
			Console.WriteLine(d);
		foreach (var seen in StandIn.Seen())
			Console.WriteLine("world: " + seen.Key + " at " + seen.Value);
	}
}
