/*
 * Gives an enemy tank 8 hit points, and each collision with an object tagged Bullet removes one
 * and destroys that bullet. At zero, the tank loses its barrel, disables EnemyTankBody, shows
 * deadTank and destroys its parent object 1.5 seconds later.
 */
using System;
using UnityEngine;

[System.Serializable]
public class BlackTankProperties : MonoBehaviour {

	public int hp;
	public Transform barrel;
	public Material deadTank;
	public bool goTimer;
	public float timer;

	public virtual void Start () {
		hp = 8;
		goTimer = false;
		timer = 0;
	}

	public virtual void FixedUpdate(){
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
	}
	
	public virtual void Update () {
		// This block runs again every frame after death, while timer keeps growing toward 1.5.
		if (hp <= 0){

			if(barrel != null) {
				Destroy( barrel.gameObject );
			}
			transform.GetComponent<EnemyTankBody>().enabled = false;
			transform.renderer.material = deadTank;

			goTimer = true;
		}

		if(goTimer == true){
			timer += Time.deltaTime;

			if(timer >= 1.5f){
				Destroy(transform.parent.gameObject);
			}
		}


	}

	public virtual void OnCollisionEnter(UnityEngine.Collision collisionInfo){
		if(collisionInfo.transform.tag == "Bullet") {
			hp = hp - 1;
			
			Destroy(collisionInfo.gameObject);
		}
	}


}
