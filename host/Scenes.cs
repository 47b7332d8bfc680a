// The scenes of the example host, built in code in place of Unity's scene files, with blank
// placeholder art: a texture or material is only a name.
using System;
using UnityEngine;

public static class Scenes
{
	public static void Build (string scene)
	{
		switch (scene) {
		case "Welcome":
			new GameObject ("Welcome").AddComponent<IntroScript> ();
			break;
		case "End Scene":
			new GameObject ("End Scene").AddComponent<EndingScript> ();
			break;
		case "Level 1":
		case "Level 2":
		case "Level 3":
			// The level number is the character after "Level ": for "Level 2", scene [6] is '2',
			// and '2' - '0' gives 2.
			Level (scene [6] - '0');
			break;
		default:
			// Host.Execute catches this ArgumentException and prints it as a "cannot load" line.
			throw new ArgumentException ("there is no scene " + scene);
		}
	}

	// An arena 20 wide and 14 high inside its walls, the player's tank in the lower left.
	static void Level (int number)
	{
		var scoring = new GameObject ("Scoring").AddComponent<Scoring> ();
		scoring.imageHasLive = new Texture { name = "Life" };
		scoring.imageHasNoLive = new Texture { name = "No Life" };
		// Each wall is 1 thick: the left one at -10.5 spans -11 to -10, and the top one at 7.5
		// spans 7 to 8, so the inner edges lie at x = ±10 and y = ±7.
		Make ("Left Wall", "Untagged", -10.5f, 0, 1, 16);
		Make ("Right Wall", "Untagged", 10.5f, 0, 1, 16);
		Make ("Top Wall", "Untagged", 0, 7.5f, 22, 1);
		Make ("Bottom Wall", "Untagged", 0, -7.5f, 22, 1);

		var prefab = Make ("Bullet", "Bullet", 0, 0, 0.3f, 0.3f);
		// The bullet is a prefab kept out of the scene, so it runs no frames and has no physics;
		// Object.Instantiate copies its components into each new bullet.
		Engine.objects.Remove (prefab);
		// Barrels and the turret hold this Rigidbody, and Instantiate returns the copy's
		// Rigidbody, because it picks the copy's component of the original's type.
		var bullet = prefab.AddComponent<Rigidbody> ();
		prefab.AddComponent<BulletController> ();

		var tank = Make ("Tank", "TankBody", -6, -4, 1, 1);
		tank.AddComponent<Rigidbody> ();
		tank.AddComponent<TankController> ();
		// With no width, the barrel gets no BoxCollider and so takes part in no collision.
		var barrel = Make ("Barrel", "Untagged", -7, -4).AddComponent<BarrelController> ();
		barrel.tankBody = tank.transform;
		barrel.myBullet = bullet;

		// Red appears in every level, Blue from Level 2 on, and Black only in Level 3; the turret
		// stands only in Level 1.
		Enemy ("Red", 6, 2, bullet);
		if (number >= 2)
			Enemy ("Blue", 6, -1, bullet);
		if (number == 3)
			Enemy ("Black", 0, 4, bullet);
		if (number == 1) {
			var turret = Make ("Turret", "Untagged", -9, 6).AddComponent<Collision> ();
			turret.myBullet = bullet;
		}
	}

	// A parent holding the tank's body and its barrel.
	static void Enemy (string colour, float x, float y, Rigidbody bullet)
	{
		var tank = Make (colour + " Tank", "Untagged", x, y);
		// Only the body has a box and the Enemy tag; destroying the parent also removes the body
		// and the barrel, because Engine removes children with their parent.
		var body = Make (colour + " Tank Body", "Enemy", x, y, 1, 1, tank.transform);
		body.AddComponent<Rigidbody> ();
		body.AddComponent<Renderer> ().material = new Material { name = colour };
		body.AddComponent<EnemyTankBody> ();
		var barrel = Make (colour + " Tank Barrel", "Untagged", x - 1, y, parent: tank.transform);
		barrel.AddComponent<Rigidbody> ();
		var aim = barrel.AddComponent<EnemyBarrelController> ();
		aim.tankBody = body.transform;
		aim.bullet = bullet;
		var dead = new Material { name = "Dead" };
		switch (colour) {
		case "Red":
			var red = body.AddComponent<RedTankProperties> ();
			red.barrel = barrel.transform;
			red.deadTank = dead;
			break;
		case "Blue":
			var blue = body.AddComponent<BlueTankProperties> ();
			blue.barrel = barrel.transform;
			blue.deadTank = dead;
			break;
		// Any colour other than Red or Blue gets the black tank's properties.
		default:
			var black = body.AddComponent<BlackTankProperties> ();
			black.barrel = barrel.transform;
			black.deadTank = dead;
			break;
		}
	}

	/// <summary>
	/// A width of 0 leaves the scale at 1 and adds no BoxCollider; height is used only when width
	/// is set.
	/// </summary>
	static GameObject Make (string name, string tag, float x, float y, float width = 0, float height = 0, Transform parent = null)
	{
		var made = new GameObject (name) { tag = tag };
		made.transform.position = new Vector3 (x, y, 0);
		made.transform.parent = parent;
		if (width > 0) {
			made.transform.localScale = new Vector3 (width, height, 1);
			made.AddComponent<BoxCollider> ();
		}
		return made;
	}
}
