/*
 * A player shot that damages an Enemy while overlapping its trigger, then removes itself and
 * leaves a spark effect.
 */
using UnityEngine;

[System.Serializable]
public class BulletP : MonoBehaviour {

	public float damage = 10;
	public Transform sparks;

	public virtual void  Start (){
		Instantiate (sparks, transform.position, transform.rotation);
	}

	/// <summary>
	/// OnTriggerStay runs on each physics step during overlap, not only on entry.
	/// </summary>
	public virtual void OnTriggerStay ( Collider hit ) {
		
		if (hit.tag == "Enemy") {
				Instantiate (sparks, transform.position, transform.rotation);
				hit.collider.SendMessageUpwards ("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
				Destroy (gameObject);
			}
		
	}
}
