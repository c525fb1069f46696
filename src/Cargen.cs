/*
 * Spawns traffic forever from a coroutine Start. It waits a random Min to Max seconds, then places
 * a random car prefab at a random spawn point.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Cargen : MonoBehaviour {
	public float Min = 0.5f;
	public float Max = 1.5f;
	public GameObject[] Cars;
	public GameObject[] SpawnPoints;

	public virtual IEnumerator Start (){
		while (true) {
			yield return new WaitForSeconds(1 * Random.Range(Min, Max));

			// The integer Random.Range excludes its upper bound, so the index stays within the
			// array.
			GameObject car = Cars[Random.Range(0, Cars.Length)];
			GameObject spawnPoint = SpawnPoints[Random.Range(0, SpawnPoints.Length)];
			// Uses the spawner's rotation, not the spawn point's.
			Instantiate(car, spawnPoint.transform.position, transform.rotation);
		}
	}
	
}
