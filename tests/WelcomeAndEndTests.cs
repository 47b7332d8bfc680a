/*
 * Tests drive the welcome and end scenes through scripted commands, then check the labels and
 * buttons shown and the arrays saved in PlayerPrefs. Each test registers users and logs in before
 * it makes its assertions.
 */
using UnityEngine;
using Xunit;

public class WelcomeAndEndTests : Game
{
	[Fact]
	public void RegisteringSavesTheUserWithFiveZeroScores ()
	{
		// The third field ("px") differs from the second ("pw"), so registration is refused with
		// "No Match" until the third field is retyped.
		Run ("click Sign Me Up", "type 0 bob", "type 1 pw", "type 2 px", "click Register", "wait 0.02");
		Assert.Contains ("label No Match", Shown ());
		Run ("type 2 pw", "click Register", "wait 0.02");
		Assert.Contains ("button Log In", Shown ());
		Assert.Equal (new [] { "bob" }, PlayerPrefsX.GetStringArray ("Usernames"));
		var passwords = PlayerPrefsX.GetStringArray ("Passwords");
		Assert.Single (passwords);
		// The saved password must not be the typed text.
		Assert.NotEqual ("pw", passwords [0]);
		Assert.Equal (new [] { "0", "0", "0", "0", "0" }, PlayerPrefsX.GetStringArray ("bob"));

		Register ("bob", "other");
		Assert.Contains ("label Invalid", Shown ());
		// A username equal to an existing stored key ("Passwords") is refused, and the passwords
		// array must stay unchanged.
		Run ("type 0 Passwords", "click Register", "wait 0.02");
		Assert.Contains ("label Invalid", Shown ());
		Assert.Equal (passwords, PlayerPrefsX.GetStringArray ("Passwords"));
		Run ("click Back", "wait 0.02");
		Assert.Contains ("button Sign Me Up", Shown ());
	}

	[Fact]
	public void LoggingInShowsTheFiveBestScoresAndLastsAcrossRestarts ()
	{
		Register ("ann", "a1");
		Register ("bob", "pw");
		LogIn ("bob", "wrong");
		Assert.Contains ("label Check Again", Shown ());
		LogIn ("nobody", "pw");
		Assert.Contains ("label Check Again", Shown ());

		LogIn ("bob", "pw");
		Assert.Equal (new [] { "label bob", "label 1st  0 Pts", "label 2nd  0 Pts", "label 3rd  0 Pts", "label 4th  0 Pts", "label 5th  0 Pts", "button Log Out", "button Play" },
			Shown () [..8]);
		Run ("click Log Out", "wait 0.02");
		Assert.Contains ("button Log In", Shown ());

		// Starting the host again stands in for a restart, so the login below proves that ann's
		// registration persisted.
		Host.Start ();
		LogIn ("ann", "a1");
		Assert.Contains ("label ann", Shown ());
	}

	[Fact]
	public void PlayLoadsTheFirstLevel ()
	{
		Register ("bob", "pw");
		LogIn ("bob", "pw");
		Run ("click Play");
		Assert.Equal ("Level 1", Application.loadedLevelName);
	}

	[Fact]
	public void TheEndSceneRanksTheTotalAmongTheUsersFiveBestScores ()
	{
		Register ("bob", "pw");
		LogIn ("bob", "pw");
		// With a total of 10, the saved scores 50, 9, 30, 0, 0 plus 10 sort to 50, 30, 10, 9, 0,
		// and one 0 drops out.
		PlayerPrefsX.SetStringArray ("bob", new [] { "50", "9", "30", "0", "0" });
		PlayerPrefs.SetInt ("scoring", 10);

		Run ("load End Scene");
		Assert.Equal (new [] { "label bob finished with \\n10 Pts", "label 1st  50 Pts", "label 2nd  30 Pts", "label 3rd  10 Pts", "label 4th  9 Pts", "label 5th  0 Pts", "button Ok" },
			Shown () [..7]);
		Assert.Equal (new [] { "50", "30", "10", "9", "0" }, PlayerPrefsX.GetStringArray ("bob"));
		// Reading the total for the end scene must also reset it to zero.
		Assert.Equal (0, PlayerPrefs.GetInt ("scoring"));

		Run ("click Ok");
		Assert.Equal ("Welcome", Application.loadedLevelName);
		LogIn ("bob", "pw");
		Assert.Contains ("label 3rd  10 Pts", Shown ());
	}
}
