/*
 * Keeps five pools of car prefabs, numberOfProjectilesToCreate each, loaded from Resources and
 * created inactive. At random intervals between Min and Max seconds, it activates one idle car at
 * a random spawn point. Start builds the pools before its timer loop runs, and OnEnable adds a
 * Spawn timer only when the pools already exist.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SpawnControlCars : MonoBehaviour
{
	private GameObject[] Cars;
	private GameObject[] Cars2;
	private GameObject[] Cars3;
	private GameObject[] Cars4;
	private GameObject[] Cars5;
	public GameObject[] SpawnPoints;
	public float Min = 1;
	public float Max = 2;

	public int numberOfProjectilesToCreate;

	
	// Use this for initialization
	public virtual IEnumerator Start ()
	{

		Cars = new GameObject[numberOfProjectilesToCreate];
		Cars2 = new GameObject[numberOfProjectilesToCreate];
		Cars3 = new GameObject[numberOfProjectilesToCreate];
		Cars4 = new GameObject[numberOfProjectilesToCreate];
		Cars5 = new GameObject[numberOfProjectilesToCreate];
		// The pools must exist before any ActivateCars call, since that method indexes all five
		// arrays.
		InstantiateCars();
	
		// This loop is the spawn timer until the spawner is next deactivated, which stops it; from
		// then on OnEnable's Spawn takes over.
		while (true)
		{	
		ActivateCars();
		yield return new WaitForSeconds (Random.Range(Min,Max));
		}
	}

    /// <summary>
    /// OnEnable runs before Start, so on the first enable the pools don't exist yet and Start's
    /// loop spawns instead; on each later enable Spawn is the one timer.
    /// </summary>
    public virtual void OnEnable (){
      if (Cars != null) StartCoroutine( Spawn() );
    }
	
    public virtual IEnumerator Spawn ()
    {
	   while (true)
	   {
		   yield return new WaitForSeconds (Random.Range(Min,Max));
		   ActivateCars();
	   }
    }
	
	
	public virtual void InstantiateCars (){

		for (int i = 0; i < numberOfProjectilesToCreate; i++) {
			
			// Each of the five prefab paths must resolve under a Resources folder.
			Cars[i] = Instantiate(Resources.Load("Prefab/Car 1")) as GameObject;
			Cars2[i] = Instantiate(Resources.Load("Prefab/Car 2")) as GameObject;
			Cars3[i] = Instantiate(Resources.Load("Prefab/Car 3")) as GameObject;
			Cars4[i] = Instantiate(Resources.Load("Prefab/Car 4")) as GameObject;
			Cars5[i] = Instantiate(Resources.Load("Prefab/Car 5")) as GameObject;
			
			Cars[i].SetActive(false);
			Cars2[i].SetActive(false);
			Cars3[i].SetActive(false);
			Cars4[i].SetActive(false);
			Cars5[i].SetActive(false);
		}
				
	}
	
	public virtual void ActivateCars (){
			

		// SpawnPoints must not be empty: the integer Random.Range excludes its upper bound, so an
		// empty array still yields index 0.
		GameObject RandomPoint = SpawnPoints[Random.Range(0,SpawnPoints.Length)];
		
		// Takes the first idle car in index order, checking all five pools at index i before
		// moving to i+1. With two cars per pool, if Cars[0] is busy and Cars2[0] is idle, Cars2[0]
		// is used. If every car is active, nothing spawns this tick.
		for (int i = 0; i < numberOfProjectilesToCreate; i++) {
			if (!Cars[i].activeSelf) 
			{
			 Cars[i].SetActive(true);
			 Cars[i].gameObject.transform.position = RandomPoint.transform.position;
			 // Each car prefab needs a TimedObjectDestructor component.
			 Cars[i].GetComponent<TimedObjectDestructor>().Activate();
			 break;
			}
			
			if (!Cars2[i].activeSelf) 
			{
			 Cars2[i].SetActive(true);
			 Cars2[i].gameObject.transform.position = RandomPoint.transform.position;
			 Cars2[i].GetComponent<TimedObjectDestructor>().Activate();
			 break;
			}
			
			if (!Cars3[i].activeSelf) 
			{
			 Cars3[i].SetActive(true);
			 Cars3[i].gameObject.transform.position = RandomPoint.transform.position;
			 Cars3[i].GetComponent<TimedObjectDestructor>().Activate();
			 break;
			}
	
			if (!Cars4[i].activeSelf) 
			{
			 Cars4[i].SetActive(true);
			 Cars4[i].gameObject.transform.position = RandomPoint.transform.position;
			 Cars4[i].GetComponent<TimedObjectDestructor>().Activate();
			 break;
			}
			
			if (!Cars5[i].activeSelf) 
			{
			 Cars5[i].SetActive(true);
			 Cars5[i].gameObject.transform.position = RandomPoint.transform.position;
			 Cars5[i].GetComponent<TimedObjectDestructor>().Activate();
			 break;
			}
			

		}
	}
}
