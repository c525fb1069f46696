/*
 * Declares a component whose only method, Main, has an empty body.
 */
using System;
using UnityEngine;

[Serializable]
public class MusicPlayer : MonoBehaviour
{
	public virtual void Main()
	{
	}
}
