using UnityEngine;

[System.Serializable]
public class BulletController : MonoBehaviour {

    public int numberOfHits;

    // Use this for initialization
   public virtual void Start() {
        /* Give the bullets velocity based on rotation (forward trust in all four directions, only one will be triggered) */
        numberOfHits = 0;
        // The angle windows match BarrelController's, so a bullet spawned with the barrel's
        // rotation gets exactly one impulse; any other angle leaves it without one.
        if(transform.eulerAngles.z >= 269 && transform.eulerAngles.z <= 271)
        {
            rigidbody.AddForce(Vector3.up * 7.5f, ForceMode.Impulse);
        }
        if(transform.eulerAngles.z >= 179 && transform.eulerAngles.z <= 181)
        {
            rigidbody.AddForce(Vector3.right * 7.5f, ForceMode.Impulse);
        }
        if((transform.eulerAngles.z >= 0 && transform.eulerAngles.z <= 1) || (transform.eulerAngles.z >= 359 && transform.eulerAngles.z <= 360))
        {
            rigidbody.AddForce(Vector3.left * 7.5f, ForceMode.Impulse);
        }
        if(transform.eulerAngles.z >= 89 && transform.eulerAngles.z <= 91)
        {
            rigidbody.AddForce(Vector3.down * 7.5f, ForceMode.Impulse);
        }        
	}
	
	// Update is called once per frame
	public virtual void Update () {
	// Once lives run out or Scoring.gos is empty, bullets freeze in place instead of
	// flying on.
	if (TankController.playerLives > 0 && Scoring.gos.Length > 0) {
	// Destroy the game object when the bullet collides with something 2 times 
            if(numberOfHits == 2){
                Destroy (transform.gameObject);
            }
        }else {
rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
}

    }


    public virtual void OnCollisionEnter(UnityEngine.Collision collisionInfo) {
            numberOfHits++;
        
    }
}
