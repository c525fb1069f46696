/*
 * Unity runs the IEnumerator Start as a coroutine: after three seconds it loads the BikePunk
 * Android Game scene.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class Menu : MonoBehaviour
{
	public virtual IEnumerator Start()
	{
		yield return new WaitForSeconds(3f);
		Application.LoadLevel("BikePunk Android Game");
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
