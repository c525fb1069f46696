/*
 * Keeps the object alive across scene loads, then destroys it 8 seconds after Start.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class DontDestroyOnLoad : MonoBehaviour {
	
	public virtual void  Awake (){
		DontDestroyOnLoad(transform.gameObject);
	}
	
	
	public virtual IEnumerator Start (){
		yield return new WaitForSeconds (8);
		Destroy(gameObject);
	}
}
