/*
 * Spawns oncoming cars from five pools, one per car prefab, each holding numberOfOnComingCars
 * hidden instances. Start builds and fills the pools, then loops forever, waiting Min to Max
 * seconds before each ActivateOnComingCars call. That call places one hidden car at a random spawn
 * point and calls Activate on its TimedObjectDestructor. Because the loop lives in Start, it
 * starts once rather than on each enable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class SpawnControlOncoming : MonoBehaviour
{
	public float traveled;
	private GameObject[] OnComingCars;
	private GameObject[] OnComingCars2;
	private GameObject[] OnComingCars3;
	private GameObject[] OnComingCars4;
	private GameObject[] OnComingCars5;
	public GameObject[] OnComingSpawnPoints;
	public float Min;
	public float Max;
	public int numberOfOnComingCars;
	
	public virtual IEnumerator  Start ()
	{
		// All five arrays share one length, since InstantiateCars and ActivateOnComingCars index
		// them with the same i.
		OnComingCars = new GameObject[numberOfOnComingCars];
		OnComingCars2 = new GameObject[numberOfOnComingCars];
		OnComingCars3 = new GameObject[numberOfOnComingCars];
		OnComingCars4 = new GameObject[numberOfOnComingCars];
		OnComingCars5 = new GameObject[numberOfOnComingCars];
		InstantiateCars();
		while (true)
		{
			// Random.Range(float, float) makes each gap a float between Min and Max, 1 to 2
			// seconds unless they are set otherwise.
			yield return new WaitForSeconds(UnityEngine.Random.Range(Min, Max));
			ActivateOnComingCars();
		}
	}
	
	public SpawnControlOncoming()
	{
		Min = 1;
		Max = 2;
	}
	
	public virtual void  InstantiateCars ()
	{
		for (    var i= 0;     i < numberOfOnComingCars;     i ++ )
		{
			OnComingCars[i] = Instantiate(Resources.Load("Prefab/CarOncoming1")) as GameObject;
			OnComingCars2[i] = Instantiate(Resources.Load("Prefab/CarOncoming2")) as GameObject;
			OnComingCars3[i] = Instantiate(Resources.Load("Prefab/CarOncoming3")) as GameObject;
			OnComingCars4[i] = Instantiate(Resources.Load("Prefab/CarOncoming4")) as GameObject;
			OnComingCars5[i] = Instantiate(Resources.Load("Prefab/CarOncoming5")) as GameObject;
			// Cars are hidden as soon as they are made, so none is in play until
			// ActivateOnComingCars picks it.
			OnComingCars[i].SetActive(false);
			OnComingCars2[i].SetActive(false);
			OnComingCars3[i].SetActive(false);
			OnComingCars4[i].SetActive(false);
			OnComingCars5[i].SetActive(false);
		}
	}
	
	public virtual void  ActivateOnComingCars ()
	{
		var spawn = OnComingSpawnPoints[UnityEngine.Random.Range(0, OnComingSpawnPoints.Length)];
		// The search goes index by index and, at each index, through the five pools in order. With
		// numberOfOnComingCars = 2, it tries pools 1 to 5 at index 0, then pools 1 to 5 at index
		// 1; if all ten cars are active, nothing spawns.
		for (    var i= 0;     i < numberOfOnComingCars;     i ++ )
		{
			if (! OnComingCars[i].activeSelf)
			{
				OnComingCars[i].SetActive(true);
				OnComingCars[i].gameObject.transform.position = spawn.transform.position;
				OnComingCars[i].GetComponent<TimedObjectDestructor>().Activate();
				break;
			}
			else
			{
				if (! OnComingCars2[i].activeSelf)
				{
					OnComingCars2[i].SetActive(true);
					OnComingCars2[i].gameObject.transform.position = spawn.transform.position;
					OnComingCars2[i].GetComponent<TimedObjectDestructor>().Activate();
					break;
				}
				else
				{
					if (! OnComingCars3[i].activeSelf)
					{
						OnComingCars3[i].SetActive(true);
						OnComingCars3[i].gameObject.transform.position = spawn.transform.position;
						OnComingCars3[i].GetComponent<TimedObjectDestructor>().Activate();
						break;
					}
					else
					{
						if (! OnComingCars4[i].activeSelf)
						{
							OnComingCars4[i].SetActive(true);
							OnComingCars4[i].gameObject.transform.position = spawn.transform.position;
							OnComingCars4[i].GetComponent<TimedObjectDestructor>().Activate();
							break;
						}
						else
						{
							if (! OnComingCars5[i].activeSelf)
							{
								OnComingCars5[i].SetActive(true);
								OnComingCars5[i].gameObject.transform.position = spawn.transform.position;
								OnComingCars5[i].GetComponent<TimedObjectDestructor>().Activate();
								break;
							}
						}
					}
				}
			}
		}
	}
}
