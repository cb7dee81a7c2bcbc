// Test helper: a fresh start of the app in a scene built by the example's own builders, with no
// prefs file, a clean billing store and a fixed random seed.
using System.Linq;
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

	/// <summary>The object at a path: root name, then children.</summary>
	public static GameObject At(string path)
	{
		string[] parts = path.Split(new[] { '/' }, 2);
		GameObject root = Host.Objects.First(go => go.transform.parent == null && go.name == parts[0]);
		return parts.Length > 1 ? root.transform.Find(parts[1]).gameObject : root;
	}

	public static GameProgress Progress { get { return GameObject.Find("GameProgress").GetComponent<GameProgress>(); } }
}
