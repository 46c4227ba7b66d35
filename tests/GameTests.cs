using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
	[Fact]
	public void PauseTogglesOnlyFromTheTwoConsistentStates()
	{
		// From GO true and Pause false, pause() swaps both flags and stops time, and a second call
		// undoes it. With both flags false it changes nothing and the time scale stays 1.
		GameControl game = new GameControl { GO = true, Pause = false };
		game.pause();
		Assert.Equal((false, true, 0f), (game.GO, game.Pause, Time.timeScale));
		game.pause();
		Assert.Equal((true, false, 1f), (game.GO, game.Pause, Time.timeScale));

		game.GO = false;
		game.pause();
		Assert.Equal((false, false, 1f), (game.GO, game.Pause, Time.timeScale));
	}

	[Fact]
	public void EveryArenaHasAWholeBorderAFreeStartAndTheMonstersOfItsMode()
	{
		foreach (int mode in new[] { 0, 1, 2 })
		{
			GameControl game = Play.Start(mode);
			Color floor = default;
			// Stages mode is rebuilt 150 times and the others 30. StageNum alternates 0 and 1, so
			// first and later stages are both checked.
			for (int build = 0; build < (mode == 0 ? 150 : 30); build++)
			{
				game.StageNum = build % 2;
				game.LevelConstr();
				Host.Frames(1);
				for (int i = 0; i < 15; i++)
					Assert.All(new[] { (i, 0), (i, 14), (0, i), (14, i) }, c => Assert.NotNull(game.Level[c.Item1, c.Item2, 1]));
				Assert.Null(game.Level[1, 1, 1]);
				// Consecutive builds must give a different floor colour at (3, 3).
				Assert.NotEqual(floor, game.Level[3, 3, 0].GetComponent<Renderer>().material.color);
				floor = game.Level[3, 3, 0].GetComponent<Renderer>().material.color;

				var monsters = game.Enemy.Select(e => e.name.Replace("(Clone)", "")).ToList();
				if (mode == 2)
				{
					Assert.Equal(new[] { "Ghost" }, monsters);
					Assert.Equal((0, null, null), (game.Keys, Play.Find("Key"), Play.Find("Portal")));
					continue;
				}
				Assert.Equal(0.6f, Play.Find("Key").transform.position.y);
				// Play.Path must return a route from the start to the key and to the portal.
				Assert.NotNull(Play.Path(game, (1, 1), Play.Cell(Play.Find("Key"))));
				Assert.NotNull(Play.Path(game, (1, 1), Play.Cell(Play.Find("Portal"))));
				if (mode == 1)
				{
					Assert.Equal(new[] { "Follower" }, monsters);
					continue;
				}
				// Only the symmetric path gets a single key after the first stage, and a follower at the end.
				if (game.StageNum > 0)
					Assert.Equal(game.Keys == 1, monsters.Last() == "Follower");
				if (monsters.Last() == "Follower")
					monsters.RemoveAt(monsters.Count - 1);
				Assert.Equal("UFO", monsters.Last());
				// After dropping a trailing Follower, UFO must come last, with exactly one other
				// monster on stage 0 and two to four later. For example, Ghost, Monolit, UFO,
				// Follower leaves two.
				Assert.InRange(monsters.Count - 1, game.StageNum == 0 ? 1 : 2, game.StageNum == 0 ? 1 : 4);
			}
		}
	}

	[Fact]
	public void TapsOnTheLowerQuartersMoveOneCellUnlessAWallOrPauseStopsThem()
	{
		GameControl game = Play.Start(0);
		Play.Only(game);
		// Opens (2, 1), (2, 2) and (1, 2) and walls (3, 2), so the walk right, up, right stops at
		// the wall and left, down returns to the start.
		foreach (var (x, z) in new[] { (2, 1), (2, 2), (1, 2) })
			game.Level[x, z, 1] = null;
		game.Level[3, 2, 1] = game.Block;
		// A tap at y 500, above the middle of the 800-pixel screen, neither starts play nor dims
		// the player's light.
		Host.Tap(360, 500);
		Assert.Equal((false, 2f), (game.GO, game.Player.GetComponent<Light>().range));

		Play.Step(1, 0);
		Assert.Equal((true, 0f), (game.GO, game.Player.GetComponent<Light>().range));
		Assert.Equal((2, 1), Play.Cell(game.Player));
		Play.Step(0, 1);
		Assert.Equal((2, 2), Play.Cell(game.Player));
		Play.Step(1, 0);
		Assert.Equal((2, 2), Play.Cell(game.Player));
		Play.Step(-1, 0);
		Assert.Equal((1, 2), Play.Cell(game.Player));
		Play.Step(0, -1);
		Assert.Equal((1, 1), Play.Cell(game.Player));

		Host.Click("Pause");
		Play.Step(1, 0);
		Assert.Equal((1, 1), Play.Cell(game.Player));
	}

	[Fact]
	public void KeysAreTakenAndThePortalWaitsForTheLastKeyAndForPlay()
	{
		GameControl game = Play.Start(0);
		Play.Only(game);
		Play.Go();
		GameObject key = Play.Find("Key");
		GameObject portal = Play.Find("Portal");
		GameObject[,,] level = game.Level;
		// With two keys left, touching one takes it and clears its cell in layer 1, but StageNum
		// stays at 1.
		game.Keys = 2;
		key.transform.position = game.Player.transform.position;
		Host.Frames(1);
		Assert.Equal((1, 1f), (game.Keys, game.StageNum));
		var (x, z) = Play.Cell(key);
		Assert.Null(game.Level[x, z, 1]);

		key.transform.position = new Vector3(7, key.transform.position.y, 7);
		portal.transform.position = game.Player.transform.position;
		Host.Frames(1);
		Assert.Same(level, game.Level);

		Host.Click("Pause");
		key.transform.position = game.Player.transform.position;
		// Taking the last key while paused removes it and lights the portal. The arena only
		// changes on the first frame after play resumes, which moves StageNum to 2.
		Host.Frames(10);
		Assert.Equal((0, 1f, null), (game.Keys, game.StageNum, Play.Find("Key")));
		Assert.True(portal.GetComponent<Light>().range > 0);
		Assert.Same(level, game.Level);

		Host.Click("Pause");
		Host.Frames(1);
		Assert.NotSame(level, game.Level);
		Assert.Equal(2f, game.StageNum);
	}

	[Fact]
	public void EachPortalBuildsANewArenaAndAddsAStage()
	{
		GameControl game = Play.Start(0);
		Play.Only(game);
		GameObject[,,] level = game.Level;
		var portal = Play.Cell(Play.Find("Portal"));
		string output = Play.Output(() =>
		{
			Play.Walk(game, (7, 7));
			// The key stands in the middle; a portal on the way there opens once the key is taken.
			if (game.Level == level)
			{
				Assert.Equal(0, game.Keys);
				Play.Walk(game, portal);
			}
		});
		Assert.NotSame(level, game.Level);
		Assert.Equal(1f, game.StageNum);
		Assert.Contains("sound: Game", output);
	}

	[Fact]
	public void SurvivalScoresTheSecondsFromTheFirstTapToThePortalWithTheKeyFirst()
	{
		GameControl game = Play.Survival();
		float before = Time.time;
		Play.Walk(game, (7, 7));
		Play.Walk(game, (13, 13));
		Assert.Equal(1, game.Deaths);
		// In survival, StageNum is the seconds since the walk began less two frames, checked to
		// two decimals. Reaching the far corner (13, 13) ends the run as one death, and a frame
		// later the score is saved under RecSc1.
		Assert.Equal(Time.time - before - 2 / 60f, game.StageNum, 2);
		Host.Frames(1);
		Assert.Equal((game.StageNum, "New record"), (PlayerPrefs.GetFloat("RecSc1"), Play.Text("END")));
	}

	[Fact]
	public void HordeAddsAGhostEveryThreeSecondsAndKeepsTheClockAfterAContinue()
	{
		GameControl game = Play.Start(2);
		Play.Still(game, 1);
		Play.Go();
		// Each pass is 170 + 4 + 6 = 180 frames, or 3 s. No ghost is added by frame 170, one is
		// added by frame 174, and StageNum equals the ghost count.
		foreach (int ghosts in new[] { 1, 2 })
		{
			Play.Still(game, 170);
			Assert.Equal(ghosts, game.Enemy.Count);
			Play.Still(game, 4);
			Assert.Equal((ghosts + 1, ghosts + 1f), (game.Enemy.Count, game.StageNum));
			Play.Still(game, 6);
		}

		Play.Die(game);
		// The ghosts go to the far corner, away from the player who returns to (1, 1). After Video
		// all four stay, and the next ghost still arrives between frames 170 and 174.
		game.Enemy.ForEach(e => e.transform.position = new Vector3(13, 0.6f, 13));
		Host.Click("Video");
		Assert.Equal(((1, 1), 0, 2f), (Play.Cell(game.Player), game.Deaths, game.Player.GetComponent<Light>().range));
		Play.Go();
		Assert.Equal(4, game.Enemy.Count);
		Play.Still(game, 170);
		Assert.Equal(4, game.Enemy.Count);
		Play.Still(game, 4);
		Assert.Equal(5, game.Enemy.Count);
	}

	[Fact]
	public void MonstersMoveEachInTheirOwnWay()
	{
		GameControl game = Play.Start(0);
		Play.Arena(game, "Ghost", "Monolit", "Follower");
		GameObject ghost = Play.Find("Ghost"), monolith = Play.Find("Monolit"), follower = Play.Find("Follower"), ufo = Play.Find("UFO");
		ufo.GetComponent<Monsters>().Speed = 20;
		bool crossed = false, swept = false;
		Vector3 last = ghost.transform.position;
		for (int frame = 0; frame < 240; frame++)
		{
			Host.Frames(1);
			Vector3 now = ghost.transform.position;
			// The ghost changes only x or only z in a frame, and the monolith always stands on a
			// wall cell.
			Assert.True(now.x == last.x || now.z == last.z);
			last = now;
			var (x, z) = Play.Cell(monolith);
			Assert.NotNull(game.Level[x, z, 1]);
			// At speed 20 the UFO must both cross the grid's interior and reach -40 on one axis
			// within 240 frames, or 4 s.
			crossed |= ufo.transform.position.x is > 0 and < 14 && ufo.transform.position.z is > 0 and < 14;
			swept |= ufo.transform.position.x == -40 || ufo.transform.position.z == -40;
		}
		Assert.True(crossed && swept);
		Assert.NotEqual(new Vector3(0, 1, 0), monolith.transform.position);

		Vector3 start = follower.transform.position;
		Play.Only(game, follower);
		Play.Go();
		for (int frame = 0; frame < 120; frame++)
		{
			var (x, z) = Play.Cell(follower);
			// The follower may stand on row or column 0, but otherwise never on a wall.
			Assert.True(x == 0 || z == 0 || game.Level[x, z, 1] == null);
			Host.Frames(1);
		}
		Assert.NotEqual(start, follower.transform.position);

		// With the player away, the follower walks the survival path to its dead end and turns back.
		game = Play.Survival();
		follower = Play.Find("Follower");
		// With Canvas inactive its PlayerControl does not update, and the player waits off the
		// grid at (40, 40). The task gives up after 30 s if the follower never reaches (13, 13).
		Host.Find("Canvas").SetActive(false);
		game.Player.transform.position = new Vector3(40, 0.6f, 40);
		game.GO = true;
		var turned = System.Threading.Tasks.Task.Run(() =>
		{
			while (Play.Cell(follower) != (13, 13))
				Host.Frames(1);
			Host.Frames(60);
			return Play.Cell(follower) != (13, 13);
		});
		Assert.True(turned.Wait(TimeSpan.FromSeconds(30)) && turned.Result);
	}

	[Fact]
	public void EachMonsterKillsOnlyWithinItsReach()
	{
		// Each tuple gives a mode, a monster, and x offsets inside and outside its reach; a ghost,
		// for example, kills at 0.9 but not at 1.1.
		foreach (var (mode, name, inside, outside) in new[] { (2, "Ghost", 0.9f, 1.1f), (1, "Follower", 0.85f, 1.05f), (0, "UFO", 4f, 5f) })
		{
			GameControl game = Play.Start(mode);
			GameObject monster = Play.Find(name);
			Play.Only(game, monster);
			Vector3 player = game.Player.transform.position;
			monster.transform.position = new Vector3(player.x + outside, monster.transform.position.y, player.z);
			Host.Tap(120, 100);
			Assert.Equal(0, game.Deaths);
			monster.transform.position = new Vector3(player.x + inside, monster.transform.position.y, player.z);
			Host.Frames(1);
			Assert.Equal(1, game.Deaths);
		}
	}

	[Fact]
	public void TheMonolithsLightGrowsNearThePlayerFadesAwayAndKillsWithinIt()
	{
		GameControl game = Play.Start(0);
		Play.Arena(game, "Monolit");
		GameObject monolith = Play.Find("Monolit");
		Play.Only(game, monolith);
		Light light = monolith.GetComponent<Light>();
		Vector3 player = game.Player.transform.position;
		monolith.transform.position = new Vector3(player.x + 3, 1, player.z);
		Host.Tap(120, 100);
		Host.Frames(59);
		// After 60 frames at distance 3 the light has grown from 0 to 0.6, and 60 frames at
		// distance 6 bring it back to 0.3.
		Assert.Equal(0.6f, light.range, 3);
		monolith.transform.position = new Vector3(player.x + 6, 1, player.z);
		Host.Frames(60);
		Assert.Equal(0.3f, light.range, 3);
		monolith.transform.position = new Vector3(player.x + 3, 1, player.z);
		for (int frame = 0; frame < 600 && game.Deaths == 0; frame++)
			Host.Frames(1);
		Assert.Equal(1, game.Deaths);
		// 9.16 is the squared distance to the player: 3 across plus the 0.4 height gap between y 1
		// and 0.6. So at the death the range lies between sqrt(9.16 / 0.95), about 3.105, and
		// 3.12.
		Assert.InRange((double)light.range, Math.Sqrt(9.16 / 0.95), 3.12);
	}

	[Fact]
	public void ScoreShowsTheRoundedScoreWhilePlayIsNotPausedAndASurvivalDeathAddsOneHundred()
	{
		GameControl game = Play.Survival();
		// Walking to the third cell of the path takes 0.3 to 1 s, and Score shows that time
		// rounded to two decimals.
		Play.Walk(game, Play.Path(game, (1, 1), (7, 7))[2]);
		float score = game.StageNum;
		Assert.InRange(score, 0.3f, 1);
		Assert.Equal(Math.Round(score, 2).ToString(), Play.Text("Score"));
		Play.Die(game);
		string shown = Play.Text("Score");
		// After the death Score stops changing, while StageNum gains 100, within 0.05.
		Host.Frames(30);
		Assert.Equal(shown, Play.Text("Score"));
		Assert.InRange(game.StageNum, score + 100, score + 100.05f);
	}

	[Fact]
	public void TheLoseScreenStopsTimeAndCountsDownTheOfferBeforeTheResult()
	{
		GameControl game = Play.Start(2);
		Play.Die(game);
		// The lose screen sets timeScale to 0, so Host's deltaTime and Time.time stand still. The
		// bar still shrinks to 0.52 after 60 frames and is empty with the offer gone by 130.
		Assert.Equal((0f, "LoseSc"), (Time.timeScale, Host.Find("LoseSc")?.name));
		Transform bar = Host.Find("Bar").transform;
		Host.Frames(60);
		Assert.Equal(0.52f, bar.localScale.x, 3);
		Assert.StartsWith("Watch add", Play.Text("END"));
		Host.Frames(70);
		Assert.Equal((0f, "New record", null), (bar.localScale.x, Play.Text("END"), Host.Find("Video")));
	}

	[Fact]
	public void ABetterScoreIsSavedLowerInSurvivalAndHigherElsewhere()
	{
		// Survival (mode 1) keeps the lower score, so 20 beats 30 but 40 does not. The other modes
		// keep the higher one.
		foreach (var (mode, best, score, record) in new[] { (0, 5f, 3f, false), (2, 5f, 7f, true), (1, 30f, 20f, true), (1, 30f, 40f, false) })
		{
			GameControl game = Play.Start(mode);
			Play.Die(game);
			PlayerPrefs.SetFloat("RecSc" + mode, best);
			game.StageNum = score;
			Host.Frames(130);
			Assert.Equal((record ? "New record" : "Game over", record ? score : best), (Play.Text("END"), PlayerPrefs.GetFloat("RecSc" + mode)));
		}
	}

	[Fact]
	public void VideoWhileTheBarRunsContinuesOnANewArena()
	{
		GameControl game = Play.Start(0);
		GameObject[,,] level = game.Level;
		Play.Die(game);
		Assert.Contains("ad: the rewardedVideo played", Play.Output(() => Host.Click("Video")));
		Assert.NotSame(level, game.Level);
		Assert.Equal((1f, false, null), (Time.timeScale, game.Pause, Host.Find("LoseSc")));
	}

	[Fact]
	public void EveryFifthLossShowsAFullScreenAdAcrossRetry()
	{
		Play.Start(2);
		// Ten losses, each followed by Retry and one frame. Exactly two print the full-screen ad,
		// five losses apart, so the count survives the scene reload.
		var ads = Enumerable.Range(0, 10).Where(loss => Play.Output(() =>
		{
			Play.Die(Play.Game);
			Host.Click("Retry");
			Host.Frames(1);
		}).Contains("full-screen ad")).ToList();
		Assert.Equal(2, ads.Count);
		Assert.Equal(5, ads[1] - ads[0]);
	}

	[Fact]
	public void PauseWorksOnlyBetweenTheFirstTapAndADeath()
	{
		GameControl game = Play.Start(2);
		Play.Still(game, 1);
		Host.Click("Pause");
		// Before the first tap a click on Pause is ignored.
		Assert.Equal((false, 1f, null), (game.Pause, Time.timeScale, Host.Find("PauseMenu")));
		Play.Go();
		Host.Click("Pause");
		Assert.Equal((true, 0f, "PauseMenu"), (game.Pause, Time.timeScale, Host.Find("PauseMenu")?.name));
		Host.Click("Pause");
		Assert.Equal((false, 1f, null), (game.Pause, Time.timeScale, Host.Find("PauseMenu")));
		Play.Die(game);
		Host.Click("Pause");
		// After a death a click changes nothing: Pause and timeScale stay as the lose screen set
		// them.
		Assert.Equal((1, true, 0f, null), (game.Deaths, game.Pause, Time.timeScale, Host.Find("PauseMenu")));
	}

	[Fact]
	public void RetryStartsAgainAndHomeShowsTheNewBest()
	{
		GameControl game = Play.Start(0);
		Play.Die(game);
		game.StageNum = 4;
		Host.Frames(1);
		Host.Click("Retry");
		Host.Frames(1);
		Assert.NotSame(game, Play.Game);
		Assert.Equal(("Main", 0f), (Host.Scene, Play.Game.StageNum));

		Play.Only(Play.Game);
		Play.Go();
		Host.Click("Pause");
		// Home in the shown PauseMenu goes back to Menu, which shows 4 as Best and restores
		// timeScale 1.
		Host.Click("Home");
		Host.Frames(1);
		Assert.Equal(("Menu", "4", 1f), (Host.Scene, Play.Text("Best"), Time.timeScale));
	}

	[Fact]
	public void ThePlaneFadesAndEachArrivalSendsACloudAcross()
	{
		Play.Start(0);
		Renderer plane = Host.Find("Plane").GetComponent<Renderer>();
		Color colour = plane.material.color;
		GameObject cloud = Play.Find("Cloud");
		Vector3 start = cloud.transform.position;
		// The cloud starts at z -20 or 60 and after 1 s has moved 5 towards the other side. Twenty
		// seconds later it has been destroyed.
		Assert.True(start.z == -20 || start.z == 60);
		Host.Frames(60);
		Assert.NotEqual(colour, plane.material.color);
		Assert.Equal(start.z == -20 ? -15 : 55, cloud.transform.position.z, 3);
		Host.Frames(60 * 20);
		Assert.DoesNotContain(cloud, Host.Live());
	}

	[Fact]
	public void XPlacesAndSizesItselfFromTheScreenHeight()
	{
		Play.Start(0);
		RectTransform x = Host.Find("X").GetComponent<RectTransform>();
		Assert.Equal((new Vector3(0, -200, 15), new Vector3(8, 0, 8)), (x.localPosition, x.localScale));
	}
}
