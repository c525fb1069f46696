/*
 * Forever spawns a copy of projectile at this object's position and rotation every 0.5 to 2
 * seconds.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class buildinggen : MonoBehaviour {
public Transform projectile;
 public IEnumerator Start (){
 while(true){
 yield return new WaitForSeconds(Random.Range(0.5f, 2f));
 Instantiate(projectile, transform.position, transform.rotation);}
 }
}
