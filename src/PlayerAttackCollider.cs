/*
 * Reads sword and gun input each LateUpdate, and LBumper flips WeaponSwitch between the two modes.
 * In sword mode a left or right press runs AttackL or AttackR, which enables a trigger collider
 * for 0.1 s; in gun mode the press calls ShootLaser. TriggerL, TriggerR and keyPressed latch a
 * trigger axis so one pull acts once until it is released. Swings share one cooldown through
 * lastShot, and shots use another through lastShot2.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PlayerAttackCollider : MonoBehaviour
{
	public Animator swordR;
	public Animator swordL;
	public float fireRate = 0.5f;
	public float shootRate = 0.5f;
	public Transform sparks;
	public Transform bullet;
	private float lastShot = 0;
	private float lastShot2 = 0;
	public float damage = 10;
	public Collider Rcollider;
	public Collider Lcollider;
	private int keyPressed = 0;
	public AudioSource SwingSFX;
	public AudioSource ShootSFX;
	public Transform FireTarget;
	public GameObject Gun;
	public GameObject GunPoint;
	public bool TriggerL;
	public bool TriggerR;
	private bool WeaponSwitch = true;
	public object speedR;
	
    public virtual void LateUpdate ()
    {
		
		if( Input.GetButtonDown("LBumper") ) {
			WeaponSwitch = !WeaponSwitch;
		}
		
		if( Time.time <= fireRate + lastShot)
		{
		return;
		}		
		
		// Since && binds tighter than ||, a Fire3 press counts at any time, while the LTrigger
		// axis counts only when keyPressed is 0. The early return above also skips the release
		// checks below while the cooldown runs.
		if( Input.GetButtonDown("Fire3") || Input.GetAxisRaw("LTrigger") != 0 && keyPressed==0 ) {
			if (!TriggerL) {
				keyPressed=1;
				if(WeaponSwitch) {
					StartCoroutine( AttackL() );
				} else { 
					ShootLaser();
				}
				TriggerL = true;
			}
		}
		
		if( Input.GetButtonUp("Fire3") || Input.GetAxisRaw("LTrigger") == 0 ) {
			keyPressed=0;
			TriggerL = false;
		}
		
		if( Time.time <= fireRate + lastShot)
		{
		return;
		}	

		if( Input.GetButtonDown("Fire1") || Input.GetAxisRaw("RTrigger") != 0 && keyPressed==0 ) {
			if (!TriggerR) {
				keyPressed=1;
				if(WeaponSwitch) {
					StartCoroutine( AttackR() );
				} else { 
					ShootLaser();
				}
				TriggerR = true;
			}
		}
		
		if( Input.GetButtonUp("Fire1") || Input.GetAxisRaw("RTrigger") == 0 ) {
			keyPressed=0;
			TriggerR = false;
		}

	}
	
    public virtual void ShootLaser (  )
    {
		if( Time.time <= shootRate + lastShot2)
		{
		return;
		}
		
		// Normalizing gives the bullet a speed of exactly 20 units per second toward FireTarget,
		// whatever its distance.
		Vector3 direction = Vector3.Normalize( FireTarget.transform.position - GunPoint.transform.position );
	
		Transform clone = (Transform)Instantiate( bullet, GunPoint.transform.position, GunPoint.transform.rotation);
		clone.rigidbody.velocity = direction *20;
		ShootSFX.Play();
	
		lastShot2 = Time.time;
	}
	
    public virtual IEnumerator AttackR ()
    {
		Rcollider.enabled = true;
		SwingSFX.Play();
		swordR.Play("sword_attack");
		yield return new WaitForSeconds (0.1f);
		Rcollider.enabled = false;
		
		// The cooldown counts from the end of the swing, so with fireRate 0.5 the next swing is
		// accepted about 0.6 s after the press.
		lastShot = Time.time;
	}
	
    public virtual IEnumerator AttackL ()
    {
		Lcollider.enabled = true;
		SwingSFX.Play();
		swordL.Play("sword_attack");
		yield return new WaitForSeconds (0.1f);
		Lcollider.enabled = false;
		lastShot = Time.time;
	}
}
