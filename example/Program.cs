using System;
using System.Globalization;
using UnityEngine;

// The host: makes the scenes in code (Scenes), loads scene 0, then plays the player's commands
// from standard input: tap NAME, tap X Y, drag X1 Y1 X2 Y2, key NAME, wait SECONDS, show.
public static class Program {

	public static void Main (string[] args) {
		PhotonNetwork.opponentWaiting = Array.IndexOf(args, "--online") >= 0;
		Scenes.Install();
		Engine.onLevelLoaded = level => Console.WriteLine("-- scene " + level + " loaded");
		Engine.LoadLevel(0);
		string line;
		while ((line = Console.ReadLine()) != null) {
			string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#")) continue;
			try {
				Play(words, line.Trim().Substring(words[0].Length).Trim());
			} catch (Exception e) {
				Console.WriteLine("! " + e.Message);
			}
		}
	}

	static void Play (string[] words, string rest) {
		switch (words[0]) {
			case "tap":
				float x;
				if (words.Length == 3 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x)) {
					Engine.Tap(x, Number(words[2]));
					break;
				}
				GameObject target = GameObject.Find(rest);
				if (target == null) Console.WriteLine("! no active object " + rest);
				else Engine.Tap(target);
				break;
			case "drag": Engine.Drag(Number(words[1]), Number(words[2]), Number(words[3]), Number(words[4])); break;
			case "key": Engine.Key((KeyCode)Enum.Parse(typeof(KeyCode), rest)); break;
			case "wait": Engine.Run(Number(rest)); break;
			case "show": Show(); break;
			default: Console.WriteLine("! unknown command " + words[0]); break;
		}
	}

	static float Number (string word) {
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	// every active text, in the order the objects were made
	static void Show () {
		UnityEngine.UI.Text[] texts = UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Text>();
		TextMesh[] meshes = UnityEngine.Object.FindObjectsOfType<TextMesh>();
		for (int i = texts.Length - 1; i >= 0; i--) Console.WriteLine(Path(texts[i].transform) + ": " + texts[i].text);
		for (int i = meshes.Length - 1; i >= 0; i--) Console.WriteLine(Path(meshes[i].transform) + ": " + meshes[i].text);
	}

	static string Path (Transform t) {
		return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
	}
}
