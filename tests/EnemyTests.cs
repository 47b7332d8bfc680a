/*
 * Drives levels through host commands and checks the enemies against the player. It covers
 * one-unit enemy moves and a new pick when one is blocked, a boxed-in enemy that waits quietly,
 * enemy fire costing lives, the hits each colour takes to die, scoring across three cleared
 * levels, and game over. It reads and sets script fields that the commands cannot reach.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests : Game
{
	static GameObject Body (string colour) => Find (colour + " Tank Body");

	static void PutTank (float x, float y)
	{
		Find ("Tank").transform.position = new Vector3 (x, y, 0);
	}

	[Fact]
	public void AnEnemyMovesOneUnitAtATimeAndPicksAgainWhenItRunsIntoSomething ()
	{
		Run ("load Level 1");
		var enemy = Body ("Red").GetComponent<EnemyTankBody> ();
		var start = enemy.transform.position;
		// Each direction name pairs with the z angle the enemy should face and the unit vector it
		// moves along: "Up" faces 270 and moves along +y.
		var angles = new [] { ("Up", 270f, Vector3.up), ("Down", 90f, Vector3.down), ("Left", 0f, Vector3.left), ("Right", 180f, Vector3.right) };
		var (direction, angle, way) = angles.Single (a => a.Item1 == enemy.direction);
		Assert.Equal (angle, enemy.transform.eulerAngles.z);
		// Steps one frame at a time until the move ends, for at most 20 frames, or 0.4 s.
		for (int frame = 0; enemy.moving && frame < 20; frame++)
			Run ("wait 0.02");
		var moved = (enemy.transform.position.x - start.x) * way.x + (enemy.transform.position.y - start.y) * way.y;
		// Projects the displacement onto the chosen direction; the range allows the last frame to
		// carry the enemy a little past one unit.
		Assert.InRange (moved, 0.99f, 1.21f);

		Find ("Red Tank Barrel").GetComponent<EnemyBarrelController> ().enabled = false;
		Run ("wait 0.02");
		direction = enemy.direction;
		way = angles.Single (a => a.Item1 == direction).Item3;
		var position = enemy.transform.position;
		// Two 1-wide boxes overlap once their centres are less than 1 apart, so with the tank 1.1
		// ahead, contact comes after the enemy covers 0.1.
		PutTank (position.x + way.x * 1.1f, position.y + way.y * 1.1f);
		for (int frame = 0; enemy.direction == direction && frame < 10; frame++)
			Run ("wait 0.02");
		Assert.NotEqual (direction, enemy.direction);
		// The new move's target is one unit along its own axis from where the enemy picked it.
		position = enemy.transform.position;
		var along = enemy.direction == "Up" || enemy.direction == "Down" ? position.y : position.x;
		Assert.Equal (1, System.Math.Abs (enemy.targetLocationToMove - along), 3);
	}

	[Fact]
	public void AnEnemyWedgedInWithNoWayOpenWaitsWithoutError ()
	{
		Run ("load Level 3");
		Hold ("Blue");
		Find ("Red Tank Barrel").GetComponent<EnemyBarrelController> ().enabled = false;
		var enemy = Body ("Red").GetComponent<EnemyTankBody> ();
		// Here the red box spans 9 to 10 and 6 to 7, touching the right and top walls' inner
		// edges; the blue body below and the player's tank to the left close the other two sides.
		enemy.transform.position = new Vector3 (9.5f, 6.5f, 0);
		Body ("Blue").transform.position = new Vector3 (9.5f, 5.5f, 0);
		PutTank (8.5f, 6.5f);
		enemy.moving = false;
		// The engine writes a script's exception to standard error and goes on, as Unity logs it.
		var standardError = System.Console.Error;
		var errors = new System.IO.StringWriter ();
		System.Console.SetError (errors);
		Run ("wait 0.1");
		System.Console.SetError (standardError);
		// An empty capture means no script threw during the five frames.
		Assert.Equal ("", errors.ToString ());
		Assert.Equal (new Vector3 (9.5f, 6.5f, 0), enemy.transform.position);
	}

	[Fact]
	public void AnEnemyInLineFiresEveryTwoSecondsAndEachHitTakesALife ()
	{
		Run ("load Level 1");
		Body ("Red").GetComponent<EnemyTankBody> ().enabled = false;
		var enemy = Body ("Red").transform.position;
		// Puts the tank five units left on the enemy's row, where the still-enabled barrel can
		// fire along it.
		PutTank (enemy.x - 5, enemy.y);
		Run ("wait 0.5");
		Assert.Equal (2, TankController.playerLives);
		Assert.Equal (new [] { "label Lives:", "texture Life", "texture Life", "texture No Life" }, Shown () [..4]);
		Run ("wait 2");
		Assert.Equal (1, TankController.playerLives);
	}

	[Theory]
	[InlineData ("Red", 5)]
	[InlineData ("Blue", 2)]
	[InlineData ("Black", 8)]
	public void AnEnemyTankDiesAtItsLastHitPointAndIsGoneSoonAfter (string colour, int bullets)
	{
		Run ("load Level 3");
		foreach (var other in new [] { "Red", "Blue", "Black" })
			Hold (other);
		var body = Body (colour);
		// Four units left of the target on its row; two frames of "right" turn the barrel toward
		// it.
		PutTank (body.transform.position.x - 4, body.transform.position.y);
		Run ("hold right 0.04");
		for (int shot = 1; shot < bullets; shot++)
			Run ("hold space 0.3", "wait 1.8");
		Assert.Equal (colour, body.GetComponent<Renderer> ().material.name);
		TwoBulletsInto (body);
		Assert.Equal ("Dead", body.GetComponent<Renderer> ().material.name);
		Assert.Null (Find (colour + " Tank Barrel"));
		Run ("wait 1.5");
		Assert.Null (Find (colour + " Tank"));
		Assert.Null (Find (colour + " Tank Body"));
	}

	static void ClearLevel ()
	{
		// Destroying each Enemy-tagged body's parent removes the whole tank; two frames then run
		// before the scores are read.
		foreach (var body in GameObject.FindGameObjectsWithTag ("Enemy"))
			Object.Destroy (body.transform.parent.gameObject);
		Run ("wait 0.04");
	}

	[Fact]
	public void ClearedLevelsAreScoredAndLeadToTheEndScene ()
	{
		Register ("bob", "pw");
		LogIn ("bob", "pw");
		Run ("click Play");
		Assert.Equal (new [] { "label Lives:", "texture Life", "texture Life", "texture Life" }, Shown () [..4]);
		Assert.Contains ("label Enemies: 1", Shown ());

		ClearLevel ();
		// Level 1 scores 1500 + 3000 + 2000 = 6500, and PlayerPrefs holds the same total under
		// "scoring".
		Assert.Equal (new [] { "label SCORES", "label    Hp:1500", "label  Time:3000", "label Level:2000", "label -------", "label 6500", "button Next" },
			Shown ().SkipWhile (line => line != "label SCORES").Take (7));
		Assert.Equal (6500, PlayerPrefs.GetInt ("scoring"));

		Run ("click Next");
		Assert.Equal ("Level 2", Application.loadedLevelName);
		ClearLevel ();
		Assert.Contains ("label 13000", Shown ());
		Run ("click Next");
		Assert.Equal ("Level 3", Application.loadedLevelName);
		ClearLevel ();
		Assert.Contains ("label 22500", Shown ());
		Run ("click Next");
		Assert.Equal ("End Scene", Application.loadedLevelName);
		// 42000 is 6500 + 13000 + 22500; Show prints the label's newline as a backslash and n.
		Assert.Equal (new [] { "label bob finished with \\n42000 Pts", "label 1st  42000 Pts" }, Shown () [..2]);
	}

	[Fact]
	public void AtNoLivesLeftGameOverLoadsTheEndScene ()
	{
		Run ("load Level 1");
		Hold ("Red");
		// Starting from one life, the two bullets that strike in one step must leave exactly 0.
		TankController.playerLives = 1;
		TwoBulletsInto (Find ("Tank"));
		Assert.Equal (0, TankController.playerLives);
		Assert.Contains ("button Game Over", Shown ());
		Run ("click Game Over");
		Assert.Equal ("End Scene", Application.loadedLevelName);
	}
}
