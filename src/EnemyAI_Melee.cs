/*
 * Drives one melee enemy that rides alongside the player each frame: Update keeps it inside a box
 * of positions, steers it away from nearby cars and other enemies, draws it toward the player,
 * tilts the Lean transform by how far it moved sideways, and swings a sword at a player within
 * reach on either side. Health falls through ApplyDamage and car contact; once it is at or below
 * zero, Update starts the Death coroutine instead of moving. Death scores once, then deactivates
 * the object and restores its health, rotation and parked position so it can be used again.
 * StartingHealth, scored and carhit carry state between these steps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using Random =UnityEngine.Random;

[System.Serializable]
public class EnemyAI_Melee : UnityEngine.MonoBehaviour
{

	public float smooth;

	public float enemyHealth;

	/// <summary>
	/// Boxed copy of the starting health, taken in Awake and unboxed in Death to refill enemyHealth
	/// before the object is reused.
	/// </summary>
	public object StartingHealth;

	public UnityEngine.Animator swordR;

	public UnityEngine.Animator swordL;

	public float damage;

	/// <summary>
	/// Time of the last attack check; with fireRateE it sets the sword cooldown, 0.8 s by default.
	/// </summary>
	private float lastShotE;

	public float fireRateE;

	public UnityEngine.Transform sparks;

	public UnityEngine.Transform sparks2;

	public bool scored;

	public UnityEngine.AudioSource HurtSFX;

	public UnityEngine.AudioSource DeadSFX;

	/// <summary>
	/// Shared by OnTriggerEnter and OnCollisionStay, so a push from either blocks car damage and
	/// further pushes for 0.02 s.
	/// </summary>
	public bool carhit;

	/// <summary>
	/// Used only as a holder for the target tilt: its rotation is set and its z Euler angle read
	/// back as the angle Lean eases toward.
	/// </summary>
	public UnityEngine.Transform ROTT;

	public UnityEngine.Transform Lean;

	public EnemyAI_Melee() 
	{
		this.enemyHealth = 100;
		this.damage = 10;
		this.fireRateE = 0.8f;
	}

	public virtual void Awake()
	{
		this.StartingHealth = this.enemyHealth;
	}

	public virtual void Update()
	{
		// X position before any of this frame's moves, compared later to decide which way to lean.
		float startX = this.transform.position.x;
		// While health stays at or below zero this starts another Death coroutine each frame; the
		// scored flag keeps the score message to once per death.
		if (this.enemyHealth <= 0)
		{
			this.StartCoroutine(this.Death());
		}
		else
		{
			// Soft bounds: beyond them the enemy is eased back rather than snapped. Example: z = 2
			// with deltaTime 0.02 gives t = 0.1 and new z = 2 + 0.1 × (3 − 2) = 2.1.
			if (this.transform.position.z <= 3)
			{
				float newZ = UnityEngine.Mathf.Lerp(this.transform.position.z, 3, 5 * UnityEngine.Time.deltaTime);
				UnityEngine.Vector3 position = this.transform.position;
				position.z = newZ;
				this.transform.position = position;
			}
			if (this.transform.position.z >= 50)
			{
				float newZ = UnityEngine.Mathf.Lerp(this.transform.position.z, 50, 10 * UnityEngine.Time.deltaTime);
				UnityEngine.Vector3 position = this.transform.position;
				position.z = newZ;
				this.transform.position = position;
			}
			if (this.transform.position.x >= -1)
			{
				float newX = UnityEngine.Mathf.Lerp(this.transform.position.x, -1, 10 * UnityEngine.Time.deltaTime);
				UnityEngine.Vector3 position = this.transform.position;
				position.x = newX;
				this.transform.position = position;
			}
			if (this.transform.position.x <= -11.4f)
			{
				float newX = UnityEngine.Mathf.Lerp(this.transform.position.x, -11.4f, 10 * UnityEngine.Time.deltaTime);
				UnityEngine.Vector3 position = this.transform.position;
				position.x = newX;
				this.transform.position = position;
			}
			if (this.transform.position.y <= 0.8f)
			{
				float newY = UnityEngine.Mathf.Lerp(this.transform.position.y, 0.8f, 10 * UnityEngine.Time.deltaTime);
				UnityEngine.Vector3 position = this.transform.position;
				position.y = newY;
				this.transform.position = position;
			}
			RaycastHit carAhead = new RaycastHit();
			RaycastHit carRight = new RaycastHit();
			RaycastHit carLeft = new RaycastHit();
			RaycastHit enemyRight = new RaycastHit();
			RaycastHit enemyLeft = new RaycastHit();
			RaycastHit enemyAhead = new RaycastHit();
			// A car straight ahead within 8 units pushes the enemy along the direction from the
			// car to itself.
			if (UnityEngine.Physics.Raycast(this.transform.position, UnityEngine.Vector3.forward, out carAhead, 8) && carAhead.collider.CompareTag("Car"))
			{
				// Lerps toward a point one unit further from the car, away from it.
				this.transform.position = UnityEngine.Vector3.Lerp(this.transform.position, this.transform.position + UnityEngine.Vector3.Normalize(this.transform.position - carAhead.transform.position), 1 * UnityEngine.Time.deltaTime);
			}
			// These rays start 0.3 units to each side and angle slightly outward; a car on the
			// right shifts the enemy toward −x, a car on the left toward +x.
			if (UnityEngine.Physics.Raycast(this.transform.position + new UnityEngine.Vector3(0.3f, 0, 0), new UnityEngine.Vector3(0.1f, 0, 1), out carRight, 8) && carRight.collider.CompareTag("Car"))
			{
				float newX = UnityEngine.Mathf.Lerp(this.transform.position.x, this.transform.position.x - 8, 0.5f * UnityEngine.Time.deltaTime);
				UnityEngine.Vector3 position = this.transform.position;
				position.x = newX;
				this.transform.position = position;
			}
			if (UnityEngine.Physics.Raycast(this.transform.position - new UnityEngine.Vector3(0.3f, 0, 0), new UnityEngine.Vector3(-0.1f, 0, 1), out carLeft, 8) && carLeft.collider.CompareTag("Car"))
			{
				float newX = UnityEngine.Mathf.Lerp(this.transform.position.x, this.transform.position.x + 8, 0.5f * UnityEngine.Time.deltaTime);
				UnityEngine.Vector3 position = this.transform.position;
				position.x = newX;
				this.transform.position = position;
			}
			// Keeps spacing from other enemies within 3 units: one on the right moves this one to
			// −x, one on the left to +x, one ahead moves it back in z.
			if (UnityEngine.Physics.Raycast(this.transform.position, UnityEngine.Vector3.right, out enemyRight, 3) && enemyRight.collider.CompareTag("Enemy"))
			{
				float newX = UnityEngine.Mathf.Lerp(this.transform.position.x, this.transform.position.x - 2, 1 * UnityEngine.Time.deltaTime);
				UnityEngine.Vector3 position = this.transform.position;
				position.x = newX;
				this.transform.position = position;
			}
			if (UnityEngine.Physics.Raycast(this.transform.position, UnityEngine.Vector3.left, out enemyLeft, 3) && enemyLeft.collider.CompareTag("Enemy"))
			{
				float newX = UnityEngine.Mathf.Lerp(this.transform.position.x, this.transform.position.x + 2, 1 * UnityEngine.Time.deltaTime);
				UnityEngine.Vector3 position = this.transform.position;
				position.x = newX;
				this.transform.position = position;
			}
			if (UnityEngine.Physics.Raycast(this.transform.position, UnityEngine.Vector3.forward, out enemyAhead, 3) && enemyAhead.collider.CompareTag("Enemy"))
			{
				float newZ = UnityEngine.Mathf.Lerp(this.transform.position.z, this.transform.position.z - 2, 1 * UnityEngine.Time.deltaTime);
				UnityEngine.Vector3 position = this.transform.position;
				position.z = newZ;
				this.transform.position = position;
			}
			UnityEngine.Transform player;
			// Looked up by tag every frame, so an object tagged Player has to exist while enemies
			// are active.
			player = UnityEngine.GameObject.FindWithTag("Player").transform;
			float followZ;
			UnityEngine.Vector3 followPosition;
			// Closes the z gap to the player at smooth × 2 per second, scaled by frame time.
			followZ = UnityEngine.Mathf.Lerp(this.transform.position.z, player.position.z, this.smooth * UnityEngine.Time.deltaTime * 2);
			followPosition = this.transform.position;
			followPosition.z = followZ;
			this.transform.position = followPosition;
			// Compares the magnitudes of the coordinates, not the distance, so a negative
			// difference also passes; when it passes the whole position eases toward the player.
			if (UnityEngine.Mathf.Abs(player.position.x) - UnityEngine.Mathf.Abs(this.transform.position.x) < 6 || UnityEngine.Mathf.Abs(player.position.z) - UnityEngine.Mathf.Abs(this.transform.position.z) < 6)
			{
				this.transform.position = UnityEngine.Vector3.Lerp(this.transform.position, player.position, this.smooth * UnityEngine.Time.deltaTime * 2);
				// Movement toward +x since the frame began tilts Lean toward 20°, toward −x toward
				// −20° (read back as 340°, which LerpAngle handles across the wrap).
				if (this.transform.position.x > startX)
				{
					this.ROTT.rotation = UnityEngine.Quaternion.Euler(0, 0, 20);
					float leanZ = UnityEngine.Mathf.LerpAngle(this.Lean.eulerAngles.z, this.ROTT.eulerAngles.z, 2 * UnityEngine.Time.deltaTime);
					UnityEngine.Vector3 leanAngles = this.Lean.eulerAngles;
					leanAngles.z = leanZ;
					this.Lean.eulerAngles = leanAngles;
				}
				if (this.transform.position.x < startX)
				{
					this.ROTT.rotation = UnityEngine.Quaternion.Euler(0, 0, -20);
					float leanZ = UnityEngine.Mathf.LerpAngle(this.Lean.eulerAngles.z, this.ROTT.eulerAngles.z, 2 * UnityEngine.Time.deltaTime);
					UnityEngine.Vector3 leanAngles = this.Lean.eulerAngles;
					leanAngles.z = leanZ;
					this.Lean.eulerAngles = leanAngles;
				}
			}
			// When the x magnitudes are within 0.7 the tilt eases back to zero, faster than the
			// lean-in.
			if (UnityEngine.Mathf.Abs(player.position.x) - UnityEngine.Mathf.Abs(this.transform.position.x) < 0.7f)
			{
				this.ROTT.rotation = UnityEngine.Quaternion.Euler(0, 0, 0);
				float leanZ = UnityEngine.Mathf.LerpAngle(this.Lean.eulerAngles.z, this.ROTT.eulerAngles.z, 5 * UnityEngine.Time.deltaTime);
				UnityEngine.Vector3 leanAngles = this.Lean.eulerAngles;
				leanAngles.z = leanZ;
				this.Lean.eulerAngles = leanAngles;
			}
			// The cooldown gates both sword sweeps together; lastShotE is reset whether or not
			// anything was hit, so reach is tested once per interval.
			if (UnityEngine.Time.time > this.fireRateE + this.lastShotE)
			{
				RaycastHit hitRight = new RaycastHit();
				// Thin sphere casts reach 0.9 units to each side; only a collider tagged Player
				// triggers a swing.
				if (UnityEngine.Physics.SphereCast(this.transform.position, 0.01f, UnityEngine.Vector3.right, out hitRight, 0.9f) && hitRight.collider.CompareTag("Player"))
				{
					UnityEngine.Vector3 pushRight = hitRight.transform.position - this.transform.position;
					hitRight.rigidbody.AddForceAtPosition(pushRight.normalized * 2000, hitRight.point);
					// A second force of 2000 along −z on top of the sideways shove pushes the
					// player backward as well as aside.
					hitRight.rigidbody.AddForceAtPosition(new UnityEngine.Vector3(0, 0, -1) * 2000, hitRight.point);
					this.swordR.Play("sword_attack");
					this.audio.Play();
					hitRight.collider.SendMessageUpwards("ApplyDamage", this.damage, UnityEngine.SendMessageOptions.DontRequireReceiver);
					UnityEngine.Object.Instantiate(this.sparks, hitRight.point, this.transform.rotation);
				}
				RaycastHit hitLeft = new RaycastHit();
				if (UnityEngine.Physics.SphereCast(this.transform.position, 0.01f, UnityEngine.Vector3.left, out hitLeft, 0.9f) && hitLeft.collider.CompareTag("Player"))
				{
					UnityEngine.Vector3 pushLeft = hitLeft.transform.position - this.transform.position;
					hitLeft.rigidbody.AddForceAtPosition(pushLeft.normalized * 2000, hitLeft.point);
					hitLeft.rigidbody.AddForceAtPosition(new UnityEngine.Vector3(0, 0, -1) * 2000, hitLeft.point);
					this.swordL.Play("sword_attack");
					this.audio.Play();
					hitLeft.collider.SendMessageUpwards("ApplyDamage", this.damage, UnityEngine.SendMessageOptions.DontRequireReceiver);
					UnityEngine.Object.Instantiate(this.sparks, hitLeft.point, this.transform.rotation);
				}
				this.lastShotE = UnityEngine.Time.time;
			}
		}
	}

	/// <summary>
	/// Health can go below zero here; the death check in Update handles it on the next frame.
	/// </summary>
	public virtual void ApplyDamage(int damage)
	{
		this.HurtSFX.Play();
		this.enemyHealth -= damage;
	}

	public virtual IEnumerator Death()
	{
		// Runs once before the wait, so the sink and spin are a single small step rather than an
		// animation.
		float sinkZ = UnityEngine.Mathf.Lerp(this.transform.position.z, this.transform.position.z - 10, 2 * UnityEngine.Time.deltaTime);
		UnityEngine.Vector3 position = this.transform.position;
		position.z = sinkZ;
		this.transform.position = position;
		// Eases the raw y and z components of the rotation quaternion, not Euler angles.
		float spinY = UnityEngine.Mathf.Lerp(this.transform.rotation.y, this.transform.rotation.y - 1, 1 * UnityEngine.Time.deltaTime);
		UnityEngine.Quaternion rotation = this.transform.rotation;
		rotation.y = spinY;
		this.transform.rotation = rotation;
		float spinZ = UnityEngine.Mathf.Lerp(this.transform.rotation.z, this.transform.rotation.z - 1, 1 * UnityEngine.Time.deltaTime);
		rotation = this.transform.rotation;
		rotation.z = spinZ;
		this.transform.rotation = rotation;
		UnityEngine.Object.Instantiate(this.sparks2, this.transform.position, this.transform.rotation);
		if (!this.scored)
		{
			this.DeadSFX.Play();
			UnityEngine.GameObject bike = UnityEngine.GameObject.Find("_Bike");
			bike.SendMessageUpwards("Score", 2, UnityEngine.SendMessageOptions.DontRequireReceiver);
			this.scored = true;
		}
		// After two seconds the object is deactivated and its rotation, score flag, health and
		// position are reset so it can be reactivated later.
		yield return new UnityEngine.WaitForSeconds(2);
		this.gameObject.SetActive(false);
		this.scored = false;
		rotation = this.transform.rotation;
		rotation.y = 0;
		this.transform.rotation = rotation;
		rotation = this.transform.rotation;
		rotation.z = 0;
		this.transform.rotation = rotation;
		this.enemyHealth = RuntimeServices.UnboxSingle(this.StartingHealth);
		// Parks the inactive enemy far behind the play area.
		this.gameObject.transform.position = new UnityEngine.Vector3(0, 0, -500);
	}

	public virtual IEnumerator OnTriggerEnter(UnityEngine.Collider hitC)
	{
		// Each car trigger costs 5 health, and the carhit window keeps repeated entries within
		// 0.02 s from counting twice.
		if (!this.carhit && hitC.tag == "Car")
		{
			this.enemyHealth -= 5;
			this.carhit = true;
			yield return new UnityEngine.WaitForSeconds(0.02f);
			this.carhit = false;
		}
	}

	/// <summary>
	/// Pushes the enemy away from whatever it touches and spawns sparks at the first contact,
	/// throttled by the shared carhit flag. Example: another body 1 unit along +x gives a target 2
	/// units toward −x; with deltaTime 0.02 the step is 2 × 0.002 = 0.004 units.
	/// </summary>
	public virtual IEnumerator OnCollisionStay(UnityEngine.Collision hitS)
	{
		if (!this.carhit)
		{
			UnityEngine.ContactPoint contact;
			contact = hitS.contacts[0];
			UnityEngine.Vector3 direction = hitS.transform.position - this.transform.position;
			UnityEngine.Vector3 newpos;
			newpos = this.transform.position - direction * 2;
			this.transform.position = UnityEngine.Vector3.Lerp(this.transform.position, newpos, 0.1f * UnityEngine.Time.deltaTime);
			UnityEngine.Object.Instantiate(this.sparks2, contact.point, this.transform.rotation);
			this.carhit = true;
			yield return new UnityEngine.WaitForSeconds(0.02f);
			this.carhit = false;
		}
	}

	public virtual void Main()
	{
	}
}
