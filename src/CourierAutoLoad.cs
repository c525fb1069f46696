/*
 * Waits four seconds after the object wakes, then loads the named game level.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CourierAutoLoad : MonoBehaviour {
	

	public virtual void  Awake (){
		StartCoroutine(Load());
	}

	public virtual IEnumerator Load (){
		yield return new WaitForSeconds(4);
		Application.LoadLevel("BikePunk Android Game");
	}
}
