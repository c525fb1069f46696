/*
 * Drives one ranged enemy that keeps its distance from the player in LateUpdate: it follows the
 * player's z slowly, is eased back inside a box of positions, turns its gun toward the player and,
 * after a randomised cooldown, fires a bullet when a ray shows a clear line to the player. Health,
 * death and reuse work as in the melee enemy: damage lowers enemyHealth, Death scores once, then
 * deactivates, restores health and rotation, and parks the object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using Random =UnityEngine.Random;

[System.Serializable]
public class EnemyAI_Ranged : UnityEngine.MonoBehaviour
{

	public float smooth;

	public float enemyHealth;

	/// <summary>
	/// Boxed starting health, copied in Awake and unboxed in Death to refill enemyHealth.
	/// </summary>
	public object StartingHealth;

	public float damage;

	private float lastShotE;

	public float fireRateE;

	public UnityEngine.Transform sparks;

	public UnityEngine.Transform sparks2;

	public UnityEngine.GameObject bullet;

	public UnityEngine.GameObject Gun;

	public UnityEngine.GameObject GunPoint;

	public bool scored;

	public UnityEngine.AudioSource HurtSFX;

	public UnityEngine.AudioSource ShootSFX;

	public UnityEngine.AudioSource DeadSFX;

	public bool carhit;

	public EnemyAI_Ranged() 
	{
		this.enemyHealth = 100;
		this.damage = 10;
		this.fireRateE = 2.5f;
	}

	public virtual void Awake()
	{
		this.StartingHealth = this.enemyHealth;
	}

	public virtual void LateUpdate()
	{
		// While health is at or below zero a new Death coroutine starts each frame, and scored
		// limits the score to once.
		if (this.enemyHealth <= 0)
		{
			this.StartCoroutine(this.Death());
		}
		else
		{
			UnityEngine.Transform player = UnityEngine.GameObject.FindWithTag("Player").transform;
			UnityEngine.Quaternion aim;
			RaycastHit shotHit;
			UnityEngine.GameObject shot;
			float followZ;
			UnityEngine.Vector3 followPosition;
			// Follows the player's z at a quarter of the melee enemy's rate.
			followZ = UnityEngine.Mathf.Lerp(this.transform.position.z, player.position.z, this.smooth * UnityEngine.Time.deltaTime * 0.5f);
			followPosition = this.transform.position;
			followPosition.z = followZ;
			this.transform.position = followPosition;
			// Soft bounds as in the melee enemy, but the near limit is z = 8 and the x limit
			// −11.6.
			if (this.transform.position.z <= 8)
			{
				float newZ = UnityEngine.Mathf.Lerp(this.transform.position.z, 8, 5 * UnityEngine.Time.deltaTime);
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
			if (this.transform.position.x <= -11.6f)
			{
				float newX = UnityEngine.Mathf.Lerp(this.transform.position.x, -11.6f, 10 * UnityEngine.Time.deltaTime);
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
			// The gun turns gradually toward the player rather than snapping.
			aim = UnityEngine.Quaternion.LookRotation(player.position - this.Gun.transform.position);
			this.Gun.transform.rotation = UnityEngine.Quaternion.Slerp(this.Gun.transform.rotation, aim, UnityEngine.Time.deltaTime * 5);
			// The random extra of 0.5 to 1 s is drawn anew each frame, so with the default 2.5 s a
			// shot comes 3 to 3.5 s after the last check.
			if (UnityEngine.Time.time > this.fireRateE + this.lastShotE + UnityEngine.Random.Range(0.5f, 1f))
			{
				shotHit = new RaycastHit();
				// Fires only when a ray from the gun point within 15 units hits a Player-tagged
				// collider first.
				if (UnityEngine.Physics.Raycast(this.GunPoint.transform.position, UnityEngine.Vector3.Normalize(player.position - this.GunPoint.transform.position), out shotHit, 15) && shotHit.collider.CompareTag("Player"))
				{
					UnityEngine.Vector3 shotDirection = UnityEngine.Vector3.Normalize(player.position - this.GunPoint.transform.position);
					shot = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.bullet, this.GunPoint.transform.position, this.GunPoint.transform.rotation);
					// The bullet flies at 20 units per second straight at the player's position
					// when fired, not along the gun's facing.
					shot.rigidbody.velocity = shotDirection * 20;
					this.ShootSFX.Play();
				}
				// Reset even when the ray was blocked, so a blocked shot waits a full interval
				// again.
				this.lastShotE = UnityEngine.Time.time;
			}
		}
	}

	public virtual void ApplyDamage(int damage)
	{
		this.HurtSFX.Play();
		this.enemyHealth -= damage;
	}

	public virtual IEnumerator Death()
	{
		float sinkZ = UnityEngine.Mathf.Lerp(this.transform.position.z, this.transform.position.z - 10, 2 * UnityEngine.Time.deltaTime);
		UnityEngine.Vector3 position = this.transform.position;
		position.z = sinkZ;
		this.transform.position = position;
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
			// This enemy is worth 3 points to the receiver of the Score message.
			bike.SendMessageUpwards("Score", 3, UnityEngine.SendMessageOptions.DontRequireReceiver);
			this.scored = true;
		}
		yield return new UnityEngine.WaitForSeconds(2);
		this.scored = false;
		this.gameObject.SetActive(false);
		rotation = this.transform.rotation;
		rotation.y = 0;
		this.transform.rotation = rotation;
		rotation = this.transform.rotation;
		rotation.z = 0;
		this.transform.rotation = rotation;
		this.enemyHealth = RuntimeServices.UnboxSingle(this.StartingHealth);
		this.gameObject.transform.position = new UnityEngine.Vector3(0, 0, -500);
	}

	/// <summary>
	/// No carhit guard here: every car trigger entry costs 5 health.
	/// </summary>
	public virtual void OnTriggerEnter(UnityEngine.Collider hitC)
	{
		if (hitC.tag == "Car")
		{
			this.enemyHealth -= 5;
		}
	}

	/// <summary>
	/// Only spawns sparks at the first contact point, at most once per 0.02 s.
	/// </summary>
	public virtual IEnumerator OnCollisionStay(UnityEngine.Collision hitS)
	{
		if (!this.carhit)
		{
			UnityEngine.ContactPoint contact = hitS.contacts[0];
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
