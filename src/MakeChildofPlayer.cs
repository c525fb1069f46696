/*
 * Reparents this object under the first object found with the Player tag when it starts.
 */
using System;
using UnityEngine;

[Serializable]
public class MakeChildofPlayer : MonoBehaviour
{
	public virtual void Start()
	{
		Transform player = GameObject.FindWithTag("Player").transform;
		transform.parent = player;
	}

	public virtual void Main()
	{
	}
}
