using UnityEngine;
using System.Security.Cryptography;

[System.Serializable]
public  class IntroScript : MonoBehaviour
{
	//GUIskin you can select in the scene view
	public GUISkin mySkin;

	//strings to store username and password temporarily
	public string password;
	public string username;
	public string rePassword;

	//login status
	public bool loggingIn;
	public bool loggedIn;

	//error checker
	public bool passwordNoMatch;
	public bool usernameInvalid;
	
	//array to store username and password
	public UnityScript.Lang.Array listOfUsername = new UnityScript.Lang.Array ();
	public UnityScript.Lang.Array listOfPassword = new UnityScript.Lang.Array ();
	
	//username of the current user
	public string loggedInUser;

	public UnityScript.Lang.Array myScoreList = new UnityScript.Lang.Array ();

	// Use this for initialization
	public void Start ()
	{
		username = string.Empty;
		password = string.Empty;
		rePassword = string.Empty;

		loggedIn = false;
		loggingIn = true;

		passwordNoMatch = false;
		usernameInvalid = false;

		listOfUsername = PlayerPrefsX.GetStringArray ("Usernames");
		listOfPassword = PlayerPrefsX.GetStringArray ("Passwords");
	}
	
	// Update is called once per frame
	public void Update ()
	{
	
	}

