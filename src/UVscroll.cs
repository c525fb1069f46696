/*
 * Scrolls the main texture's vertical offset over time; a scrollSpeed of 0.5 moves it 0.05 UV
 * units per second.
 */
using UnityEngine;

[System.Serializable]
public class UVscroll : MonoBehaviour {
public float scrollSpeed = 0.5f;
public float offseta;

public void LateUpdate () {
  offseta+= Time.deltaTime * scrollSpeed/10;
    renderer.material.SetTextureOffset ("_MainTex", new Vector2(0,-offseta));
}
}
