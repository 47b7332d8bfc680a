using UnityEngine;

[System.Serializable]
public  class RedTankProperties : MonoBehaviour
{
	//attached to the barrel of the tank
	public Transform barrel;

	//texture after red tank is dead
	public Material deadTank;

	//flag for timer
	public bool goTimer;

	//timer before the dead tank is removed
	public float timer;

	//hit points
	public int hp;

	// Use this for initialization
	public void Start ()
	{
		hp = 5;
		goTimer = false;
		timer = 0;
	}
	
	public void FixedUpdate ()
	{
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
	}

	// Update is called once per frame
	public void Update ()
	{
		// Five bullet hits bring Start's hp of 5 here, and this branch then repeats each frame;
		// 1.5 seconds later the parent object, and the tank with it, is destroyed.
		if (hp <= 0)
		{
			//destroy the tank barrel
			if (barrel != null)
				Destroy (barrel.gameObject);

			//disable the moving function
			transform.GetComponent<EnemyTankBody> ().enabled = false;

			//change the texture
			transform.renderer.material = deadTank;
			goTimer = true;
		}
		if (goTimer == true)
		{
			timer += Time.deltaTime;
			if (timer >= 1.5f)
				Destroy (transform.parent.gameObject);
		}
	}

	//Damage the enemy tank by bullets
	public void OnCollisionEnter (UnityEngine.Collision collisionInfo)
	{
		if (collisionInfo.transform.tag == "Bullet")
		{
			hp --;
			Destroy (collisionInfo.gameObject);
		}
	}
}
