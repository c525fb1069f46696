/*
 * Works like NeonSpawner but for objects tagged Neon2. It rerolls their sprites and an interval on
 * each frame while z is at or below -453, and shows obj1 and obj2 only when the interval is 2.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class NeonSpawner2 : MonoBehaviour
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
		GameObject[] array = GameObject.FindGameObjectsWithTag("Neon2");
		Sprite sprite = NeonSigns[UnityEngine.Random.Range(0, NeonSigns.Length)];
		int length = array.Length;
		// Integer Random.Range excludes its maximum, so interval is 1, 2 or 3 and the objects show
		// on about one reroll in three.
		interval = UnityEngine.Random.Range(1, 4);
		for (int i = 0; i < length; i++)
		{
			array[i].GetComponent<SpriteRenderer>().sprite = NeonSigns[UnityEngine.Random.Range(0, NeonSigns.Length)];
		}
	}

	public virtual void Main()
	{
	}
}
