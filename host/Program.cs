// The host example: does Unity's part for the game. It loads a scene, runs frames, delivers taps and prints the screen, one command a line from standard input.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Program {
	public static int Main (string[] args) {
		Start (args.Length > 0 ? args [0] : "TopScene");
		string line;
		while (!Application.quitting && (line = Console.ReadLine ()) != null && line.Trim () != "quit") {
			Console.Write (Execute (line));
		}
		PlayerPrefs.Save ();
		return 0;
	}

	public static void Start (string scene) {
		SceneRunner.LoadScene (scene);
		SceneRunner.RunFrame ();
	}

	/// <summary>Runs one command, then at least one frame, and returns what it prints.</summary>
	public static string Execute (string line) {
		StringBuilder output = new StringBuilder ();
		string[] words = line.Trim ().Split (new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		int frames = 1;
		switch (words.Length == 0 ? "" : words [0]) {
		case "click": case "press": case "release":
			GameObject target = GameObject.Find (words [1]);
			if (!target.activeInHierarchy) { output.AppendLine (words [1] + " is not showing"); break; }
			if (words [0] == "click") { SceneRunner.Click (target); } else if (words [0] == "press") { SceneRunner.Press (target); } else { SceneRunner.Release (target); }
			break;
		case "type":
			GameObject.Find (words [1]).GetComponent<UILabel> ().text = words.Length > 2 ? words [2] : "";
			break;
		case "wait":
			frames = Math.Max (1, (int)Math.Round (float.Parse (words [1], CultureInfo.InvariantCulture) / SceneRunner.FrameTime));
			break;
		case "show":
			string under = words.Length > 1 ? words [1] : "";
			foreach (var entry in SceneRunner.ActiveObjects ().Where (e => under == "" || e.Key == under || e.Key.StartsWith (under + "/"))) {
				string shown = Shown (entry.Value);
				if (shown != null) { output.AppendLine (entry.Key + ": " + shown); }
			}
			return output.ToString ();
		default:
			output.AppendLine ("commands: click PATH, press PATH, release PATH, type PATH TEXT, wait SECONDS, show [PATH], quit");
			return output.ToString ();
		}
		for (int i = 0; i < frames && !Application.quitting; i++) { SceneRunner.RunFrame (); }
		return output.ToString ();
	}

	/// <summary>A label's text, a sprite's or texture's name, a sprite animation's name, or a button; null when the object shows nothing.</summary>
	static string Shown (GameObject go) {
		foreach (Component c in go.components) {
			UILabel label = c as UILabel;
			if (label != null && label.text != "") { return label.text.Replace ("\n", "\\n"); }
			UISprite sprite = c as UISprite;
			if (sprite != null && !string.IsNullOrEmpty (sprite.spriteName)) { return "<sprite " + sprite.spriteName + ">"; }
			UITexture texture = c as UITexture;
			if (texture != null && texture.mainTexture != null) { return "<texture " + texture.mainTexture.name + ">"; }
			SsSprite ss = c as SsSprite;
			if (ss != null && ss.Animation != go) { return "<animation " + ss.Animation.name + ">"; }
		}
		return go.components.OfType<BoxCollider> ().Any () ? "<button>" : null;
	}
}
