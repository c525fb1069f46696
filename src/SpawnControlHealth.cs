/*
 * Pools health pickups the same way: Start makes numberOfHealth hidden copies, and the coroutine
 * started in OnEnable reveals one at a random HealthSpawnPoints entry every Min to Max seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class SpawnControlHealth : MonoBehaviour
{
	private GameObject[] Health;
	public GameObject[] HealthSpawnPoints;
	public float Min;
	public float Max;
	public int numberOfHealth;
	
	public virtual void  Start ()
	{
		Health = new GameObject[numberOfHealth];
		InstantiateHealth();
	}
	
	public SpawnControlHealth()
	{
		Min = 1;
		Max = 2;
	}
	
	public virtual void  OnEnable ()
	{
		StartCoroutine(Spawn());
	}
	
	public virtual IEnumerator  Spawn ()
	{
		while (true)
		{
			yield return new WaitForSeconds(UnityEngine.Random.Range(Min, Max));
			ActivateHealth();
		}
	}
	
	public virtual void  InstantiateHealth ()
	{
		for (    var i= 0;     i < numberOfHealth;     i ++ )
		{
			Health[i] = Instantiate(Resources.Load("Prefab/HealthPickup")) as GameObject;
			Health[i].SetActive(false);
			Health[i].transform.position =  new Vector3(0 , 0 , - 500);
		}
	}
	
	public virtual void  ActivateHealth ()
	{
		// Random.Range with int arguments excludes the upper bound, so any index from 0 to Length
		// - 1 can be picked; an empty array makes this index throw.
		var spawn = HealthSpawnPoints[UnityEngine.Random.Range(0, HealthSpawnPoints.Length)];
		for (    var i= 0;     i < numberOfHealth;     i ++ )
		{
			if (! Health[i].activeSelf)
			{
				Health[i].gameObject.transform.position = spawn.transform.position;
				
				Health[i].SetActive(true);
				break;
			}
		}
	}
}
