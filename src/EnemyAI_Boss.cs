/*
 * Drives a boss enemy. Each LateUpdate either runs the death sequence once health reaches zero, or
 * moves and fires according to Attack. The BossStates timer sets Attack, except that Attack is
 * forced to 1 while the player isn't controllable. Stun sets IsStunned, which makes LateUpdate
 * start Stunned. Stunned halts the BossStates cycle for 8 s and then restarts it. Attack1 and
 * Attack2 share lastShotE, so a shot from either delays the other. The static
 * SpawnControlProgress.BossIsDead is set true while dying and reset to false in Awake and at the
 * end of Death.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EnemyAI_Boss : MonoBehaviour {
	
	public float smooth = 0.0f;
	public float enemyHealth;
	/// <summary>
	/// Copied into enemyHealth in Awake and restored from it at the end of Death.
	/// </summary>
	public float StartingHealth = 100;
	
	public float fireRateE = 2.5f;
	private float lastShotE = 0.0f;
	public float damage = 10;
	public Transform sparks;
	public Transform sparks2;
	public GameObject bullet;
	public GameObject bullet2;
	public GameObject Gun;
	public GameObject GunPoint;
	public GameObject GunPoint2;
	public bool scored = false;
	public AudioSource HurtSFX;
	public AudioSource ShootSFX;
	public AudioSource DeadSFX;
	public int Attack;
	public GameObject BossPos;
	public System.Object sinnum;
	public int IsStunned;
	public GameObject shadow;
	public GameObject StunFX;
	public GameObject StunBuildUpFX;
	public GameObject Smoke;
	public GameObject[] Explosions;
	private bool stunning;
	private bool exploding;


	void Awake (){
		SpawnControlProgress.BossIsDead = false;
		IsStunned = 0;
		enemyHealth = StartingHealth;
		// Started by name so that StopCoroutine("BossStates") in Stunned can halt it.
		StartCoroutine("BossStates");			
		StunBuildUpFX.SetActive(false);
	}

	void Start(){
		Smoke.SetActive(false);
		StunFX.SetActive(false);
		IsStunned = 0;
	}

	void LateUpdate () {
		
		// This branch runs every frame while health is at or below zero, so a new Death coroutine
		// starts each frame; Death's exploding and scored flags guard its one-off steps.
		if (enemyHealth <= 0) {
			SpawnControlProgress.BossIsDead = true;
			StartCoroutine(Death());
		}
		else {

			if(enemyHealth <= 100)
				Smoke.SetActive(true);

			// The Lerp moves a fraction 2*deltaTime of the remaining distance, e.g. z = -10 at
			// deltaTime 0.02 becomes -9.6.
			if(BossPos.transform.position.z < 0){
				BossPos.transform.position = new Vector3 (BossPos.transform.position.x, BossPos.transform.position.y, Mathf.Lerp(BossPos.transform.position.z,0,2 * Time.deltaTime));
			}

		// Looked up by tag every frame; an object tagged Player must exist.
		var Player = GameObject.FindWithTag("Player").transform;

			if (IsStunned == 0){

				if(!BikeAndroid.PControllable)
					Attack = 1;

						Quaternion rotation = Quaternion.LookRotation( Player.transform.position - Gun.transform.position );
						Gun.transform.rotation = Quaternion.Slerp(Gun.transform.rotation, rotation, Time.deltaTime * 2);

						if (Attack == 1){ 

							
							// If the boss is less than 8 units ahead of the player on z, it rises
							// toward y = 4, otherwise it sinks toward y = 1.
							if (transform.position.z - Player.transform.position.z < 8)
								transform.position = new Vector3 (transform.position.x, Mathf.Lerp(transform.position.y,4,0.5f * Time.deltaTime), transform.position.z);
							else 
								transform.position = new Vector3 (transform.position.x, Mathf.Lerp(transform.position.y,1,1 * Time.deltaTime), transform.position.z);
							
							// Target x swings between -11 and -1 with a period of pi seconds; the
							// value is boxed in sinnum as a float and unboxed on the next line.
							sinnum = 5 * Mathf.Sin(2*Time.time) - 6;
							transform.position = new Vector3 (Mathf.Lerp(transform.position.x, (float) sinnum, 2 * Time.deltaTime), transform.position.y, transform.position.z);
							transform.position = new Vector3 (transform.position.x, transform.position.y, Mathf.Lerp(transform.position.z,30,0.5f * Time.deltaTime));
							
							BossPos.transform.position = new Vector3 (BossPos.transform.position.x, BossPos.transform.position.y, Mathf.Lerp(BossPos.transform.position.z,0,2 * Time.deltaTime));
							
							Attack1();
						}

						if (Attack == 2){
							transform.position = new Vector3 (transform.position.x, Mathf.Lerp(transform.position.y,4,2 * Time.deltaTime), transform.position.z);
							transform.position = new Vector3 (Mathf.Lerp(transform.position.x, -6, 2 * Time.deltaTime), transform.position.y, transform.position.z);
							transform.position = new Vector3 (transform.position.x, transform.position.y, Mathf.Lerp(transform.position.z,30,0.5f * Time.deltaTime));
							
							transform.rotation = Quaternion.Euler(transform.rotation.x,transform.rotation.y, 0);
							
							// Started every frame while Attack is 2; the time gates inside Attack2
							// limit how often it fires.
							StartCoroutine(Attack2());
						}
						
			}


			// While stunned, Attack is cleared and the boss sinks toward y = 1.
			if (IsStunned > 0) {
				Attack = 0;
				transform.position = new Vector3 (transform.position.x, Mathf.Lerp(transform.position.y,1,2 * Time.deltaTime), transform.position.z);
				// The stunning flag keeps a single Stunned coroutine running at a time.
				if (!stunning)
					StartCoroutine(Stunned());
			}	

				// The shadow follows the boss on x and z but keeps its own height.
				shadow.transform.position = new Vector3(transform.position.x, shadow.transform.position.y, transform.position.z);
				shadow.transform.position = new Vector3(shadow.transform.position.x , shadow.transform.position.y, transform.position.z);
			}
		}



	/// <summary>
	/// Any nonzero value counts as stunned in LateUpdate; 0 clears it.
	/// </summary>
	public void Stun(int stunned){
		IsStunned = stunned;
	}

	public IEnumerator Stunned(){
		stunning = true;
		StopCoroutine("BossStates");
		// StunFX is only switched on if the boss is above y = 1 when the stun begins.
		if (transform.position.y > 1) {
			transform.position = new Vector3 (transform.position.x, Mathf.Lerp(transform.position.y,1,2 * Time.deltaTime), transform.position.z);
			StunFX.SetActive(true);
		}
		
		// The stun stops the phase cycle and lasts 8 s. After that, attacks resume by starting a
		// new phase cycle.
		yield return new WaitForSeconds (8);
		StunFX.SetActive(false);
		IsStunned = 0;
		stunning = false;
		StartCoroutine("BossStates");
	}

	/// <summary>
	/// Phase cycle: 2 s with no attack change, 18 s of Attack 1, 8 s of Attack 2, then Attack 0.
	/// That is 28 s per loop. A stun stops the loop, and Stunned starts a new one when it ends.
	/// </summary>
	public IEnumerator BossStates(){
		// The condition is only checked between full 28 s passes.
		while(IsStunned == 0){
			yield return new WaitForSeconds (2);
			Attack = 1;
			yield return new WaitForSeconds (18);
			Attack = 2;
			yield return new WaitForSeconds (8);
			Attack = 0;
		}
	}

	public void Attack1(){

		// With the default fireRateE of 2.5, a pair fires once more than 2.33 s have passed since
		// the last shot from either attack.
		if(Time.time > fireRateE + lastShotE - 0.17f && IsStunned == 0){
		ShootSFX.pitch = 1;
		
		var Target = GameObject.FindWithTag("Player").transform;
		// Both bullets use the direction from GunPoint, so the two shots travel parallel at speed
		// 20.
		var directionF = Vector3.Normalize(Target.transform.position - GunPoint.transform.position);

		GameObject InstantiatedProjectile = (GameObject)Instantiate(bullet, GunPoint.transform.position, GunPoint.transform.rotation);
		InstantiatedProjectile.rigidbody.velocity = directionF * 20;

		GameObject InstantiatedProjectile1 = (GameObject)Instantiate(bullet, GunPoint2.transform.position, GunPoint2.transform.rotation);
		InstantiatedProjectile1.rigidbody.velocity = directionF * 20;

		ShootSFX.Play();

		lastShotE = Time.time;		
		}

	}

	public IEnumerator Attack2(){	

		// Fires a single bullet2 once more than fireRateE + 2 (4.5 s by default) has passed since
		// the last shot.
		if(Time.time > fireRateE + 2 + lastShotE && IsStunned == 0){
		ShootSFX.pitch = 0.6f;

		var Target = GameObject.FindWithTag("Player").transform;
		var directionF = Vector3.Normalize(Target.transform.position - GunPoint.transform.position);
		
		GameObject InstantiatedProjectile = (GameObject)Instantiate(bullet2, GunPoint.transform.position, GunPoint.transform.rotation);
		InstantiatedProjectile.rigidbody.velocity = directionF * 20;
		
		ShootSFX.Play();
		
		lastShotE = Time.time;		

		}
		// Shows the build-up effect for 1 s once 3.8 s have passed (2.5 + 1.3), i.e. 0.7 s before
		// the next shot; the activeSelf check stops per-frame calls from overlapping it.
		if(Time.time > fireRateE + 1.3f + lastShotE && IsStunned == 0 && !StunBuildUpFX.activeSelf){
			StunBuildUpFX.SetActive(true);
			yield return new WaitForSeconds(1);
			StunBuildUpFX.SetActive(false);
		}

	}

	/// <summary>
	/// The hurt sound plays on every hit, including hits after health has already reached zero.
	/// </summary>
	public void ApplyDamage(int damage){
		HurtSFX.Play();
		enemyHealth -= damage;
	}

	public IEnumerator Explosionz(){
		// Random spot in front of the boss: x within ±1.5, y 1 to 3 above, z 5 closer.
		var ExplosionSpawnPoint = new Vector3(transform.position.x + Random.Range(-1.5f,1.5f) ,transform.position.y + Random.Range(1,3),transform.position.z - 5);

		var ScaleRandom = Random.Range(0.8f,3);

		var ExplosionScale = new Vector3(ScaleRandom,ScaleRandom,1);

		// Takes the first inactive entry among the first four; if all four are active, no
		// explosion is shown this time.
		for(var i = 0; i < 4; i++){
			if (Explosions[i].activeSelf == false){
				Explosions[i].gameObject.transform.position = ExplosionSpawnPoint;
				Explosions[i].gameObject.transform.localScale = ExplosionScale;
				Explosions[i].SetActive(true);
				Explosions[i].transform.position = new Vector3(Explosions[i].transform.position.x, Explosions[i].transform.position.y, transform.position.z - 5);
				
				Explosions[i].GetComponent<Animator>().Play("ExplosionSpriteAnim");
				
				// Hiding it after 0.5 s frees the slot for a later explosion.
				yield return new WaitForSeconds(0.5f);

				Explosions[i].SetActive(false);
				yield break;
			}
		}		
	}

	public IEnumerator ExplosionStart(){
		// Never ends on its own; it starts a new explosion every 0.5 to 1 s.
		while (true){
			yield return new WaitForSeconds(Random.Range(0.5f,1));
			StartCoroutine(Explosionz());
		}
	}

	public IEnumerator Death(){	

		// The exploding flag keeps ExplosionStart from being started again by the Death calls of
		// later frames.
		if (!exploding)
			StartCoroutine(ExplosionStart());
		exploding = true;
		yield return new WaitForSeconds(0.5f);
		// A single small per-call nudge backward and a tilt, done by writing quaternion components
		// directly.
		transform.position = new Vector3(transform.position.x,transform.position.y, Mathf.Lerp(transform.position.z, transform.position.z - 10, 2 * Time.deltaTime));
		transform.rotation = new Quaternion(transform.rotation.x, Mathf.Lerp(transform.rotation.y,transform.rotation.y - 0.3f, 1 * Time.deltaTime), transform.rotation.z, transform.rotation.w);
		transform.rotation = new Quaternion(transform.rotation.x, transform.rotation.y, Mathf.Lerp(transform.rotation.z,transform.rotation.z - 0.2f, 1 * Time.deltaTime), transform.rotation.w);
		shadow.transform.position = new Vector3(shadow.transform.position.x, shadow.transform.position.y, BossPos.transform.position.z);
			if (scored == false){
			DeadSFX.Play();
			GameObject bike = GameObject.Find("_Bike");
			// Awards 50 points through SendMessageUpwards on the object named _Bike; no receiver
			// is required.
			bike.SendMessageUpwards("Score",50,SendMessageOptions.DontRequireReceiver);
			scored = true;
			}
		yield return new WaitForSeconds(3);
		scored = false;
		transform.rotation = new Quaternion(transform.rotation.x, 0, transform.rotation.z, transform.rotation.w);
		transform.rotation = new Quaternion(transform.rotation.x, transform.rotation.y, 0, transform.rotation.w);

		// After 3 more seconds, health, stun and BossIsDead are reset before BossPos is destroyed.
		BossPos.SetActive(false);
		enemyHealth = StartingHealth;
		IsStunned = 0;
		SpawnControlProgress.BossIsDead = false;
		DestroyObject(BossPos);
	}
}
