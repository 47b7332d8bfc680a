using UnityEngine;

[System.Serializable]
public  class Scoring : MonoBehaviour
{
	//skin you can select on the editor
	public GUISkin mySkin;

	//images for lives
	public Texture imageHasLive;
	public Texture imageHasNoLive;
	
	public float timer;

	//flag if the score has been checked
	public bool scoreChecked;

	//number of the enemies alive
	public int numberOfEnemies;

	//Array of all enemy tags in the scence
	[System.NonSerialized]
	public static GameObject[] gos;

	public int timePoints;
	public int hpPoints;
	public int levelPoints;

	// Use this for initialization
	public void Start ()
	{

		timer = 0;
	}
	
	// Update is called once per frame
	public void Update ()
	{
		// TankController reads this static array as well; it stays null until this Update first
		// runs.
		gos = GameObject.FindGameObjectsWithTag ("Enemy");
		
		//count time while the level is running
		if (TankController.playerLives > 0 && gos.Length > 0)
			timer += Time.deltaTime;

		//Score check phase
		if (gos.Length == 0 && !scoreChecked)
		{

			//Level 1 process
			if (Application.loadedLevelName == "Level 1")
			{
				// E.g. Level 1 cleared in 45 seconds with 2 lives: 1000 + 2000 + 2000 = 5000 added
				// to "scoring"; at 91 seconds or more timePoints keeps its previous value, 0 in a
				// fresh scene.
				hpPoints = 500 * TankController.playerLives;

				// The timer stopped when the last enemy went, so these bands rate the clear time.
				if (timer < 31)
					timePoints = 3000;
				else if (timer < 61)
					timePoints = 2000;
				else if (timer < 91)
					timePoints = 500;
				
				levelPoints = 2000;
			}
			
			//Level 2 process
			if (Application.loadedLevelName == "Level 2")
			{
				hpPoints = 1000 * TankController.playerLives;
				
				if (timer < 31)
					timePoints = 5000;
				else if (timer < 61)
					timePoints = 3000;
				else if (timer < 91)
					timePoints = 1000;
				
				levelPoints = 5000;
			}

			//Level 3 Process
			if (Application.loadedLevelName == "Level 3")
			{
				hpPoints = 1500 * TankController.playerLives;
				
				if (timer < 31)
					timePoints = 9000;
				else if (timer < 61)
					timePoints = 5000;
				else if (timer < 91)
					timePoints = 2000;
				
				levelPoints = 9000;
			}

			int previousScore = PlayerPrefs.GetInt ("scoring");
			previousScore = previousScore + hpPoints + levelPoints + timePoints;
			PlayerPrefs.SetInt ("scoring", previousScore);
			
			// Without this flag the points would be added again every frame once the enemies are
			// gone.
			scoreChecked = true;
		}
	}

	public void OnGUI ()
	{
		//skin
		GUI.skin = mySkin;
	
		//Display how many lives a player has in the corner
		GUI.Label (new Rect (20, 20, 50, 50), "Lives: ");
		// Any count other than 1 to 3 shows three empty icons.
		if (TankController.playerLives == 3)
		{
			GUI.Label (new Rect (60, 20, 50, 20), imageHasLive);
			GUI.Label (new Rect (80, 20, 50, 20), imageHasLive);
			GUI.Label (new Rect (100, 20, 50, 20), imageHasLive);
		}
		else if (TankController.playerLives == 2)
		{
			GUI.Label (new Rect (60, 20, 50, 20), imageHasLive);
			GUI.Label (new Rect (80, 20, 50, 20), imageHasLive);
			GUI.Label (new Rect (100, 20, 50, 20), imageHasNoLive);
		}
		else if (TankController.playerLives == 1)
		{
			GUI.Label (new Rect (60, 20, 50, 20), imageHasLive);
			GUI.Label (new Rect (80, 20, 50, 20), imageHasNoLive);
			GUI.Label (new Rect (100, 20, 50, 20), imageHasNoLive);
		}
		else
		{
			GUI.Label (new Rect (60, 20, 50, 20), imageHasNoLive);
			GUI.Label (new Rect (80, 20, 50, 20), imageHasNoLive);
			GUI.Label (new Rect (100, 20, 50, 20), imageHasNoLive);
		}

		//time and number of the enemies
		GUI.Label (new Rect (Screen.width - 100, 20, 50, 50), "Time: " + timer);
		GUI.Label (new Rect (Screen.width / 2 - 80, 20, 100, 50), "Enemies: " + gos.Length);

		//if the score has been checked, display he score chart in the scene
		if (scoreChecked)
		{
			GUI.Label (new Rect (Screen.width / 2, Screen.height / 2 - 100, 100, 50), "SCORES");
			GUI.Label (new Rect (Screen.width / 2 - 50, Screen.height / 2 - 80, 100, 50), "   Hp:" + hpPoints);
			GUI.Label (new Rect (Screen.width / 2 - 50, Screen.height / 2 - 60, 100, 50), " Time:" + timePoints);
			GUI.Label (new Rect (Screen.width / 2 - 50, Screen.height / 2 - 40, 100, 50), "Level:" + levelPoints);
			GUI.Label (new Rect (Screen.width / 2 - 30, Screen.height / 2 - 30, 100, 50), "-------");
			// This total covers this level only; "scoring" holds the running sum.
			GUI.Label (new Rect (Screen.width / 2 - 20, Screen.height / 2 - 10, 100, 50), (hpPoints + levelPoints + timePoints).ToString ());
			if (GUI.Button (new Rect (Screen.width / 2 - 10, Screen.height / 2 + 55, 80, 40), "Next"))
			{
				// These names must match the scene names exactly, or the button loads nothing.
				if (Application.loadedLevelName == "Level 3")
					Application.LoadLevel ("End Scene");// if it is the last level, load the end scene
	
				if (Application.loadedLevelName == "Level 2")
					Application.LoadLevel ("Level 3");// if it is not the last level, load the next level
	
				if (Application.loadedLevelName == "Level 1")
					Application.LoadLevel ("Level 2");// if it is not the last level, load the next level
			}
		}

		//if the playe has no live left, game is over and the end scene is loaded
		if (TankController.playerLives == 0)
		{
			if (GUI.Button (new Rect (Screen.width / 2, Screen.height / 2, 100, 100), "Game Over"))
				Application.LoadLevel ("End Scene");
		}
	}
}
