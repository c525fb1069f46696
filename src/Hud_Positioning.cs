/*
 * Pins three GUITextures to screen-relative pixel positions every frame, so they follow resolution
 * changes.
 */
using System;
using UnityEngine;

[Serializable]
public class Hud_Positioning : MonoBehaviour
{
	public GUITexture t;
	public GUITexture t2;
	public GUITexture t3;
	
	
	public virtual void LateUpdate()
	{
		// pixelInset is a struct, so each axis is copied, edited and written back; e.g. at
		// 1280x720 t sits at 1200,640, and t2 always sits at x 15.
		var inset = this.t.pixelInset;
		inset.x = Screen.width - 80;
		this.t.pixelInset = inset;
		inset = this.t.pixelInset;
		inset.y = Screen.height - 80;
		this.t.pixelInset = inset;
		inset = this.t2.pixelInset;
		inset.x = Screen.width - (Screen.width - 15);
		this.t2.pixelInset = inset;
		inset = this.t2.pixelInset;
		inset.y = Screen.height - 70;
		this.t2.pixelInset = inset;
		inset = this.t3.pixelInset;
		inset.x = Screen.width - 360;
		this.t3.pixelInset = inset;
		inset = this.t3.pixelInset;
		inset.y = Screen.height - 70;
		this.t3.pixelInset = inset;
	}
	
	public virtual void Main()
	{
	}
}
