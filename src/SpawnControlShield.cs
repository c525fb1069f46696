/*
 * Keeps a fixed pool of shield pickups loaded from Resources, parked inactive at z -500, and
 * activates one at a random spawn point after each wait of Min to Max seconds.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class SpawnControlShield : MonoBehaviour {
private GameObject[] Shield;
public GameObject[] ShieldSpawnPoints;
public float Min = 1;
public float Max = 2;
public int numberOfShield;
void Start() {
	Shield = new GameObject[numberOfShield];

	InstantiateShield();
}
void OnEnable() {
	StartCoroutine(Spawn());
}
System.Collections.IEnumerator Spawn()
{
	while (true)
	{
		// The wait comes before each activation, so the pool built in Start is in place before the
		// first shield is used.
		yield return new WaitForSeconds(Random.Range(Min, Max));
		ActivateShield();
	}
}
void InstantiateShield() {
    for(int i = 0; i<numberOfShield; i++)
    {
		Shield[i] = Instantiate(Resources.Load("Prefab/ShieldPickup")) as GameObject;
		Shield[i].SetActive(false);
		Shield[i].transform.position = new Vector3(0, 0, -500);
    }
}
void ActivateShield () {
    GameObject ShieldSpawnPoint = ShieldSpawnPoints[Random.Range(0, ShieldSpawnPoints.Length)];
    for(int i = 0; i<numberOfShield; i++)
    {
        // Takes the first inactive shield; if every shield is already active, this tick spawns
        // nothing.
        if(!Shield[i].activeSelf)
        {
			Shield[i].gameObject.transform.position = ShieldSpawnPoint.transform.position;
			Shield[i].SetActive(true);
			break;
		}
	}
}
}
