/*
 * Sets BikeAndroid.ShieldOn when the Player touches this pickup, and hides it on Player or Car
 * contact by deactivating it and parking it at z -500. Each LateUpdate adjusts its velocity using
 * 20-unit raycasts for Cars ahead or behind, and hides it after 8 seconds.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ShieldPickup : MonoBehaviour
{
	public float ConstantSpeed;
	
    public virtual void OnTriggerEnter ( Collider hit  )
    {
		if(hit.tag=="Player") {
			BikeAndroid.ShieldOn = true;
			transform.gameObject.SetActive(false);
			transform.gameObject.transform.position = new Vector3(0,0,-500);
		}	
		if(hit.tag=="Car") {
			transform.gameObject.SetActive(false);
			transform.gameObject.transform.position = new Vector3(0,0,-500);
		}		
	}
   
    public virtual void LateUpdate ()
    {
	RaycastHit hitR;
	RaycastHit hitB;
	
           if ( Physics.Raycast( transform.position , Vector3.forward  , out hitR, 20 ) ) {	
					if (hitR.collider.CompareTag ("Car")){
				    rigidbody.velocity = Vector3.Lerp(rigidbody.velocity, rigidbody.velocity *2.5f, 0.2f * Time.deltaTime);			
				}
			}
           if ( Physics.Raycast( transform.position , Vector3.back  , out hitB, 20 ) ) {	
					if (hitB.collider.CompareTag ("Car")){
					rigidbody.velocity = Vector3.Lerp(rigidbody.velocity, rigidbody.velocity * -2, 0.2f * Time.deltaTime);			
				}
				} else rigidbody.velocity = Vector3.Lerp(rigidbody.velocity, new Vector3(0, 0,ConstantSpeed), Time.deltaTime); 
				
	// A new Die coroutine starts every frame; the first to finish deactivates the object, which
	// stops the rest.
	StartCoroutine( Die() );
	}
        
    public virtual IEnumerator Die ()
    {
		yield return new WaitForSeconds (8);
		transform.gameObject.SetActive(false);
		transform.gameObject.transform.position = new Vector3(0,0,-500);
	}
}
