/*
 * Turns a Fire1 or Fire3 press into a sword strike. LateUpdate starts the Attack coroutine, which
 * briefly enables the Rcollider trigger so OnTriggerEnter can damage Car-tagged colliders. It then
 * sweeps three short sphere casts to find and push an Enemy-tagged target. A time gate on lastShot
 * and fireRate limits how often a strike goes through.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PlayerAttack : MonoBehaviour
{
	public Animator swordR;
	public Animator swordL;
	public float fireRate = 0.5f;
	public Transform sparks;
	/// <summary>
	/// Time of the last strike that passed the gate; with lastShot 2.0 and fireRate 0.5, Attack
	/// accepts the next strike only once Time.time exceeds 2.5.
	/// </summary>
	private float lastShot = 0;
	public float damage = 10;
	public Collider Rcollider;
	
    public virtual void LateUpdate ()
    {
		if( Input.GetButtonDown("Fire1") || Input.GetButtonDown("Fire3")) {
			StartCoroutine( Attack() );
		}
	}
    
    public virtual void OnTriggerEnter ( Collider hitRR  )
    {
		if(hitRR.tag=="Car") {
			hitRR.SendMessageUpwards("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver );
		}	
	}
	
    public virtual IEnumerator Attack ()
    {
		if( Time.time > fireRate + lastShot) {
			
			Rcollider.enabled = true;
			// The trigger stays live for 0.15 s, and the casts below run only after this wait.
			yield return new WaitForSeconds (0.15f);
			Rcollider.enabled = false;
			
			if(Input.GetAxis("Horizontal")>0) {
				swordR.Play("sword_attack");
			}
			
			if(Input.GetAxis("Horizontal")<0) {
				swordL.Play("sword_attack");	
			}
				
			RaycastHit hit;
			RaycastHit hitF;
			RaycastHit hitB;
			

			// The casts run in order: sideways along the Horizontal input, then angled forward (z
			// 1), then angled back (z -1). An Enemy hit on the first or second ends the coroutine,
			// so a later cast runs only if no earlier one found an enemy.
			if ( Physics.SphereCast( transform.position, 0.05f, new Vector3( ( Input.GetAxis("Horizontal") ), 0, 0), out hit, 1)) {	
					Instantiate(sparks, hit.point, transform.rotation);	
					Debug.DrawLine(transform.position, hit.point);	
					if (hit.collider.CompareTag ("Enemy"))
					{
						Vector3 direction = (hit.transform.position - transform.position);	
						// The hit enemy needs a Rigidbody; it is pushed with force 5000 along the
						// unit vector from the player to it.
						hit.rigidbody.AddForceAtPosition (direction.normalized * 5000, hit.point);	
						hit.collider.SendMessageUpwards("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver );
					
						Instantiate(sparks, hit.point, transform.rotation);
					
						lastShot = Time.time;	
						yield break;
					}
			}
			
			if ( Physics.SphereCast( transform.position, 0.01f, new Vector3( ( Input.GetAxis("Horizontal") ), 0, 1), out hitF, 0.9f)) {	
					Instantiate(sparks, hitF.point, transform.rotation);	
					Debug.DrawLine(transform.position, hitF.point);	
					if (hitF.collider.CompareTag ("Enemy"))
					{
						Vector3 directionF = (hitF.transform.position - transform.position);	
						hitF.rigidbody.AddForceAtPosition (directionF.normalized * 5000, hitF.point);	
						hitF.collider.SendMessageUpwards("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver );
					
						Instantiate(sparks, hitF.point, transform.rotation);
					
						lastShot = Time.time;	
						yield break;
					}
			}

			if ( Physics.SphereCast( transform.position, .05f, new Vector3( ( Input.GetAxis("Horizontal") ), 0, -1), out hitB, 0.9f)) {	
					Instantiate(sparks, hitB.point, transform.rotation);	
					Debug.DrawLine(transform.position, hitB.point);		
					if (hitB.collider.CompareTag ("Enemy"))
					{
						Vector3 directionB = (hitB.transform.position - transform.position);	
						hitB.rigidbody.AddForceAtPosition (directionB.normalized * 5000, hitB.point);	
						hitB.collider.SendMessageUpwards("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver );
					
						Instantiate(sparks, hitB.point, transform.rotation);
					}
			}
					// Reached when neither of the first two casts struck an enemy, so every strike
					// that passes the gate restarts the cooldown.
					lastShot = Time.time;
		
		}
	}
}
