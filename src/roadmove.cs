/*
 * Moves the object toward negative z at ConstantSpeed times 50 units per second, independent of
 * frame rate.
 */
using UnityEngine;
[System.Serializable]
public class roadmove : MonoBehaviour {
public float ConstantSpeed;
 public void Update () {
 Vector3 position = transform.position;
 position.z = transform.position.z - Time.deltaTime*ConstantSpeed*50;
 transform.position = position;
 }
}
