/*
 * Tests the Menu scene through the Play and Host helpers: cycling modes with their best scores,
 * first-launch PlayerPrefs seeding, the sound toggle, Play loading Main, and the animated
 * backdrop. Each test begins with Play.Menu, which deletes the prefs file, saves the given floats,
 * loads Menu and runs two frames.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	[Fact]
	public void LeftAndRightCycleTheModesAndShowEachBest()
	{
		// The saved RecSc2 of 12 shows as Horde's best after one Left, while Stages shows 0.
		Play.Menu(("RecSc2", 12));
		Assert.Equal(("Stages", "0"), (Play.Text("ModeName"), Play.Text("Best")));
		Host.Click("Left");
		Assert.Equal(("Horde", "12"), (Play.Text("ModeName"), Play.Text("Best")));
		Host.Click("Left");
		Assert.Equal("Survival", Play.Text("ModeName"));
		Host.Click("Right");
		Host.Click("Right");
		Assert.Equal("Stages", Play.Text("ModeName"));
	}

	[Fact]
	public void FirstLaunchSeedsTheSurvivalBestAndSwitchesSoundOn()
	{
		Play.Menu();
		Assert.Equal((66f, "yes"), (PlayerPrefs.GetFloat("RecSc1"), PlayerPrefs.GetString("Sound")));
		// With any pref already saved, nothing is seeded: RecSc1 reads 0 and Sound stays empty.
		Play.Menu(("RecSc0", 3));
		Assert.Equal((0f, ""), (PlayerPrefs.GetFloat("RecSc1"), PlayerPrefs.GetString("Sound")));
	}

	[Fact]
	public void SoundSwitchesTheSettingTheIconAndTheSounds()
	{
		Play.Menu();
		Assert.Equal("", Play.Output(() => { Host.Click("Sound"); Host.Click("Left"); }));
		Assert.Equal("no", PlayerPrefs.GetString("Sound"));
		Application.LoadLevel("Menu");
		Assert.Equal("", Play.Output(() => Host.Frames(2)));
		Assert.Equal((null, "SoundOff"), (Host.Find("SoundOn")?.name, Host.Find("SoundOff")?.name));

		// Only switching sound on prints, and a reload with it on prints "sound: Play".
		Assert.Equal("sound: Sound", Play.Output(() => Host.Click("Sound")).Trim());
		Assert.Equal(("yes", "SoundOn", null), (PlayerPrefs.GetString("Sound"), Host.Find("SoundOn")?.name, Host.Find("SoundOff")?.name));
		Application.LoadLevel("Menu");
		Assert.Equal("sound: Play", Play.Output(() => Host.Frames(2)).Trim());
	}

	[Fact]
	public void PlayStoresTheModeAndLoadsMain()
	{
		Play.Menu();
		Host.Click("Right");
		Host.Click("Right");
		Image button = Host.Find("Play").GetComponent<Image>();
		Host.Click("Play");
		// The mode index is saved before Main loads, so the new scene can read it one frame later.
		Assert.Equal((2, "Main"), (PlayerPrefs.GetInt("ModeNum"), Host.Scene));
		Assert.Equal(0.03921569f, button.color.a);
		Host.Frames(1);
		Assert.Equal(2, Play.Game.ModeNum);
	}

	[Fact]
	public void TheBackdropFadesAndEachArrivalRaisesAWaveOfCubes()
	{
		Play.Menu();
		Camera camera = Host.Find("Camera").GetComponent<Camera>();
		Color white = camera.backgroundColor;
		GameObject[] wave = Host.Live().Where(o => o.name == "Cube(Clone)").ToArray();
		Assert.InRange(wave.Length, 3, 8);
		float[] heights = wave.Select(c => c.transform.position.y).ToArray();
		Host.Frames(60);
		// Zip pairs each cube with its height from a second earlier, so every cube must have
		// risen.
		Assert.All(wave.Zip(heights), c => Assert.True(c.First.transform.position.y > c.Second));
		for (int second = 0; second < 20; second++)
		{
			Host.Frames(60);
			// A cube goes in the frame after it rises above 12, so one frame's rise may show.
			Assert.All(Host.Live().Where(o => o.name == "Cube(Clone)"), c => Assert.True(c.transform.position.y < 12 + 2.3f / 60));
		}
		Assert.NotEqual(white, camera.backgroundColor);
		// After twenty seconds, none of the first wave is still alive.
		Assert.Empty(Host.Live().Intersect(wave));
	}
}
