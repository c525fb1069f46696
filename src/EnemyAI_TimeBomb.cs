/*
 * Drives a time bomb enemy. Each LateUpdate eases the bomb back inside a fixed box, chases the
 * Player-tagged object along z and sometimes x while tilting the Lean transform, and on its first
 * frame starts a beeping countdown. The countdown ends in ExplosionDamage, which damages and
 * pushes a Player within 3 units, then calls Death. Death scores if the player was spared, sinks
 * the bomb, and after two seconds deactivates it, parks it at z -500 and clears all five flags so
 * a reactivated bomb restarts the cycle.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EnemyAI_TimeBomb : MonoBehaviour
{



	public float smooth;    
	public float damage;
	public Transform sparks, sparks2;
	public Animator explosion;
	

	public AudioClip beep;


	/// <summary>
	/// Set once the blast has found a collider; it stops the chase and blocks a second blast until
	/// Death clears it.
	/// </summary>
	public bool isCreated;
	public bool scored;
	/// <summary>
	/// Guards the countdown so LateUpdate starts it only once per life.
	/// </summary>
	public bool onetime;
	public bool playerhit;
	/// <summary>
	/// While true, LateUpdate slides the bomb backward along z.
	/// </summary>
	public bool dead;
	public AudioSource HurtSFX;

	/// <summary>
	/// Used only as a holder for a target tilt; Lean is eased toward its z angle.
	/// </summary>
	public Transform ROTT;
	public Transform Lean;
	public AudioSource DeadSFX;
	/// <summary>
	/// Its _Blend value is switched between 0 and 1 to flash the bomb's light in time with the
	/// beeps.
	/// </summary>
	public Material LightMat;


	public virtual void Awake ()
	{


		onetime = false;
		scored = false;
		isCreated = false;
		playerhit = false;
		dead = false;

		LightMat.SetFloat("_Blend",0);
	}

	public virtual void LateUpdate ()
	{
		 
		// Captured before any movement this frame so the chase below can tell which way x changed
		// and lean that way.
		var startX = transform.position.x;

		// These five checks ease the bomb back toward z 3..50, x -11.4..-1 and y at most 0.8
		// rather than snapping; e.g. z 2 with deltaTime 0.02 gives factor 0.1 and moves to 2.1.
		if (transform.position.z < 3) {
			var newZ = Mathf.Lerp(transform.position.z, +3, 5 * Time.deltaTime);                
			
			var position = transform.position ; position.z = newZ; transform.position = position;
			
		}
		
		if (transform.position.z > 50) {
			var newZ = Mathf.Lerp(transform.position.z, +50, 10 * Time.deltaTime);                
			
			var position = transform.position ; position.z = newZ; transform.position = position;
			
		}
		
		
		if (transform.position.x > -1) {   
			var newX = Mathf.Lerp(transform.position.x, -1, 10 * Time.deltaTime);                
			
			var position = transform.position ; position.x = newX; transform.position = position;
			
		}
		if (transform.position.x < -11.4)
		{
			var newX = Mathf.Lerp(transform.position.x, -11.4f, 10 * Time.deltaTime);                
			
			var position = transform.position ; position.x = newX; transform.position = position;
			
		}
		if (transform.position.y > 0.8f)
		{
			var newY = Mathf.Lerp(transform.position.y, 0.8f, 10 * Time.deltaTime);                
			
			var position= transform.position ; position.y = newY; transform.position = position;
			
		}
		
		
		// Looked up every frame; with no object tagged Player, FindWithTag returns null and
		// reading transform throws.
		Transform player = GameObject.FindWithTag("Player").transform;
		if(!isCreated){
			// Until the blast, the bomb closes smooth*deltaTime of its z gap to the player each
			// frame.
			var followZ = Mathf.Lerp(transform.position.z, player.position.z,smooth * Time.deltaTime * 1);                
			
			var followPosition = transform.position ; followPosition.z = followZ; transform.position = followPosition;			
			
			
			// Compares distances from the x=0 and z=0 planes rather than a true distance; when it
			// holds, the bomb lerps toward the player on all three axes.
			if ( Mathf.Abs(player.position.x)  - Mathf.Abs(transform.position.x) < 6 
			    && Mathf.Abs(player.position.z)  - Mathf.Abs(transform.position.z) >= 6
			    ) {
				transform.position = Vector3.Lerp(transform.position, player.position, smooth*Time.deltaTime*1);
				
				// Moving right sets the target tilt to +20 degrees and moving left to -20; Lean
				// follows at 2*deltaTime per frame, so the tilt builds gradually.
				if (transform.position.x > startX)
				{
					ROTT.rotation = Quaternion.Euler(0, 0, 20);
					var leanZ = Mathf.LerpAngle (Lean.eulerAngles.z, ROTT.eulerAngles.z , 2 * Time.deltaTime);                
					
					var leanAngles = Lean.eulerAngles ; leanAngles.z = leanZ; Lean.eulerAngles = leanAngles;
					
					
				}
				if (transform.position.x < startX)
				{
					ROTT.rotation = Quaternion.Euler(0, 0, -20);
					
					var leanZ = Mathf.LerpAngle (Lean.eulerAngles.z, ROTT.eulerAngles.z , 2 * Time.deltaTime);                
					
					var leanAngles = Lean.eulerAngles ; leanAngles.z = leanZ; Lean.eulerAngles = leanAngles;
					
					
				}
			}
			
			// Near the player's lateral offset the tilt target returns to 0 and Lean straightens
			// faster, at 8*deltaTime.
			if ( Mathf.Abs(player.position.x)  - Mathf.Abs(transform.position.x) < 0.7f) {
				var newX = Mathf.Lerp(transform.position.x, player.position.x- transform.position.x,smooth * Time.deltaTime *.5f);                
				
				var position = transform.position ; position.x = newX; transform.position = position;				
				
				ROTT.rotation = Quaternion.Euler(0, 0, 0);
				
				var leanZ = Mathf.LerpAngle (Lean.eulerAngles.z, ROTT.eulerAngles.z , 8 * Time.deltaTime);                
				
				var leanAngles = Lean.eulerAngles ; leanAngles.z = leanZ; Lean.eulerAngles = leanAngles;
				
			}
			
		}
		
		// Death clears onetime, so the next active life starts a fresh countdown.
		if ( !onetime) {
			
			StartCoroutine(TimeBombStart());
			onetime = true;
			
		}
		
		if( dead){
			// Lerping toward z-10 with factor 5*deltaTime moves a fixed 50*deltaTime per frame,
			// e.g. 1 unit at deltaTime 0.02, so the wreck slides steadily backward.
			var sinkZ = Mathf.Lerp(transform.position.z, transform.position.z - 10,5 * Time.deltaTime);                
			
			var position = transform.position ; position.z = sinkZ; transform.position = position;		
		}
	}

	/// <summary>
	/// Twelve beeps whose gaps shrink from 1.2 s to 0.1 s, with the blast about 6.1 s after the
	/// first beep. The light flashes for 0.2 s on the first eight beeps and stays on from the
	/// ninth.
	/// </summary>
	public virtual IEnumerator TimeBombStart()
	{		

		audio.PlayOneShot (beep);
		LightMat.SetFloat("_Blend",1);
		yield return new WaitForSeconds(.2f); 
		
		LightMat.SetFloat("_Blend",0);
		yield return new WaitForSeconds(1); 

		audio.PlayOneShot (beep);
		LightMat.SetFloat("_Blend",1);
		yield return new WaitForSeconds(.2f); 
		
		LightMat.SetFloat("_Blend",0);
		yield return new WaitForSeconds(1); 
		
		audio.PlayOneShot (beep);
		LightMat.SetFloat("_Blend",1);
		yield return new WaitForSeconds(.2f); 
		
		LightMat.SetFloat("_Blend",0);
		yield return new WaitForSeconds(.7f); 
		
		
		audio.PlayOneShot (beep);
		LightMat.SetFloat("_Blend",1);
		yield return new WaitForSeconds(.2f); 
		
		LightMat.SetFloat("_Blend",0);
		yield return new WaitForSeconds(.5f); 
		
		audio.PlayOneShot (beep);
		LightMat.SetFloat("_Blend",1);
		yield return new WaitForSeconds(.2f); 
		
		LightMat.SetFloat("_Blend",0);
		yield return new WaitForSeconds(.3f); 
		
		audio.PlayOneShot (beep);
		LightMat.SetFloat("_Blend",1);
		yield return new WaitForSeconds(.2f); 
		
		LightMat.SetFloat("_Blend",0);
		yield return new WaitForSeconds(.3f); 
		
		audio.PlayOneShot (beep);
		LightMat.SetFloat("_Blend",1);
		yield return new WaitForSeconds(.2f); 
		
		LightMat.SetFloat("_Blend",0);
		yield return new WaitForSeconds(.2f); 
		
		audio.PlayOneShot (beep);
		LightMat.SetFloat("_Blend",1);
		yield return new WaitForSeconds(.2f); 
		
		LightMat.SetFloat("_Blend",0);
		yield return new WaitForSeconds(.2f); 
		
		audio.PlayOneShot (beep);
		LightMat.SetFloat("_Blend",1);
		yield return new WaitForSeconds(.1f); 
		
		audio.PlayOneShot (beep);
		yield return new WaitForSeconds(.1f); 
		audio.PlayOneShot (beep);
		yield return new WaitForSeconds(.1f); 
		
		audio.PlayOneShot (beep);
		ExplosionDamage();

	}
    

		
		/// <summary>
		/// Collects colliders within 3 units; if none are found isCreated stays false, but Death
		/// still runs.
		/// </summary>
		public virtual void ExplosionDamage(){
		Collider[] hitColliders = Physics.OverlapSphere(transform.position, 3);
		
		
		if(!isCreated){
			var i = 0;
			
			// Shake, explosion animation and death sound are started once per collider found, not
			// once per blast.
			while (i < hitColliders.Length) {

				StartCoroutine(ShakeCamera());
				explosion.Play("ExplosionSpriteAnim");
				DeadSFX.Play();
						
				if ( hitColliders[i].collider.CompareTag("Player")) {
			
					// upwards
					hitColliders[i].SendMessageUpwards("ApplyDamage",damage, SendMessageOptions.DontRequireReceiver);
					// Expects the Player collider to have a Rigidbody; force 20000 fades over the
					// 3-unit radius, with an upward modifier of 3.
					hitColliders[i].rigidbody.AddExplosionForce(20000, transform.position, 3, 3.0F);
					// Marks the hit so Death withholds the score.
					playerhit = true;
					
				}
	
				// Set inside the loop, so it becomes true only when at least one collider was
				// found; it halts the chase for the rest of this life.
				isCreated = true;                                
				i++;
			}                       
		}
		StartCoroutine(Death());
	}

	
	/// <summary>
	/// Turns the main camera's CamShake on for 0.5 s, so it needs a main camera with that
	/// component.
	/// </summary>
	public virtual IEnumerator ShakeCamera(){
		Camera.main.GetComponent<CamShake>().enabled=true;
		yield return new WaitForSeconds(0.5f);
		Camera.main.GetComponent<CamShake>().enabled=false;
		
	}
	
	/// <summary>
	/// Only plays the hurt sound; the bomb keeps no health of its own.
	/// </summary>
	public virtual void ApplyDamage(int damage){
		HurtSFX.Play();
	}

	public virtual IEnumerator Death()
	{
		// A bomb that missed the player awards 4 points through the object named _Bike.
		if (playerhit == false) {
			GameObject bike = GameObject.Find("_Bike");	
			bike.SendMessageUpwards("Score",4, SendMessageOptions.DontRequireReceiver);	//dodamo tocke
		}

		dead = true;
		
		//mal pocakamo da se animacija zbrise
		yield return new WaitForSeconds(2);			
		
		
		
		// Hidden and moved far away; the flag resets below let LateUpdate restart the countdown
		// once the object is reactivated.
		gameObject.SetActive(false);
		gameObject.transform.position = new Vector3(0, 0, -500);	//relocate the gameobject
		
		//resetiranje pogojev
		onetime = false;
		scored = false;
		isCreated = false;
		playerhit = false;
		dead = false;
		
	}

	public virtual void Main()
	{
	}
}
