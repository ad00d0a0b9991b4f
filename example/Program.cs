using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: loads scene 0, then plays the steps read from standard input, one a line.
/// "SECONDS [NAME ...]" holds the named buttons and keys (Jump, Horizontal, Escape, Mouse0) for
/// that long at 60 frames a second; "@METHOD [ARG]" sends the message to every object of the scene.
/// The game state is printed at each change and after each step, with every active text.
/// </summary>
public static class Program {

	public static void Main() {
		Scenes.Register();
		EngineHost.Start(0);
		GameController.GameState state = GameController.CurrentGameState;
		string line;
		while (EngineHost.Running && (line = Console.ReadLine()) != null) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#")) continue;
			if (words[0].StartsWith("@")) {
				EngineHost.Send(words[0].Substring(1), words.Length > 1 ? Argument(words[1]) : null);
			} else {
				int frames = (int)Math.Round(float.Parse(words[0], CultureInfo.InvariantCulture) * 60f);
				for (int i = 0; i < frames && EngineHost.Running; i++) {
					EngineHost.Frame(words.Skip(1).ToArray());
					if (state != GameController.CurrentGameState) Print(state = GameController.CurrentGameState);
				}
			}
			Print(state);
		}
		PlayerPrefs.Save();
		Console.WriteLine("PlayerPrefs:");
		Console.WriteLine(File.ReadAllText(PlayerPrefs.path));
	}

	static object Argument(string word) {
		if (bool.TryParse(word, out bool flag)) return flag;
		if (float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out float number)) return number;
		return word;
	}

	static void Print(GameController.GameState state) {
		GameObject root = GameObject.FindWithTag("GameController");
		string texts = root == null ? "splash" : string.Join(" | ", root.GetComponentsInChildren<Text>()
			.Where(t => t.text != "").Select(t => t.gameObject.name + ": " + t.text));
		Console.WriteLine("[" + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + "s " + state + "] " + texts);
	}
}
