/*
 * Records the finished game's score for the logged-in user and shows their best five. Start merges
 * the score from PlayerPrefs into the user's saved list, sorts it highest first, saves it back and
 * clears the score. OnGUI draws the result, and its Ok button loads the Welcome scene.
 */
using UnityEngine;
using System;
using UnityScript.Lang;


[System.Serializable]
public class EndingScript : MonoBehaviour {

	public int totalPoints;
	public string loggedInUser;
	public UnityScript.Lang.Array myScoreList = new UnityScript.Lang.Array();
	public GUISkin mySkin;
	// Use this for initialization
	public virtual void Start () {
		loggedInUser = PlayerPrefs.GetString ("user");
		totalPoints = PlayerPrefs.GetInt ("scoring");
		// Saved scores are strings keyed by the user name, and each must parse as an int or
		// int.Parse below throws.
		myScoreList = PlayerPrefsX.GetStringArray (loggedInUser);
		myScoreList.Add (totalPoints);
		int[] scoreNumbers = new int[myScoreList.length];
		for (int i=0; i<myScoreList.length; i++)
			scoreNumbers[i] = int.Parse(myScoreList [i].ToString());
		myScoreList = scoreNumbers;
		myScoreList.sort ();
		// Sorting ascending and then reversing gives highest first. For example, a saved list of
		// 50, 30, 20, 10, 5 plus a new 25 becomes 50, 30, 25, 20, 10, 5, and removing index 5
		// drops the 5.
		myScoreList.Reverse ();
		if (myScoreList.length > 5) {
			myScoreList.RemoveAt(5);}
		String[] scoreStrings = new String[myScoreList.length];
		for (int i=0; i<myScoreList.length; i++)
			scoreStrings[i] = myScoreList [i].ToString();
		PlayerPrefsX.SetStringArray (loggedInUser, scoreStrings);
		PlayerPrefs.SetInt ("scoring", 0);
	}

	public virtual void Update () {
		
	}

	public virtual void OnGUI(){
		GUI.skin = mySkin;
		GUI.Label (new Rect( Screen.width / 2-50 , Screen.height / 2 - 100, 200,50), loggedInUser + " finished with \n" + totalPoints + " Pts");
		for(int i = 0; i < 5 && i < myScoreList.length; i++){
			String text = null;
			if(i == 0)
				text = "1st";
			else if(i == 1)
				text = "2nd";
			else if(i == 2)
				text = "3rd";
			else if(i == 3)
				text = "4th";
			else
				text = "5th";
			GUI.Label (new Rect( Screen.width / 2-70 , Screen.height / 2 - 60 + 30*i, 100,50), text+"  "+myScoreList[i].ToString()+" Pts");
		}
		if (GUI.Button (new Rect (Screen.width / 2-10, (Screen.height / 2)+ 100,50 ,40), "Ok")) 
			Application.LoadLevel ("Welcome");
		
	}

}
