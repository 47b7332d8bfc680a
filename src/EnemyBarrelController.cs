/*
 * Aims and fires an enemy barrel on its own while TankController.playerLives is above zero. Each
 * frame it places the barrel one unit from tankBody on the side its z rotation points to and
 * advances the two-second cooldown. When shoot is true, it casts rays from tankBody down, up, left
 * and right. A ray whose first hit is tagged TankBody turns the barrel to that side and spawns a
 * bullet two units past the barrel at z 5, using the player's barrel's angle convention.
 */
using UnityEngine;

[System.Serializable]
public class EnemyBarrelController : MonoBehaviour {

    public Transform tankBody;
    public float shootingTimer;
    public bool shoot;
    public Rigidbody bullet;

    // Use this for initialization
    public virtual void Start() {

        shoot = true;
    
    }
    
/// <summary>
/// This clears velocity and spin on this object's Rigidbody every physics step, so collisions
/// cannot push the barrel away.
/// </summary>
public virtual void FixedUpdate() {
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
	}

public virtual void Update() {
	// Unlike the player's barrel, this gate checks only lives and not Scoring.gos.
	if (TankController.playerLives > 0){
    // Position the tank barrel
           
            if(transform.eulerAngles.z >= 269 && transform.eulerAngles.z <= 271)
            {
                // Positioning uses the angle left from the previous frame, so a turn made in the
                // raycasts below moves the barrel one frame later.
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
                transform.position = new Vector3(tankBody.position.x - 1, transform.position.y, transform.position.z);
                transform.position = new Vector3(transform.position.x, tankBody.position.y, transform.position.z);
            }
            // Shooting downwards
            if(transform.eulerAngles.z >= 89 && transform.eulerAngles.z <= 91)
            {
                transform.position = new Vector3(tankBody.position.x, transform.position.y, transform.position.z);
                transform.position = new Vector3(transform.position.x, tankBody.position.y - 1, transform.position.z);
            }
               
                // After two seconds, allow the tank to shoot again
                if(!shoot)
                {
                   // The cooldown runs before the raycasts, so the frame in which shootingTimer
                   // reaches 2 can already fire.
                   shootingTimer += Time.deltaTime;
                    
                    if(shootingTimer >= 2.0f)
                    {
                        shootingTimer = 0;

                        shoot = true;
                    }
                }

                // Searching with four corresponding rays for the player
                // Tank has to be turned inside the raycast, because otherwise the player is barely detected for up and down
                if(shoot == true)
                {
                    RaycastHit hit = new RaycastHit();
                    // A raycast with no distance reaches as far as the scene goes. Only the first
                    // collider hit counts, so anything between the tanks blocks the shot.
                    if(Physics.Raycast(tankBody.position, Vector3.down, out hit))
                    {
                        if (hit.transform.tag == "TankBody"){
		transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, 90);
                        // shoot is tested once before all four rays, so every ray that meets a
                        // TankBody in this frame fires its own bullet.
                        shoot = false;
                    // The bullet leaves from the barrel's current position and copies the rotation
                    // just set to 90, which BulletController reads as downwards.
                    Rigidbody newBullet = (Rigidbody) Instantiate(bullet, transform.position, transform.rotation);
                newBullet.position = new Vector3(newBullet.position.x, newBullet.position.y, 5);
                        // The bullet is placed two units below the barrel: a barrel at (3, 5)
                        // gives a bullet at (3, 3, 5).
                        newBullet.position = new Vector3(newBullet.position.x, newBullet.position.y - 2, newBullet.position.z);
		}
                    }

                    if(Physics.Raycast(tankBody.position, Vector3.up, out hit))
                    {
			if (hit.transform.tag == "TankBody"){
		transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, 270);
                        shoot = false;
                    Rigidbody newBullet = (Rigidbody) Instantiate(bullet, transform.position, transform.rotation);
                newBullet.position = new Vector3(newBullet.position.x, newBullet.position.y, 5);
                        newBullet.position = new Vector3(newBullet.position.x, newBullet.position.y + 2, newBullet.position.z);
		}
                    }

                    if(Physics.Raycast(tankBody.position, Vector3.left, out hit))
                    {
			if (hit.transform.tag == "TankBody"){
		transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, 0);
                        shoot = false;
                    Rigidbody newBullet = (Rigidbody) Instantiate(bullet, transform.position, transform.rotation);
                newBullet.position = new Vector3(newBullet.position.x, newBullet.position.y, 5);
                        newBullet.position = new Vector3(newBullet.position.x - 2, newBullet.position.y, newBullet.position.z);
		}
                    }

                    if(Physics.Raycast(tankBody.position, Vector3.right, out hit))
                    {
			if (hit.transform.tag == "TankBody"){
		// Right uses 180, matching the player's barrel's key mapping and BulletController's
		// rightward case.
		transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, 180);
                        shoot = false;
                    Rigidbody newBullet = (Rigidbody) Instantiate(bullet, transform.position, transform.rotation);
                newBullet.position = new Vector3(newBullet.position.x, newBullet.position.y, 5);
                        newBullet.position = new Vector3(newBullet.position.x + 2, newBullet.position.y, newBullet.position.z);
}
                    }
                }
}
	}
}
