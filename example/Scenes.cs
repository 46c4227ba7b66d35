// The host's part: builds the two scenes of blank placeholder objects that the scripts look up by
// name and wire to each other, as the engine's scene files would.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Only records the builders. Host runs one, on a fresh object list, after the frame in which
	/// Application.LoadLevel names it.
	/// </summary>
	public static void Register()
	{
		Host.Register("Menu", BuildMenu);
		Host.Register("Main", BuildMain);
	}

	static T Add<T>(string name, GameObject parent = null) where T : Component, new()
	{
		return Host.Add(name, parent).AddComponent<T>();
	}

	static void BuildMenu()
	{
		Camera camera = Add<Camera>("Camera");
		camera.backgroundColor = new Vector4(1, 1, 1, 1);
		// Prefab objects are not in Host's list, so they never run. Instantiate copies their
		// components onto a live object whose name ends in (Clone).
		GameObject cube = Host.Prefab("Cube");
		cube.AddComponent<Renderer>();
		// The Cube field links objects: here it holds the cube prefab, on Play the ModeName
		// object, on ModeName the Best object, and on Left and Right the Play object.
		camera.gameObject.AddComponent<Home>().Cube = cube;

		Home play = Add<Home>("Play");
		play.gameObject.AddComponent<Image>();
		play.gameObject.AddComponent<AudioSource>();
		play.Names = new[] { "Stages", "Survival", "Horde" };
		play.Cube = Add<Text>("ModeName").gameObject;
		play.Cube.AddComponent<Home>().Cube = Add<Text>("Best").gameObject;
		foreach (string name in new[] { "Left", "Right" })
		{
			Add<AudioSource>(name).gameObject.AddComponent<Home>().Cube = play.gameObject;
		}
		Home sound = Add<Home>("Sound");
		sound.gameObject.AddComponent<AudioSource>();
		sound.Elem = new[] { Host.Add("SoundOn"), Host.Add("SoundOff") };
	}

	static void BuildMain()
	{
		GameControl game = Add<GameControl>("Game");
		game.gameObject.AddComponent<AudioSource>();
		game.Block = Host.Prefab("Block");
		game.Block.AddComponent<Renderer>();
		string[] names = { "Ghost", "Monolit", "Follower", "UFO", "Portal", "Key", "Player" };
		// Heights pair with names by index, so Monolit's prefab stands at y 1, UFO's at 2 and the
		// rest at 0.6.
		float[] heights = { 0.6f, 1, 0.6f, 2, 0.6f, 0.6f, 0.6f };
		game.Assets = new GameObject[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			game.Assets[i] = Host.Prefab(names[i]);
			game.Assets[i].transform.position = new Vector3(0, heights[i], 0);
			// The first four names, Ghost to UFO, get Monsters and a sound. The indices below
			// follow the same order: 1 Monolit, 4 Portal, 5 Key, 6 Player.
			if (i < 4)
			{
				game.Assets[i].AddComponent<Monsters>();
				game.Assets[i].AddComponent<AudioSource>();
			}
		}
		game.Assets[1].AddComponent<Light>();
		game.Assets[4].AddComponent<Objects>();
		game.Assets[4].AddComponent<Light>();
		game.Assets[5].AddComponent<Objects>();
		game.Assets[6].AddComponent<Light>().range = 2;
		game.Assets[6].transform.position = new Vector3(1, 0.6f, 1);
		game.Enemy = new List<GameObject>();

		RectTransform canvas = Add<RectTransform>("Canvas");
		canvas.rect = new Rect { width = 480, height = 800 };
		canvas.gameObject.AddComponent<PlayerControl>().Game = game.gameObject;
		Add<Text>("Score").gameObject.AddComponent<Menu>().Game = game.gameObject;

		GameObject pauseMenu = Host.Add("PauseMenu");
		// An inactive parent hides its children too, so the pause buttons cannot be found or
		// clicked until PauseMenu is shown.
		pauseMenu.SetActive(false);
		Button("Pause", null, game).First = pauseMenu;
		// Host.Find returns the first live match in creation order. So while only one of PauseMenu
		// and LoseSc is active, Home and Retry reach the buttons under that one.
		Button("Home", pauseMenu, game);
		Button("Retry", pauseMenu, game);

		game.LoseSc = Host.Add("LoseSc");
		game.LoseSc.SetActive(false);
		Menu end = Add<Text>("END", game.LoseSc).gameObject.AddComponent<Menu>();
		end.Game = game.gameObject;
		end.First = Host.Add("Bar", game.LoseSc);
		Button("Video", game.LoseSc, game).First = end.gameObject;
		Button("Home", game.LoseSc, game);
		Button("Retry", game.LoseSc, game);

		Menu x = Add<RectTransform>("X").gameObject.AddComponent<Menu>();
		x.Game = game.gameObject;
		x.First = canvas.gameObject;

		GameObject cloud = Host.Prefab("Cloud");
		cloud.AddComponent<Renderer>();
		cloud.AddComponent<PlaneCol>().Speed = 5;
		PlaneCol plane = Add<PlaneCol>("Plane");
		plane.gameObject.AddComponent<Renderer>();
		plane.Speed = 0.2f;
		plane.Cloud = cloud;
	}

	static Menu Button(string name, GameObject parent, GameControl game)
	{
		Menu button = Add<Menu>(name, parent);
		button.Game = game.gameObject;
		button.gameObject.AddComponent<AudioSource>();
		return button;
	}
}
