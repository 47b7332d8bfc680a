/*
 * Checks the player's controls and bullets in Level 1 with the red enemy held. It covers driving
 * and stopping at walls, barrel aim and the two-second fire rate, controls going dead at zero
 * lives or once the level is cleared, a ricochet, and the turret's single bullet.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : Game
{
	public LevelTests ()
	{
		Run ("load Level 1");
		Hold ("Red");
	}

	static string Where (string name) => Shown ().First (line => line.StartsWith ("object " + name + " "));

	/// <summary>
	/// Bullets fired sideways never change y, so an exact row tells who fired them: -4 for the
	/// player's tank and 6 for the turret.
	/// </summary>
	static Rigidbody[] Bullets (float row) =>
		Engine.objects.Where (o => o.tag == "Bullet" && o.transform.position.y == row).Select (o => o.GetComponent<Rigidbody> ()).ToArray ();

	[Fact]
	public void WasdTurnsTheTankThenDrivesItUntilAWall ()
	{
		Run ("hold d 0.5");
		Assert.Equal ("object Tank tag TankBody at -1.20 -4.00 angle 180.00", Where ("Tank"));
		Run ("hold w 0.5");
		Assert.Equal ("object Tank tag TankBody at -1.20 0.80 angle 270.00", Where ("Tank"));
		Run ("hold s 0.5");
		Assert.Equal ("object Tank tag TankBody at -1.20 -4.00 angle 90.00", Where ("Tank"));
		// The tank stops at -9.5, where its half-unit edge meets the left wall's inner edge at
		// -10.
		Run ("hold a 2", "wait 0.02");
		Assert.Equal ("object Tank tag TankBody at -9.50 -4.00 angle 0.00", Where ("Tank"));
	}

	[Fact]
	public void ArrowsAimTheBarrelAndSpaceFiresEveryTwoSecondsWhileTheLevelRuns ()
	{
		Run ("hold right 0.04");
		Assert.Equal ("object Barrel tag Untagged at -5.00 -4.00 angle 180.00", Where ("Barrel"));
		Run ("hold space 0.04");
		var first = Assert.Single (Bullets (-4));
		Assert.Equal (7.5f, first.velocity.x);
		Run ("hold space 1.9");
		Assert.Single (Bullets (-4));
		// A second shot leaves only once the held time passes two seconds.
		Run ("hold space 0.1");
		Assert.Equal (2, Bullets (-4).Length);

		TankController.playerLives = 0;
		Run ("hold up,space 2.1");
		Assert.Equal ("object Barrel tag Untagged at -5.00 -4.00 angle 180.00", Where ("Barrel"));
		Assert.Equal (2, Bullets (-4).Length);

		TankController.playerLives = 3;
		// With the only enemy gone, the level is cleared and the arrows no longer turn the barrel.
		Object.Destroy (Find ("Red Tank"));
		Run ("wait 0.02", "hold up,space 2.1");
		Assert.Equal ("object Barrel tag Untagged at -5.00 -4.00 angle 180.00", Where ("Barrel"));
	}

	[Fact]
	public void ABulletRicochetsOffAWallAndStopsWhenTheLivesRunOut ()
	{
		Run ("hold up 0.04", "hold space 0.02", "wait 1.5");
		var bullet = Engine.objects.Single (o => o.tag == "Bullet" && o.transform.position.x == -6).GetComponent<Rigidbody> ();
		Assert.Equal (-7.5f, bullet.velocity.y);
		// The bullet has bounced: the top wall's inner edge is at 7 and the bullet is 0.3 across,
		// so its centre stays below 6.85.
		Assert.True (bullet.position.y < 6.85f);

		TankController.playerLives = 0;
		Run ("wait 0.02");
		var stopped = bullet.position;
		Run ("wait 0.5");
		Assert.Equal (stopped.y, bullet.position.y);
	}

	[Fact]
	public void TheTurretFiresOnceToTheRightAndItsBulletGoesAtTheSecondHit ()
	{
		Run ("wait 0.1");
		var bullet = Assert.Single (Bullets (6));
		Assert.Equal (7.5f, bullet.velocity.x);
		Run ("wait 3");
		// After 3 s the turret's bullet is heading back from the right wall; after 3 more seconds
		// it is gone.
		Assert.Equal (-7.5f, Assert.Single (Bullets (6)).velocity.x);
		Run ("wait 3");
		Assert.Empty (Bullets (6));
	}
}