	/// <summary>
	/// Two flags pick the page: loggedIn shows the scores, loggingIn alone shows the login page,
	/// and neither shows the register page; a login made during this call shows the scores from the
	/// next call.
	/// </summary>
	public void OnGUI ()
	{
		GUI.skin = mySkin;

		//LogIn OR Register has been completed
		if (loggedIn)
		{
			// This is reloaded on every OnGUI call, which can run several times a frame.
			myScoreList = PlayerPrefsX.GetStringArray (username);
			GUI.Label (new Rect (Screen.width / 2 - 50, Screen.height / 2 - 200, 200, 50), username);
			// Make a label for Highest Score
			for (int i = 0; i < 5; i ++)
			{
				string count = null;
				if (i == 0)
					count = "1st";
				else if (i == 1)
					count = "2nd";
				else if (i == 2)
					count = "3rd";
				else if (i == 3)
					count = "4th";
				else 
					count = "5th";
				// Five entries are read, so the array under the username must hold at least five,
				// as registration writes.
				GUI.Label (new Rect (Screen.width / 2 - 70, Screen.height / 2 - 160 + 30 * i, 100, 50), count + "  " + myScoreList [i].ToString () + " Pts");
			}
			
			//LogOut and erase all characters inputted
			if (GUI.Button (new Rect (Screen.width / 2 - 90, Screen.height / 2, 60, 40), "Log Out"))
			{
				loggedIn = false;
				loggingIn = true;
				username = string.Empty;
				password = string.Empty;
				rePassword = string.Empty;
				passwordNoMatch = false;
				usernameInvalid = false;
			}
			//Play button, loads "Level 1" scene
			if (GUI.Button (new Rect (Screen.width / 2 - 10, Screen.height / 2, 50, 40), "Play"))
				Application.LoadLevel ("Level 1");
		}

		//Beginning page, logging in
		if (loggingIn && !loggedIn)
		{

			//create text area for username input
			GUI.Label (new Rect (Screen.width / 2 - 100, Screen.height / 2, 100, 50), "      Username:");
			// TextArea returns the edited text, so assigning it back keeps the typing between
			// calls.
			username = GUI.TextArea (new Rect (Screen.width / 2, Screen.height / 2, 100, 20), username);

			//create text area for password input
			GUI.Label (new Rect (Screen.width / 2 - 100, Screen.height / 2 + 20, 100, 50), "       Password:");
			password = GUI.TextArea (new Rect (Screen.width / 2, Screen.height / 2 + 20, 100, 20), password);

			//if the username or the password has not been found, display error message
			if (passwordNoMatch || usernameInvalid)
			{
				GUI.Label (new Rect (Screen.width / 2 + 120, Screen.height / 2, 100, 50), "Check Again");
				GUI.Label (new Rect (Screen.width / 2 + 120, Screen.height / 2 + 20, 100, 50), "Check Again");
			}

			//Log in button calls the username and the password saved, and if they are found in the array, start the game
			if (GUI.Button (new Rect (Screen.width / 2 - 80, Screen.height / 2 + 55, 50, 40), "Log In"))
			{
				// With no saved users the loop never runs, so no flag changes and no error shows.
				for (int i = 0; i < listOfUsername.length; i ++)
				{
					if (username == listOfUsername [i].ToString ())
					{
						usernameInvalid = false;
						if (PasswordMatches (password, listOfPassword [i].ToString ()))
						{
							// The current name is saved and the running level score starts from
							// zero for this session.
							PlayerPrefs.SetString ("user", username);
							PlayerPrefs.SetInt ("scoring", 0);
							passwordNoMatch = false;							
							loggedIn = true;
							break;
						} else
							passwordNoMatch = true;
					} else
						usernameInvalid = true;
				}
			}
			//Register buttons; change the screen to registering page and reset characters
			if (GUI.Button (new Rect (Screen.width / 2 - 10, Screen.height / 2 + 55, 80, 40), "Sign Me Up"))
			{
				loggingIn = false;
				username = string.Empty;
				password = string.Empty;
				rePassword = string.Empty;
				passwordNoMatch = false;
				usernameInvalid = false;
			}
		}
		
		//Register page
		if (!loggingIn && !loggedIn)
		{
			//create a text area for username input
			GUI.Label (new Rect (Screen.width / 2 - 100, Screen.height / 2, 100, 50), "      Username:");
			username = GUI.TextArea (new Rect (Screen.width / 2, Screen.height / 2, 100, 20), username);
			
			//create a text area for password input
			GUI.Label (new Rect (Screen.width / 2 - 100, Screen.height / 2 + 20, 100, 50), "       Password:");
			password = GUI.TextArea (new Rect (Screen.width / 2, Screen.height / 2 + 20, 100, 20), password);

			//create an additional text area for password reinput
			GUI.Label (new Rect (Screen.width / 2 - 100, Screen.height / 2 + 40, 100, 50), "Re - Password:");
			rePassword = GUI.TextArea (new Rect (Screen.width / 2, Screen.height / 2 + 40, 100, 20), rePassword);
			
			//if the passwords does not match, show message
			if (passwordNoMatch)
			{
				GUI.Label (new Rect (Screen.width / 2 + 120, Screen.height / 2 + 20, 100, 50), "No Match");
				GUI.Label (new Rect (Screen.width / 2 + 120, Screen.height / 2 + 40, 100, 50), "No Match");
			}
			//if the username is already taken, show message
			if (usernameInvalid)
				GUI.Label (new Rect (Screen.width / 2 + 120, Screen.height / 2, 100, 50), "Invalid");
			
			//back to log in page
			if (GUI.Button (new Rect (Screen.width / 2 - 80, Screen.height / 2 + 75, 50, 40), "Back"))
			{
				loggingIn = true;
				username = string.Empty;
				password = string.Empty;
				rePassword = string.Empty;
				passwordNoMatch = false;
				usernameInvalid = false;
			}

			//register buttony, start registering process(inlcudingh updating the array to save)
			if (GUI.Button (new Rect (Screen.width / 2 - 10, Screen.height / 2 + 75, 80, 40), "Register"))
			{
				passwordNoMatch = false;
				//a name that the game's own keys in PlayerPrefs use is taken
				usernameInvalid = username == "Usernames" || username == "Passwords" || username == "user" || username == "scoring";
				
				if (password == rePassword)
				{
					passwordNoMatch = false;
					
					foreach (object listName in listOfUsername)
					{
						// object.Equals on two strings compares their characters, case-sensitive.
						if (object.Equals (listName, username))
						{
							usernameInvalid = true;
							break;
						}
					}
					
					if (!usernameInvalid)
					{
						listOfUsername.Add (username);
						// The two lists stay parallel: password entry i belongs to username entry
						// i, so both are appended and saved together.
						listOfPassword.Add (HashPassword (password, RandomNumberGenerator.GetBytes (16)));


						string[] usernameArray = new string [listOfUsername.length];
						for (int i = 0; i < listOfUsername.length; i ++)
							usernameArray [i] = listOfUsername [i].ToString ();
						PlayerPrefsX.SetStringArray ("Usernames", usernameArray);
						
						string[] passwordArray = new string [listOfPassword.length];
						for (int i = 0; i < listOfPassword.length; i ++)
							passwordArray [i] = listOfPassword [i].ToString ();
						PlayerPrefsX.SetStringArray ("Passwords", passwordArray);
						
						string[] myPreviousScore = new string [5];
						myPreviousScore [0] = "0";
						myPreviousScore [1] = "0";
						myPreviousScore [2] = "0";
						myPreviousScore [3] = "0";
						myPreviousScore [4] = "0";
						
						// Each username is itself a PlayerPrefs key holding five score strings,
						// which is why names equal to the game's own keys are refused.
						PlayerPrefsX.SetStringArray (username, myPreviousScore);
						
						// Registering does not log in; the user returns to the login page with
						// empty fields.
						loggingIn = true;
						username = string.Empty;
						password = string.Empty;
						rePassword = string.Empty;
					}
				} else
					passwordNoMatch = true;
			}
		}
	}

	//a password is saved as a salted hash: "pbkdf2:", then the salt and the hash in base 64
	static string HashPassword (string password, byte[] salt)
	{
		// PBKDF2 with SHA-256, 600000 iterations and a 32-byte result; the 16-byte salt becomes 24
		// base 64 characters and the hash 44.
		byte[] hash = Rfc2898DeriveBytes.Pbkdf2 (password, salt, 600000, HashAlgorithmName.SHA256, 32);
		return "pbkdf2:" + System.Convert.ToBase64String (salt) + ":" + System.Convert.ToBase64String (hash);
	}

	//a password saved before passwords were hashed is compared as it was saved
	static bool PasswordMatches (string password, string saved)
	{
		if (!saved.StartsWith ("pbkdf2:"))
			return password == saved;
		// Splitting on ':' works because base 64 uses no colon, so part 1 is the salt; hashing the
		// typed password with that salt rebuilds the whole saved string only when the password is
		// the same.
		return HashPassword (password, System.Convert.FromBase64String (saved.Split (':') [1])) == saved;
	}
}
