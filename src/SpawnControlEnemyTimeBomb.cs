/*
 * Works the same way as the ranged-enemy spawner, here for time-bomb enemies. Start fills
 * numberOfTimeBombEnemy hidden copies of one prefab, and the Spawn coroutine begun in OnEnable
 * reveals the first hidden one at a random spawn point every Min to Max seconds. Deactivating the
 * GameObject stops the coroutine, and enabling it again starts a new one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class SpawnControlEnemyTimeBomb : MonoBehaviour
{
	private GameObject[] TimeBombEnemy;
	public GameObject[] TimeBombEnemySpawnPoints;
	public float Min;
	public float Max;
	public int numberOfTimeBombEnemy;
	
	public virtual void  Start ()
	{
		TimeBombEnemy = new GameObject[numberOfTimeBombEnemy];
		InstantiateTimeBombEnemy();
	}
	
	public SpawnControlEnemyTimeBomb()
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
			// Random.Range with float arguments picks a wait in [Min, Max], which is 1 to 2
			// seconds with the constructor defaults.
			yield return new WaitForSeconds(UnityEngine.Random.Range(Min, Max));
			ActivateTimeBombEnemy();
		}
	}
	
	public virtual void  InstantiateTimeBombEnemy ()
	{
		for (    var i= 0;     i < numberOfTimeBombEnemy;     i ++ )
		{
			TimeBombEnemy[i] = Instantiate(Resources.Load("Prefab/Enemy_TimeBomb Android")) as GameObject;
			TimeBombEnemy[i].SetActive(false);
			TimeBombEnemy[i].transform.position =  new Vector3(0 , 0 , - 500);
		}
	}
	
	public virtual void  ActivateTimeBombEnemy ()
	{
		var spawn = TimeBombEnemySpawnPoints[UnityEngine.Random.Range(0, TimeBombEnemySpawnPoints.Length)];
		for (    var i= 0;     i < numberOfTimeBombEnemy;     i ++ )
		{
			if (! TimeBombEnemy[i].activeSelf)
			{
				TimeBombEnemy[i].gameObject.transform.position = spawn.transform.position;
				
				TimeBombEnemy[i].SetActive(true);
				break;
			}
		}
	}
}
