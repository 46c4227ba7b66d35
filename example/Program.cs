// The start: does the host's part on the stand-in engine. It loads the Menu scene, reads one command
// a line (click NAME, tap X Y, wait S, quit) and after each prints what the screen shows.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

Scenes.Register();
Application.LoadLevel("Menu");
// Application.LoadLevel only records the name. Host builds the scene at the end of the first frame
// and runs its scripts' Awake, Start and first Update on the second, so two frames pass before the
// first print.
Host.Frames(2);
Print();
string line;
while ((line = Console.ReadLine()) != null && line != "quit")
{
	string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	// Each word after the command becomes an invariant-culture float, or NaN if it does not parse.
	// So "tap 3 x" or "wait soon" fails its check below and gets the help line.
	float[] numbers = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float n) ? n : float.NaN).ToArray();
	if (words.Length == 2 && words[0] == "click")
	{
		// Click returns false when no live object has that name, and the loop then skips both the
		// frames and the print.
		if (!Host.Click(words[1]))
		{
			Console.WriteLine("no live object is named " + words[1]);
			continue;
		}
		Host.Frames(11);
	}
	else if (words.Length == 3 && words[0] == "tap" && !numbers.Any(float.IsNaN))
	{
		Host.Tap(numbers[0], numbers[1]);
		Host.Frames(11);
	}
	else if (words.Length == 2 && words[0] == "wait" && numbers[0] >= 0)
		Host.Frames((int)Math.Round(numbers[0] * 60));
	else
	{
		Console.WriteLine("commands: click NAME, tap X Y (pixels of the 480 x 800 screen, origin bottom left), wait SECONDS, quit");
		continue;
	}
	Print();
}

static void Print()
{
	Console.WriteLine("== " + Host.Scene + " ==");
	foreach (GameObject go in Host.Live().Where(o => o.GetComponent<Text>() != null))
		Console.WriteLine(go.name + ": " + go.GetComponent<Text>().text);
	// Host.Find sees only objects that are active along with all their parents, so a name is
	// listed only while it is shown.
	string[] toggled = { "SoundOn", "SoundOff", "PauseMenu", "LoseSc", "Video" };
	Console.WriteLine("shown: " + string.Join(" ", toggled.Where(n => Host.Find(n) != null)));
	if (Host.Scene == "Menu")
	{
		Console.WriteLine("backdrop: colour " + Host.Find("Camera").GetComponent<Camera>().backgroundColor + ", cubes " + Host.Live().Count(o => o.name == "Cube(Clone)"));
		return;
	}
	Console.WriteLine("backdrop: colour " + Host.Find("Plane").GetComponent<Renderer>().material.color + ", clouds " + Host.Live().Count(o => o.name == "Cloud(Clone)"));
	RectTransform x = Host.Find("X").GetComponent<RectTransform>();
	Console.WriteLine("X: at " + x.localPosition + ", scale " + x.localScale);
	// A non-null entry in layer 1 of Level prints as '#'. The first index is x and the second is
	// z.
	GameObject[,,] level = Host.Find("Game").GetComponent<GameControl>().Level;
	char[,] cells = new char[level.GetLength(0), level.GetLength(1)];
	for (int i = 0; i < cells.GetLength(0); i++)
		for (int j = 0; j < cells.GetLength(1); j++)
			cells[i, j] = level[i, j, 1] != null ? '#' : '.';
	// Later marks cover earlier ones, so the player stays in sight.
	foreach (var (mark, name) in "OKGMFUP".Zip(new[] { "Portal", "Key", "Ghost", "Monolit", "Follower", "UFO", "Player" }))
		foreach (GameObject go in Host.Live().Where(o => o.name == name + "(Clone)"))
		{
			// Positions round to the nearest cell, so x 2.4 and z 0.6 land on cell (2, 1).
			// Anything off the grid, such as x -40, is left out.
			int i = (int)Math.Round(go.transform.position.x);
			int j = (int)Math.Round(go.transform.position.z);
			if (i >= 0 && j >= 0 && i < cells.GetLength(0) && j < cells.GetLength(1))
				cells[i, j] = mark;
		}
	// Rows print from the highest z down, so z grows up the page and cell (0, 0) ends at the
	// bottom left.
	for (int j = cells.GetLength(1) - 1; j >= 0; j--)
		Console.WriteLine(string.Concat(Enumerable.Range(0, cells.GetLength(0)).Select(i => cells[i, j])));
}
