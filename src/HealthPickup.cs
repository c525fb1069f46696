/*
 * Spinning health pickup that hands its health value to a Player it touches and moves out of the
 * way of cars. After a pickup, after Car contact or once no camera renders it, the pickup
 * deactivates itself and parks at z -500.
 */
using System;
using UnityEngine;

[Serializable]
public class HealthPickup : MonoBehaviour
{

	public float health;
	public float ConstantSpeed ;
	
	public HealthPickup()
	{
		this.health = 10;
	}
	
	public virtual void OnTriggerEnter(Collider hit)
	{
		if (hit.tag == "Player")
		{
			hit.collider.SendMessageUpwards("ApplyHealth", this.health, SendMessageOptions.DontRequireReceiver);
			gameObject.SetActive(false);
			this.gameObject.transform.position = new Vector3(0, 0, -500);
		}
		
		if (hit.tag == "Car")
		{
			this.gameObject.SetActive(false);
			this.gameObject.transform.position = new Vector3(0, 0, -500);
		}
	}
	
	public virtual void LateUpdate()
	{
		// Spins at 100 degrees per second on each axis.
		this.transform.Rotate(100*Time.deltaTime, 100*Time.deltaTime, 100*Time.deltaTime);
		var hitInfo = default(RaycastHit);
		var hitInfo2 = default(RaycastHit);
		// A Car within 20 units ahead eases velocity toward double its current value.
		if ((Physics.Raycast(this.transform.position, Vector3.forward, out hitInfo, 20f) && hitInfo.collider.CompareTag("Car")))
		{
			this.rigidbody.velocity = Vector3.Lerp(this.rigidbody.velocity, this.rigidbody.velocity * 2f, 0.2f * Time.deltaTime);
		}
		
		// A Car within 20 units behind pulls velocity toward minus twice its value; a non-Car hit
		// behind leaves velocity as it is, and no hit eases it toward ConstantSpeed along z.
		if (Physics.Raycast(this.transform.position, Vector3.back, out hitInfo2, 20f))
		{
			if (hitInfo2.collider.CompareTag("Car"))
			{
				this.rigidbody.velocity = Vector3.Lerp(this.rigidbody.velocity, this.rigidbody.velocity * -2f, 0.2f * Time.deltaTime);
			}
		}
		else
		{
			this.rigidbody.velocity = Vector3.Lerp(this.rigidbody.velocity, new Vector3(0f, 0f, ConstantSpeed), Time.deltaTime);
		}
		
	}
	public virtual void OnBecameInvisible()
	{
		gameObject.SetActive(false);
		this.gameObject.transform.position = new Vector3(0, 0, -500);
	}
	
	public virtual void Main()
	{
	}
}
