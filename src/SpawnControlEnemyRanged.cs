/*
 * Keeps a fixed pool of ranged enemies and, while the component is enabled, reveals one every Min
 * to Max seconds at a random spawn point. Start creates the pool hidden, and the coroutine started
 * from OnEnable calls ActivateRangedEnemy, which reuses the first hidden enemy instead of
 * instantiating a new one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class SpawnControlEnemyRanged : MonoBehaviour
{
	private GameObject[] RangedEnemy;
	public GameObject[] RangedEnemySpawnPoints;
	public float Min;
	public float Max;
	public int numberOfRangedEnemy;
	
	public virtual void  Start ()
	{
		RangedEnemy = new GameObject[numberOfRangedEnemy];
		InstantiateRangedEnemy();
	}
	
	public SpawnControlEnemyRanged()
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
			ActivateRangedEnemy();
		}
	}
	
	public virtual void  InstantiateRangedEnemy ()
	{
		for (    var i= 0;     i < numberOfRangedEnemy;     i ++ )
		{
			RangedEnemy[i] = Instantiate(Resources.Load("Prefab/Enemy_Ranged Android")) as GameObject;
			RangedEnemy[i].SetActive(false);
			// Parks the hidden enemy far off at z = -500 until ActivateRangedEnemy moves it onto a
			// spawn point.
			RangedEnemy[i].transform.position =  new Vector3(0 , 0 , - 500);
		}
	}
	
	public virtual void  ActivateRangedEnemy ()
	{
		var spawn = RangedEnemySpawnPoints[UnityEngine.Random.Range(0, RangedEnemySpawnPoints.Length)];
		for (    var i= 0;     i < numberOfRangedEnemy;     i ++ )
		{
			// Only the first inactive enemy is reused; when all numberOfRangedEnemy entries are
			// active, the call spawns nothing.
			if (! RangedEnemy[i].activeSelf)
			{
				RangedEnemy[i].gameObject.transform.position = spawn.transform.position;
				
				RangedEnemy[i].SetActive(true);
				break;
			}
		}
	}
}
