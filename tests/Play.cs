using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the scenes of example/ as a user does: clicks, taps and time passing.</summary>
static class Play
{
	// The tap for each move, and the step it makes: +x, -z, +z, -x.
	static readonly (float x, float y, int dx, int dz)[] zones = { (360, 300, 1, 0), (360, 100, 0, -1), (120, 300, 0, 1), (120, 100, -1, 0) };

	public static void Menu(params (string key, float value)[] prefs)
	{
		File.Delete(System.IO.Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"));
		foreach (var (key, value) in prefs)
			PlayerPrefs.SetFloat(key, value);
		Scenes.Register();
		Application.LoadLevel("Menu");
		Host.Frames(2);
	}

	/// <summary>Empty PlayerPrefs, the menu, Right pressed mode times, then Play.</summary>
	public static GameControl Start(int mode)
	{
		Menu();
		for (int i = 0; i < mode; i++)
			Host.Click("Right");
		Host.Click("Play");
		Host.Frames(1);
		return Game;
	}

	public static GameControl Game => Host.Find("Game").GetComponent<GameControl>();

	public static GameObject Find(string name) => Host.Find(name + "(Clone)");

	public static string Text(string name) => Host.Find(name).GetComponent<UnityEngine.UI.Text>().text;

	public static (int, int) Cell(GameObject go) => ((int)Math.Round(go.transform.position.x), (int)Math.Round(go.transform.position.z));

	/// <summary>One tap that moves by dx, dz, and the frames the move takes.</summary>
	public static void Step(int dx, int dz)
	{
		var zone = zones.First(z => z.dx == dx && z.dz == dz);
		Host.Tap(zone.x, zone.y);
		Host.Frames(8);
	}

	/// <summary>A tap toward the border from the start cell: play starts and the player stays.</summary>
	public static void Go() => Step(-1, 0);

	/// <summary>Builds later stages until the arena holds a monster of each name; none has started yet.</summary>
	public static void Arena(GameControl game, params string[] names)
	{
		do
		{
			game.StageNum = 1;
			game.LevelConstr();
		}
		while (!names.All(n => game.Enemy.Any(e => e.name == n + "(Clone)")));
	}

	/// <summary>Survival on an arena whose path leaves the start along +x, the way the follower trails behind.</summary>
	public static GameControl Survival()
	{
		GameControl game = Start(1);
		while (game.Level[2, 1, 1] != null)
			game.LevelConstr();
		Host.Frames(1);
		return game;
	}

	/// <summary>Removes the monsters but keep, so that only the test's own moves decide.</summary>
	public static void Only(GameControl game, GameObject keep = null)
	{
		game.Enemy.Where(e => e != keep).ToList().ForEach(UnityEngine.Object.Destroy);
		Host.Frames(1);
	}

	/// <summary>Monsters that stand still, run for some frames.</summary>
	public static void Still(GameControl game, int frames)
	{
		for (int n = 0; n < frames; n++)
		{
			game.Enemy.ForEach(e => e.GetComponent<Monsters>().Speed = 0);
			Host.Frames(1);
		}
	}

	/// <summary>Play starts, and the monsters are put on the player.</summary>
	public static void Die(GameControl game)
	{
		if (!game.GO)
			Go();
		game.Enemy.ForEach(e => e.transform.position = game.Player.transform.position);
		Host.Frames(1);
	}

	/// <summary>The cells from the player's cell to the goal through free cells, the first left out; null when none.</summary>
	public static List<(int, int)> Path(GameControl game, (int, int) from, (int, int) goal)
	{
		var back = new Dictionary<(int, int), (int, int)> { [from] = from };
		var queue = new Queue<(int, int)>(new[] { from });
		while (queue.Count > 0 && !back.ContainsKey(goal))
		{
			var (x, z) = queue.Dequeue();
			foreach (var (_, _, dx, dz) in zones)
				if (game.Level[x + dx, z + dz, 1] == null && back.TryAdd((x + dx, z + dz), (x, z)))
					queue.Enqueue((x + dx, z + dz));
		}
		if (!back.ContainsKey(goal))
			return null;
		var path = new List<(int, int)>();
		for (var cell = goal; cell != from; cell = back[cell])
			path.Insert(0, cell);
		return path;
	}

	/// <summary>Taps the way from the player's cell to the goal, or until a portal builds a new arena.</summary>
	public static void Walk(GameControl game, (int x, int z) goal)
	{
		var (x, z) = Cell(game.Player);
		GameObject[,,] level = game.Level;
		foreach (var (nx, nz) in Path(game, (x, z), goal).TakeWhile(c => game.Level == level))
		{
			Step(nx - x, nz - z);
			(x, z) = (nx, nz);
		}
		Host.Frames(2);
	}

	/// <summary>What the scripts print while the action runs.</summary>
	public static string Output(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}
}
