/*
 * Checks the free-mode round through the shared static engine. Each test rebuilds the scene with
 * Scenes.Free and Scenes.Load, sets any PlayerPrefs it relies on, and advances play with
 * Engine.Run. It then reads the resulting runners, texts, flags and prefs through the helpers at
 * the bottom.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using SWS;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The engine state is static: one test at a time, each from an empty scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class FreeModeTests
{
	[Fact]
	public void ThirteenPrisonersRunAndNoMoreSpawn()
	{
		Scenes.Free();
		Scenes.Load();
		Engine.Run(13);

		var runners = Object.FindObjectsOfType<splineMove>();
		Assert.Equal(13, runners.Length);
		// The 13 runners share exactly 5 distinct path containers, so several runners use each
		// path.
		Assert.Equal(5, runners.Select(r => r.pathContainer).Distinct().Count());
		Assert.All(runners, r =>
		{
			Assert.True(r.GetComponent<Animation>().IsPlaying("run"));
			// Each runner's x matches the first child of its own path.
			Assert.Equal(r.pathContainer.transform.GetChild(0).position.x, r.transform.position.x);
			Assert.True(r.transform.position.z > 0);
		});

		// One further step adds nobody, so 13 is the cap.
		Engine.Run(1);
		Assert.Equal(13, Object.FindObjectsOfType<splineMove>().Length);
	}

	[Fact]
	public void EscapesCountAndTheThirdEndsTheRound()
	{
		Scenes.Free();
		Scenes.Load();
		PlayerPrefs.SetInt("levelNumber", 21);
		Engine.Run(15);
		Assert.Equal("1", Text("CountText"));
		Assert.Equal(new[] { true, false, false }, Chances());
		Assert.True(Scenes.Get("PrisonDestroySound").GetComponent<AudioSource>().isPlaying);
		// The escaped runner is gone from the scene, leaving 12 of 13.
		Assert.Equal(12, Runners().Length);

		Engine.Run(3);
		Assert.Equal("2", Text("CountText"));
		Assert.Equal(new[] { true, true, false }, Chances());

		Engine.Run(2);
		Assert.Equal("3", Text("CountText"));
		Assert.Equal(new[] { true, true, true }, Chances());
		// At level 21 the fail screen offers only the easy-mode video.
		Assert.True(On("LevelFail") && On("WatchVideoEasy") && !On("WatchVideoHard"));
		Assert.StartsWith("Oh! You failed", Text("GameFailText"));
		// Positions captured here must be unchanged after three more steps, proving the runners
		// were halted.
		var halted = Runners().Select(r => r.transform.position).ToArray();
		Engine.Run(3);
		Assert.Equal(halted, Runners().Select(r => r.transform.position));
	}

	[Fact]
	public void WatchingTheVideoContinuesTheRound()
	{
		Scenes.Free();
		Scenes.Load();
		PlayerPrefs.SetInt("levelNumber", 21);
		PlayerPrefs.SetInt("killCountInEasyMode", 4);
		Engine.Run(20);
		// The pref is zeroed before watchVideo, so the check for 4 below only passes if watchVideo
		// writes it back.
		PlayerPrefs.SetInt("killCountInEasyMode", 0);

		Scenes.Get("FreeMode").SendMessage("watchVideo");
		Assert.Equal(4, PlayerPrefs.GetInt("killCountInEasyMode"));
		Assert.False(On("LevelFail") || On("Chance3"));
		Assert.Empty(Runners());
		Engine.Run(1);
		Assert.Single(Runners());
		Engine.Run(8);
		Assert.Equal(5, Runners().Length);
		Engine.Run(1.5f);
		Assert.Equal(6, Runners().Length);
	}

	[Fact]
	public void SpeedUpgradeSpeedsLaterPrisonersAndShortensTheDelay()
	{
		// Scenes.Free returns the free-mode object, so the delay is set before Load spawns anyone.
		Scenes.Free().delay = 2.5f;
		Scenes.Load();
		Engine.Run(11);
		freeModeScript.UpgradePrisonersSpeed(0.8f);
		freeModeScript.UpgradePrisonersSpeed(0.8f);
		Engine.Run(2);
		// Only the two runners spawned after the upgrades should be faster than 0.5.
		var fast = Runners().Where(r => r.speed > 0.5f).ToArray();
		Assert.Equal(2, fast.Length);
		Assert.All(fast, r => Assert.Equal(1.3f, r.speed, 3));

		foreach (var r in Runners()) Object.Destroy(r.gameObject);
		Engine.Run(3);
		Assert.Equal(2, Runners().Length);
	}

	[Fact]
	public void ARoundFailsOnce()
	{
		Scenes.Free();
		Scenes.Load();
		PlayerPrefs.SetInt("levelNumber", 22);
		PlayerPrefs.SetInt("killCountInHardMode", 7);
		var stdout = Console.Out;
		var log = new StringWriter();
		Console.SetOut(log);
		Engine.Run(20);
		// Moving a runner onto the Gate forces an escape immediately.
		Runners()[0].transform.position = Scenes.Get("Gate").transform.position;
		Engine.Run(1);
		// Stdout is restored before the asserts, so a failing assert leaves the real console in
		// place.
		Console.SetOut(stdout);

		Assert.Equal("4", Text("CountText"));
		Assert.Single(Regex.Matches(log.ToString(), "Your Score In Hard Mode is : 7"));
		Assert.Single(Regex.Matches(log.ToString(), "fail is calling from here"));
		Assert.True(On("WatchVideoHard") && !On("WatchVideoEasy"));
		Assert.StartsWith("Congratulations", Text("GameFailText"));
	}

	static splineMove[] Runners() => Object.FindObjectsOfType<splineMove>();
	internal static string Text(string name) => Scenes.Get(name).GetComponent<Text>().text;
	internal static bool On(string name) => Scenes.Get(name).activeInHierarchy;
	static bool[] Chances() => new[] { On("Chance1"), On("Chance2"), On("Chance3") };
}
