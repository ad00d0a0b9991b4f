using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one running game, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game with the example's scenes and plays frames of input, as the example does.
/// </summary>
static class Play {
	public static GameObject Root { get { return GameObject.FindWithTag("GameController"); } }
	public static GameController Game { get { return Root.GetComponent<GameController>(); } }
	public static UIcontroller UI { get { return Root.GetComponent<UIcontroller>(); } }
	public static GameObject Car { get { return Game.playerCar; } }
	public static GameController.GameState State { get { return GameController.CurrentGameState; } }

	/// <summary>A new start of the program in this scene; returns what it prints. PlayerPrefs
	/// come from the tests' own file, emptied unless kept.</summary>
	public static StringWriter Start(int scene = 1, bool keepPrefs = false) {
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "rally-tests-playerprefs.txt");
		if (!keepPrefs) File.Delete(PlayerPrefs.path);
		// A static property starts afresh with the program.
		typeof(GameController).GetProperty("CurrentGameState").SetValue(null, GameController.GameState.Menu);
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		Scenes.Register();
		EngineHost.Start(scene);
		return output;
	}

	public static void Hold(float seconds, params string[] held) {
		for (int i = 0; i < Math.Round(seconds * 60f); i++) EngineHost.Frame(held);
	}

	/// <summary>Held for one frame, let go the next.</summary>
	public static void Press(string name) {
		EngineHost.Frame(name);
		EngineHost.Frame();
	}

	public static void Until(Func<bool> done, params string[] held) {
		for (int frames = 0; !done(); frames++) {
			Assert.True(frames < 120 * 60, "not done after two minutes of game time");
			EngineHost.Frame(held);
		}
	}

	/// <summary>From the menu into Drive: Jump, then the pedal held past the half second.</summary>
	public static void Drive() {
		Press("Jump");
		Hold(0.6f, "Horizontal");
		Assert.Equal(GameController.GameState.Drive, State);
	}

	/// <summary>A short run to the score screen, with this best distance saved before it.</summary>
	public static void ToScore(int record) {
		PlayerPrefs.SetInt("Record Distance", record);
		Drive();
		Until(() => State == GameController.GameState.Score);
	}
}
