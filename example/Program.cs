// The start: does the engine's part for the game's scripts on the stand-in engine. It builds each
// scene in code, runs frames of 1/30 s and reads commands from standard input, one a line:
//   wait S | click X Y | tap X Y [S] | tilt X Y Z | key NAME | axis NAME V | show
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	const float Frame = 1 / 30f;

	static float F (string s) { return float.Parse (s, CultureInfo.InvariantCulture); }

	public static void Main ()
	{
		Scenes.Register ();
		Engine.SceneLoaded += name => Console.WriteLine ("scene: " + name);
		Engine.Load (Scenes.Intro);
		string line;
		while ((line = Console.ReadLine ()) != null) {
			string[] w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) continue;
			try {
				Run (w);
			} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) {
				Console.WriteLine ("? " + line);
			}
		}
	}

	static void Run (string[] w)
	{
		switch (w [0]) {
		case "wait":
			Engine.Run (F (w [1]), Frame);
			break;
		case "click":
			Input.SetMouse (true, F (w [1]), F (w [2]));
			Engine.Step (Frame);
			Input.SetMouse (false, F (w [1]), F (w [2]));
			Engine.Step (Frame);
			break;
		case "tap":
			Input.SetTouches (new Vector2 (F (w [1]), F (w [2])));
			Engine.Run (Math.Max (Frame, w.Length > 3 ? F (w [3]) : Frame), Frame);
			Input.SetTouches ();
			Engine.Step (Frame);
			break;
		case "tilt":
			Input.acceleration = new Vector3 (F (w [1]), F (w [2]), F (w [3]));
			break;
		case "key":
			Input.SetButton (w [1], true);
			Engine.Step (Frame);
			Input.SetButton (w [1], false);
			break;
		case "axis":
			Input.SetAxis (w [1], F (w [2]));
			break;
		case "show":
			Show ();
			break;
		default:
			Console.WriteLine ("? " + string.Join (" ", w));
			break;
		}
	}

	/// <summary>The loaded scene and its active objects, each with the text it shows.</summary>
	static void Show ()
	{
		Console.WriteLine ("scene " + Application.loadedLevelName + " at " + Time.time.ToString ("F2", CultureInfo.InvariantCulture) + " s");
		var shown = Engine.Live ().Where (g => g.activeInHierarchy && (g.transform.parent == null || g.GetComponent<TextMesh> () != null));
		foreach (var group in shown.GroupBy (g => g.name)) {
			GameObject g = group.First ();
			string text = g.GetComponent<TextMesh> ()?.text ?? g.guiText?.text;
			Console.WriteLine ("  " + g.name + (group.Count () > 1 ? " x" + group.Count () : " " + g.transform.position)
				+ (string.IsNullOrEmpty (text) ? "" : " \"" + text + "\""));
		}
	}
}
