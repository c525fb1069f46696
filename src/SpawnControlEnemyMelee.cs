/*
 * Pools numberOfMeleeEnemy enemies loaded from Resources and parked inactive at z -500. Every Min
 * to Max seconds, it moves the first idle one to a random spawn point and activates it.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SpawnControlEnemyMelee : MonoBehaviour
{
	private GameObject[] MeleeEnemy;
	public GameObject[] MeleeEnemySpawnPoints;
	public float Min = 1;
	public float Max = 2;

	public int numberOfMeleeEnemy;
	
    public virtual void Start ()
    {
		MeleeEnemy = new GameObject[numberOfMeleeEnemy];
		InstantiateMeleeEnemy();
	}

    public virtual void OnEnable (){
      // OnEnable runs before Start, but Spawn waits before its first activation, by which time
      // Start has built the pool.
      StartCoroutine( Spawn() );
    }
	
    public virtual IEnumerator Spawn ()
    {
	   while (true)
	   {
		   yield return new WaitForSeconds (Random.Range(Min,Max));
		   ActivateMeleeEnemy();
	   }
    }
	
	public virtual void InstantiateMeleeEnemy ()
	{
		for (int i =0 ; i < numberOfMeleeEnemy ; i++) {
			
			MeleeEnemy[i] = Instantiate(Resources.Load("Prefab/Enemy_Melee Android")) as GameObject;		
			MeleeEnemy[i].SetActive(false);
			MeleeEnemy[i].transform.position = new Vector3(0,0,-500);
		}
				
	}
	
	public virtual void ActivateMeleeEnemy ()
	{
		GameObject RandomPoint = MeleeEnemySpawnPoints[Random.Range(0,MeleeEnemySpawnPoints.Length)];
		
		for (int i = 0; i < numberOfMeleeEnemy; i++) {
			if (!MeleeEnemy[i].activeSelf){
				// The position is set before activation, so the enemy's first active frame is
				// already at the spawn point.
				MeleeEnemy[i].gameObject.transform.position = RandomPoint.transform.position;
				MeleeEnemy[i].SetActive(true);
				break;
			}
		}
	}
}
