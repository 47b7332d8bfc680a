/*
 * Moves and fires the player's barrel while TankController.playerLives is above zero and
 * Scoring.gos is not empty. Each frame it places the barrel one unit from tankBody on the side its
 * z rotation faces (270 up, 180 right, 0 left, 90 down). The arrow keys turn it, and space spawns
 * myBullet further out. BulletController.Start reads the same angles to push the bullet, and a
 * two-second shootingTimer controls when shoot allows the next shot.
 */
using UnityEngine;

[System.Serializable]
public class BarrelController : MonoBehaviour {

    public Transform tankBody;
    public float arrangePosition;
    public Rigidbody myBullet;
    public bool shoot;
    public float shootingTimer;

    // Use this for initialization
    public virtual void Start() {
    

        arrangePosition = 0;
        shoot = true;
    
    }

   /// <summary>
   /// Turns this object's BarrelController back on after each scene load.
   /// </summary>
   public virtual void OnLevelWasLoaded()
{
    GetComponent<BarrelController>().enabled = true;
}



public virtual void Update() {
	// Once lives run out or Scoring.gos is empty, the barrel stops following, turning and firing,
	// and stays where it was.
	if (TankController.playerLives > 0 && Scoring.gos.Length > 0){
	// Position it correctly, shooting upwards
	  if(transform.eulerAngles.z >= 269 && transform.eulerAngles.z <= 271)
                {
                    // x and y are copied from tankBody in two steps while z is kept, so a tank
                    // body at (4, 0) facing up puts the barrel at (4, 1).
                    transform.position = new Vector3(tankBody.position.x, transform.position.y, transform.position.z);
                    transform.position = new Vector3(transform.position.x, tankBody.position.y + 1, transform.position.z);
                }
                // Shooting to the right
                if(transform.eulerAngles.z >= 179 && transform.eulerAngles.z <= 181)
                {
                    transform.position = new Vector3(tankBody.position.x + 1, transform.position.y, transform.position.z);
                    transform.position = new Vector3(transform.position.x, tankBody.position.y, transform.position.z);
                }
                // Shooting to the left
                if((transform.eulerAngles.z >= 0 && transform.eulerAngles.z <= 1) || (transform.eulerAngles.z >= 359 && transform.eulerAngles.z <= 360))
                {
                    // eulerAngles reads back as a float from 0 to 360, so a z of 0 can come back
                    // just under 360. This case accepts both ends of the range.
                    transform.position = new Vector3(tankBody.position.x - 1, transform.position.y, transform.position.z);
                    transform.position = new Vector3(transform.position.x, tankBody.position.y, transform.position.z);
                }
                // Shooting downwards             
                if(transform.eulerAngles.z >= 89 && transform.eulerAngles.z <= 91)
                {
                    transform.position = new Vector3(tankBody.position.x, transform.position.y, transform.position.z);
                    transform.position = new Vector3(transform.position.x, tankBody.position.y - 1, transform.position.z);
                }
              // The checks run right, left, down, up, and each one overwrites the rotation, so the
              // last held key wins: right plus up ends at 270. The barrel is moved to the new side
              // only on the next frame, because positioning has already run above.
              if (Input.GetKey ("right")) {
                arrangePosition = 180;
                transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, 180);
                }
                if (Input.GetKey("left"))
                {
                    arrangePosition = 0;
                    transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, 0);
                }
                if (Input.GetKey("down"))
                {
                    arrangePosition = 90;
                    transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, 90);
                }
                if (Input.GetKey("up"))
                {
                    arrangePosition = 270;
                    transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, 270);
                }
                // Make the bullet game object 
               if (Input.GetKey("space") && shoot == true)
                {
		      shoot = false;
                    // myBullet is a Rigidbody prefab, so the clone comes back as a Rigidbody whose
                    // position can be set directly.
                    Rigidbody bullet = (Rigidbody) Instantiate(myBullet, transform.position, transform.rotation);
                // The bullet's depth is forced to 5, whatever the barrel's z is.
                bullet.position = new Vector3(bullet.position.x, bullet.position.y, 5);
                    if(transform.eulerAngles.z >= 269 && transform.eulerAngles.z <= 271)
                    {
                        // The bullet starts two units past the barrel, three from the body: a tank
                        // at (4, 0) facing up gives a barrel at (4, 1) and a bullet at (4, 3, 5).
                        bullet.position = new Vector3(bullet.position.x, bullet.position.y + 2, bullet.position.z);
                    }
                    if(transform.eulerAngles.z >= 179 && transform.eulerAngles.z <= 181)
                    {
                        bullet.position = new Vector3(bullet.position.x + 2, bullet.position.y, bullet.position.z);
                    }
                    if((transform.eulerAngles.z >= 0 && transform.eulerAngles.z <= 1) || (transform.eulerAngles.z >= 359 && transform.eulerAngles.z <= 360))
                    {
                        bullet.position = new Vector3(bullet.position.x - 2, bullet.position.y, bullet.position.z);
                    }
                    if(transform.eulerAngles.z >= 89 && transform.eulerAngles.z <= 91)
                    {
                        bullet.position = new Vector3(bullet.position.x, bullet.position.y - 2, bullet.position.z);
                    }
                }

                // After two seconds, allow the player to shoot again
                if(!shoot)
                    {
                   // The timer starts counting in the same frame as the shot. At 60 frames per
                   // second, about 120 frames pass before shoot is true again.
                   shootingTimer += Time.deltaTime;     
                        if(shootingTimer >= 2.0f)
                        {
                            shootingTimer = 0;
                        shoot = true;
                        }
                    }
	}
    
        }


public virtual void OnGUI() {
}




   
}
