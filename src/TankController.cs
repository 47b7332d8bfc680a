using UnityEngine;

[System.Serializable]
public  class TankController : MonoBehaviour
{
	//current z value at the euler angle
	public float arrangePosition;

	//number of lives the player has left
	[System.NonSerialized]
	public static int playerLives;

	// Use this for initialization
	public void Start ()
	{
		arrangePosition = 0;
		// playerLives is static and reset here, so every scene with a TankController starts at
		// three lives, and Scoring and the enemies read that same count.
		playerLives = 3;	
	}

	public void FixedUpdate ()
	{
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
	}

	// Update is called once per frame
	public void Update ()
	{
		//as long as there are lives left, the game keeps playing
		if (playerLives > 0 && Scoring.gos.Length > 0)
		{
			// The stored facing is reapplied each frame, so the z angle stays on one of 0, 90, 180
			// or 270.
			var rotation = transform.rotation;
			var euler = rotation.eulerAngles;
			euler.z = arrangePosition;
			rotation.eulerAngles = euler;
			transform.rotation = rotation;
	
			//if d is pressed, the tank moves right and face 180 degree
			if (Input.GetKey ("d"))
			{
				// Turning sets z to exactly 180, so the next frame falls in the band and moves;
				// the first frame of a press only turns.
				if (transform.eulerAngles.z >= 179 && transform.eulerAngles.z <= 181)
					transform.Translate(Vector3.left * 10 * Time.deltaTime);
				else
				{
					arrangePosition = 180;
					var newRotation = transform.rotation;
					var newEuler = newRotation.eulerAngles;
					newEuler.z = 180;
					newRotation.eulerAngles = newEuler;
					transform.rotation = newRotation;
				}
			}
			
			//if a is pressed, the tank moves left and face 0 degree
			if (Input.GetKey ("a"))
			{
				// eulerAngles reports 0 to 360, so facing 0 can read just under 360, hence both
				// ranges.
				if ((transform.eulerAngles.z >= 0 && transform.eulerAngles.z <= 1) ||(transform.eulerAngles.z >= 359 && transform.eulerAngles.z <= 360))
					transform.Translate(Vector3.left * 10 * Time.deltaTime);
				else
				{
					arrangePosition = 0;
					var newRotation = transform.rotation;
					var newEuler = newRotation.eulerAngles;
					newEuler.z = 0;
					newRotation.eulerAngles = newEuler;
					transform.rotation = newRotation;
				}
			}
			
			//if s is pressed, the tank moves down and face 90 degree
			if (Input.GetKey ("s"))
			{
				if (transform.eulerAngles.z >= 89 && transform.eulerAngles.z <= 91)
					transform.Translate(Vector3.left * 10 * Time.deltaTime);
				else
				{
					arrangePosition = 90;
					var newRotation = transform.rotation;
					var newEuler = newRotation.eulerAngles;
					newEuler.z = 90;
					newRotation.eulerAngles = newEuler;
					transform.rotation = newRotation;
				}
			}
			
			//if w is pressed, the tank goes up and face 270 degree
			if (Input.GetKey ("w"))
			{
				if (transform.eulerAngles.z >= 269 && transform.eulerAngles.z <= 271)
					transform.Translate(Vector3.left * 10 * Time.deltaTime);
				else
				{
					arrangePosition = 270;
					var newRotation = transform.rotation;
					var newEuler = newRotation.eulerAngles;
					newEuler.z = 270;
					newRotation.eulerAngles = newEuler;
					transform.rotation = newRotation;
				}
			}
		}
	}

	//the tank collides with the bullet of the enemy. It reduces the live
	public void OnCollisionEnter (UnityEngine.Collision collisionInfo)
	{
		if (collisionInfo.transform.tag == "Bullet")
		{
			// Lives never drop below zero, which the == 0 game-over check in Scoring relies on.
			if (playerLives > 0)
				playerLives --;
			Destroy (collisionInfo.gameObject);
		}
	}
}
