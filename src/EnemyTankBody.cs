using UnityEngine;

[System.Serializable]
public  class EnemyTankBody : MonoBehaviour
{
	//possible directions for enemy tank to move
	public UnityScript.Lang.Array positionsAvailable = new UnityScript.Lang.Array ();

	//status on whether the tank is moving or not
	public bool moving = false;

	//name of the direction available
	public string direction;

	//position of the tank after translation ended
	public float targetLocationToMove;

	//status check 
	public bool locationToMoveCalculated = false;

	// Use this for initialization
	public virtual void Start ()
	{
		//Set the moving status to false before the game started
		moving = false;
	}

	public virtual void FixedUpdate ()
	{
		// Velocity from the physics step is cleared each time, so only Translate moves the tank
		// and a collision leaves no lasting push or spin.
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
	}

	// Update is called once per frame
	//Play the game until player has no more lives
	public virtual void Update ()
	{
		// With no lives left, enemies neither pick nor finish moves and stay where they are.
		if (TankController.playerLives > 0)
		{
			if (!moving)
			{
		
				//clear the direction array everytime the enemy tank moves from one direction to another
				positionsAvailable.clear ();
	
				//check if there is obstacle in the direction
				RaycastHit hit;
				// A direction counts as open only when the ray hits something 1.5 units away or
				// farther; a ray that hits nothing leaves its direction out.
				if (Physics.Raycast (transform.position, Vector3.up, out hit) && hit.distance >= 1.5f)
				{
					positionsAvailable.Add ("Up");
				}
				if (Physics.Raycast (transform.position, Vector3.down, out hit) && hit.distance >= 1.5f)
				{
					positionsAvailable.Add ("Down");
				}
	
				if (Physics.Raycast (transform.position, Vector3.left, out hit) && hit.distance >= 1.5f)
				{
					positionsAvailable.Add ("Left");
				}
				if (Physics.Raycast (transform.position, Vector3.right, out hit) && hit.distance >= 1.5f)
				{
					positionsAvailable.Add ("Right");
				}
				//random selection of the direction to move
				//with no way open the tank waits and looks again next frame
				if (positionsAvailable.Count > 0)
				{
					// The int overload excludes the upper bound, so the index runs from 0 to Count
					// - 1.
					int randomIndex = Random.Range (0, positionsAvailable.Count);
					direction = positionsAvailable [randomIndex].ToString ();
					moving = true;
				}
			}
		// This runs in the same frame a direction is picked, so the target is set at once.
		if (moving)
		{
	
			//if it is going right
			if (direction == "Right")
			{
				//calculate location before translation
				if (!locationToMoveCalculated)
				{
					locationToMoveCalculated = true;
					// The target is one unit from where the move began, e.g. x 2.0 gives 3.0; at
					// 10 units a second and 60 frames a second each frame moves about 0.17, so the
					// last frame can pass the target slightly.
					targetLocationToMove = transform.position.x + 1.0f;
				}
				//if it does not reach the target location, move it to the right and rotate the tank body to 180 degree
				if (transform.position.x < targetLocationToMove)
				{
					//translate the enemy tank to the right
					if (transform.eulerAngles.z >= 179 && transform.eulerAngles.z <= 181 )
						transform.Translate(Vector3.left * 10 * Time.deltaTime);
					else
					{
						// Local left turned 180 degrees about z points to world right, which is
						// why every branch translates along Vector3.left; the turn takes one frame
						// without moving, and the next frame finds z inside the 179 to 181 band
						// and moves.
						var newRotation = transform.rotation;
						var newEuler = newRotation.eulerAngles;
						newEuler.z = 180;
						newRotation.eulerAngles = newEuler;
						transform.rotation = newRotation;
					}
					
				}
				//if it does, the enemy tank stop moving and pick another direction
				else
				{
					// Both flags clear together so the next move scans again and computes a fresh
					// target.
					locationToMoveCalculated = false;
					moving = false;
				}
			}

			//if it is going up
			if (direction == "Up")
			{
				//calculate location before translation
				if (!locationToMoveCalculated)
				{
					locationToMoveCalculated = true;
					targetLocationToMove = transform.position.y + 1.0f;
				}
				//if it does not reach the target location, move it up and rotate the tank body to 270 degree
				if (transform.position.y < targetLocationToMove)
				{
					//translate the enemy tank up
					if (transform.eulerAngles.z >= 269 && transform.eulerAngles.z <= 271)
						transform.Translate(Vector3.left * 10 * Time.deltaTime);
					else
					{
						var newRotation = transform.rotation;
						var newEuler = newRotation.eulerAngles;
						newEuler.z = 270;
						newRotation.eulerAngles = newEuler;
						transform.rotation = newRotation;
					}
					
				}
				//if it does, the enemy tank stop moving and pick another direction
				else
				{
					locationToMoveCalculated = false;
					moving = false;
				}
			}

			//if it is going down
			if (direction == "Down")
			{
				//calculate location before translation
				if (!locationToMoveCalculated)
				{
					locationToMoveCalculated = true;
					targetLocationToMove = transform.position.y - 1.0f;
				}
				//if it does not reach the target location, move it down and rotate the tank body to 90 degree
				if (transform.position.y > targetLocationToMove)
				{
					//translate the enemy tank down
					if (transform.eulerAngles.z >= 89 && transform.eulerAngles.z <= 91)
						transform.Translate(Vector3.left * 10 * Time.deltaTime);
					else
					{
						var newRotation = transform.rotation;
						var newEuler = newRotation.eulerAngles;
						newEuler.z = 90;
						newRotation.eulerAngles = newEuler;
						transform.rotation = newRotation;
					}
					
				}
				//if it does, the enemy tank stop moving and pick another direction
				else
				{
					locationToMoveCalculated = false;
					moving = false;
				}
			}

			//if it is going left
			if (direction == "Left")
			{
				//calculate location before translation
				if (!locationToMoveCalculated)
				{
					locationToMoveCalculated = true;
					targetLocationToMove = transform.position.x - 1.0f;
				}
				//if it does not reach the target location, move it to the left and rotate the tank body to 0 degree
				if (transform.position.x > targetLocationToMove)
				{
					//translate the enemy tank to the left
					if ((transform.eulerAngles.z >= 0 && transform.eulerAngles.z <= 1) ||(transform.eulerAngles.z >= 359 && transform.eulerAngles.z <= 360))
						transform.Translate(Vector3.left * 10 * Time.deltaTime);
					else
					{
						// The check above accepts both 0 to 1 and 359 to 360 because eulerAngles
						// reports 0 to 360, and facing 0 can read just under 360.
						var newRotation = transform.rotation;
						var newEuler = newRotation.eulerAngles;
						newEuler.z = 0;
						newRotation.eulerAngles = newEuler;
						transform.rotation = newRotation;
					}
					
				}
				//if it does, the enemy tank stop moving and pick another direction
				else
				{
					locationToMoveCalculated = false;
					moving = false;
				}
			}
		}
		}			
	}

	//if the tank collides with the others it stops moving, and its next move gets a target of its own
	public virtual void OnCollisionEnter (UnityEngine.Collision collisionInfo)
	{
		moving = false;
		locationToMoveCalculated = false;
	}
}
