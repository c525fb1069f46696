/*
 * When an Enemy-tagged collider enters this trigger and fireRate has passed since the last hit,
 * this pushes it with force 2000 along (side, 0, -1), sends ApplyDamage, spawns sparks and sends
 * Score to the object named _Bike, which must exist.
 */
using UnityEngine;

[System.Serializable]
public class PlayerAttackDamage : MonoBehaviour
{
	public Transform sparks;
	public float damage = 10;
	public float fireRate = 0.5f;
	private float lastShot = 0;
	public float side = 1;

    public virtual void OnTriggerEnter ( Collider hit  )
    {
		if(hit.tag=="Enemy" && Time.time > fireRate + lastShot) {
		lastShot = Time.time;
		hit.rigidbody.AddForceAtPosition( new Vector3(side, 0, -1)* 2000, hit.transform.position);
		hit.collider.SendMessageUpwards("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver );
		Instantiate(sparks, hit.transform.position, hit.transform.rotation);
		GameObject bike = GameObject.Find("_Bike");
	  bike.SendMessageUpwards("Score", 1, SendMessageOptions.DontRequireReceiver);
		}			
	}
}
