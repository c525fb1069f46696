/*
 * Turns its own GameObject off once time seconds have passed after Start, which is 2 by default.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Deactivate : MonoBehaviour {
	public float time = 2;
	
	public virtual IEnumerator  Start (){
		yield return new WaitForSeconds(time);
		this.gameObject.SetActive(false);
	}
}
