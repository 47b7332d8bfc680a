// The example host: it plays Unity's part and no more. It builds each scene's objects in code when a
// level is loaded, starts on "Welcome", runs frames and reads commands, one a line, from standard input.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Host
{
	public static void Main ()
	{
		Start ();
		string line;
		while ((line = Console.In.ReadLine ()) != null)
			Execute (line, Console.Out);
	}

	public static void Start ()
	{
		Engine.buildScene = Scenes.Build;
		Engine.Load ("Welcome");
		Engine.Frame ();
	}

	public static void Execute (string line, TextWriter output)
	{
		var words = line.Trim ().Split (' ', 2);
		var rest = words.Length > 1 ? words [1] : "";
		try {
			switch (words [0]) {
			case "load":
				Engine.Load (rest);
				Engine.Frame ();
				break;
			case "type":
				var field = rest.Split (' ', 2);
				Engine.typed [int.Parse (field [0])] = field.Length > 1 ? field [1] : "";
				break;
			case "click":
				Engine.pressed = rest;
				if (Engine.Frame ())
					Engine.Frame ();
				break;
			case "hold":
				var held = rest.Split (' ');
				Run (held [1], held [0]);
				break;
			case "wait":
				Run (rest);
				break;
			case "show":
				Show (output);
				break;
			case "":
				break;
			default:
				output.WriteLine ("unknown command: " + line);
				break;
			}
		} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) {
			output.WriteLine ("cannot " + line + ": " + e.Message);
		}
	}

	// Runs frames for that many seconds, with the keys held.
	static void Run (string seconds, string keys = "")
	{
		int frames = (int)Math.Round (float.Parse (seconds, CultureInfo.InvariantCulture) / Time.deltaTime);
		Engine.keys.UnionWith (keys.Split (','));
		for (int i = 0; i < frames; i++)
			Engine.Frame ();
		Engine.keys.Clear ();
	}

	static void Show (TextWriter output)
	{
		foreach (var drawn in Engine.drawn)
			output.WriteLine (drawn.Replace ("\n", "\\n"));
		foreach (var o in Engine.objects) {
			var p = o.transform.position;
			output.WriteLine (FormattableString.Invariant ($"object {o.name} tag {o.tag} at {p.x:0.00} {p.y:0.00} angle {o.transform.eulerAngles.z:0.00}"));
		}
	}
}
