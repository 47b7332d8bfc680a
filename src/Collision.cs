/*
 * Fires a single bullet on the first Update, because shot is set true before spawning and later
 * frames skip the block. The copy of myBullet is placed at z 5, two units right, with z rotation
 * 180, which BulletController treats as rightward.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Collision : MonoBehaviour {

	public bool shot;
	public Rigidbody myBullet;

	public virtual void Start () {
		shot = false;
	}
	
	// Update is called once per frame
	public virtual void Update () {
		if(shot != true)
				{
					shot = true;
				
                    Rigidbody bullet = (Rigidbody) Instantiate(myBullet, transform.position, transform.rotation);
                bullet.position = new Vector3(bullet.position.x, bullet.position.y, 5);
            bullet.position = new Vector3(bullet.position.x + 2, bullet.position.y, bullet.position.z);
			bullet.transform.eulerAngles = new Vector3(bullet.transform.eulerAngles.x, bullet.transform.eulerAngles.y, 180);
				}


	}
}
