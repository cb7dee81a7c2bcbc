// Test helper: a fresh start of the app in a scene built by the example's own builders, with no
// prefs file, a clean billing store and a fixed random seed.
using Prime31;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
	public static void Start(string scene)
	{
		GoogleIAB.Reset();
		UnityEngine.Random.InitState(7);
		Host.Online = true;
		Scenes.Start(scene, null);
	}

	/// <summary>The game scene loaded from the menu for a level and mode, as the level button does.</summary>
	public static void StartGame(int level, int objective)
	{
		Start("menu");
		GameProgress.m_currentLocation = (level - 1) / 15 + 1;
		GameProgress.m_currentLevel = level;
		GameProgress.m_currentObjective = objective;
		Progress.SetLevelPlaying(level);
		Reload("game");
	}

	/// <summary>Runs frames; a script's exception fails the test.</summary>
	public static void Wait(float seconds)
	{
		Host.Run(seconds);
		Assert.Empty(Host.Errors);
	}

	/// <summary>The scene loaded again, as after a scene change; prefs and statics stay.</summary>
	public static void Reload(string scene = null)
	{
		Application.LoadLevel(scene ?? Application.loadedLevelName);
		Wait(2f / 60f);
	}

	public static T Get<T>() where T : Component { return Scenes.Find<T>(); }

	public static GameProgress Progress { get { return GameObject.Find("GameProgress").GetComponent<GameProgress>(); } }
}
