/*
 * Reparents this object under the first object found with the Enemy tag when it starts.
 */
using System;
using UnityEngine;

[Serializable]
public class MakeChildofEnemy : MonoBehaviour
{
	public virtual void Start()
	{
		Transform enemy = GameObject.FindWithTag("Enemy").transform;
		transform.parent = enemy;
	}

	public virtual void Main()
	{
	}
}
