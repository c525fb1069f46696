/*
 * Gives every Neon-tagged object its own random sprite from NeonSigns at start. On each frame
 * while this object's z is at or below -453, it rerolls those sprites and a random interval,
 * showing obj1 and obj2 when the interval is 2 and hiding them otherwise.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class NeonSpawner : MonoBehaviour
{
	public Sprite[] NeonSigns;

	public GameObject obj1;

	public GameObject obj2;

	public object interval;

	public virtual void Start()
	{
		SpawnNeonSigns();
	}

	public virtual void Update()
	{
		if (transform.position.z <= -453f)
		{
			SpawnNeonSigns();
			if (RuntimeServices.EqualityOperator(interval, 2))
			{
				obj1.SetActive(true);
				obj2.SetActive(true);
			}
			if (RuntimeServices.EqualityOperator(interval, 1) || RuntimeServices.EqualityOperator(interval, 3))
			{
				obj1.SetActive(false);
				obj2.SetActive(false);
			}
		}
	}

	public virtual void SpawnNeonSigns()
	{
		GameObject[] array = GameObject.FindGameObjectsWithTag("Neon");
		Sprite sprite = NeonSigns[UnityEngine.Random.Range(0, NeonSigns.Length)];
		int length = array.Length;
		// Integer Random.Range excludes its maximum, so interval is 1 or 2 and the two objects
		// show about half the time.
		interval = UnityEngine.Random.Range(1, 3);
		for (int i = 0; i < length; i++)
		{
			array[i].GetComponent<SpriteRenderer>().sprite = NeonSigns[UnityEngine.Random.Range(0, NeonSigns.Length)];
		}
	}

	public virtual void Main()
	{
	}
}
