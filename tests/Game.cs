using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The game keeps its scene and its players' data in one process and one working directory.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test starts the host on the Welcome screen, in a working directory of its own.
public abstract class Game : IDisposable
{
	readonly string folder = Directory.CreateTempSubdirectory ("tanks").FullName;

	protected Game ()
	{
		Directory.SetCurrentDirectory (folder);
		Host.Start ();
	}

	public void Dispose ()
	{
		Directory.SetCurrentDirectory (Path.GetTempPath ());
		Directory.Delete (folder, true);
	}

	protected static string Run (params string[] commands)
	{
		var output = new StringWriter ();
		foreach (var command in commands)
			Host.Execute (command, output);
		return output.ToString ();
	}

	// What the last frame drew, a line each.
	protected static string[] Shown () => Run ("show").Split ('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);

	protected static void Register (string name, string password)
	{
		Run ("click Sign Me Up", "type 0 " + name, "type 1 " + password, "type 2 " + password, "click Register", "wait 0.02");
	}

	protected static void LogIn (string name, string password)
	{
		Run ("type 0 " + name, "type 1 " + password, "click Log In", "wait 0.02");
	}

	// Holds an enemy where it is, its barrel silent.
	protected static void Hold (string colour)
	{
		Find (colour + " Tank Body").GetComponent<EnemyTankBody> ().enabled = false;
		Find (colour + " Tank Barrel").GetComponent<EnemyBarrelController> ().enabled = false;
	}

	// Two of the player's bullets, either side of the target's centre, strike it in the same physics step.
	protected static void TwoBulletsInto (GameObject target)
	{
		var bullet = Find ("Barrel").GetComponent<BarrelController> ().myBullet;
		var at = target.transform.position;
		UnityEngine.Object.Instantiate (bullet, new Vector3 (at.x - 0.4f, at.y, 0), new Quaternion ());
		UnityEngine.Object.Instantiate (bullet, new Vector3 (at.x + 0.4f, at.y, 0), new Quaternion ());
		Run ("wait 0.02");
	}

	protected static GameObject Find (string name) => Engine.objects.FirstOrDefault (o => o.name == name);
}
