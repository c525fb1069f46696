/*
 * Forever spawns a copy of projectile at this object's position and rotation every Timing seconds,
 * 0.45 by default.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class roadgen : MonoBehaviour {
public Transform projectile;
public float Timing = 0.45f;
 public IEnumerator Start() {

 while(true){
 yield return new WaitForSeconds(Timing);
 Instantiate(projectile, transform.position, transform.rotation);}
 }
}
