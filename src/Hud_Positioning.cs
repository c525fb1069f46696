using System;
using UnityEngine;

[Serializable]
public class Hud_Positioning : MonoBehaviour
{
	public GUITexture t;
	public GUITexture t2;
	public GUITexture t3;
	
	public Hud_Positioning()
	{
		return;
	}
	
	public virtual void LateUpdate()
	{
		// This runs every frame so the HUD follows resolution changes. t sits 80 px from the right
		// and top edges.
		var num = Screen.width - 80;
		var rect = this.t.pixelInset;
		rect.x = (float) num;
		this.t.pixelInset = rect;
		var num3 = Screen.height - 80;
		var rect3 = this.t.pixelInset;
		rect3.y = (float) num3;
		this.t.pixelInset = rect3;
		// This always comes to 15, so t2 stays 15 px from the left edge.
		var num5 = Screen.width - (Screen.width - 15);
		var rect5 = this.t2.pixelInset;
		rect5.x = (float) num5;
		this.t2.pixelInset = rect5;
		var num7 = Screen.height - 70;
		var rect7 = this.t2.pixelInset;
		rect7.y = (float) num7;
		this.t2.pixelInset = rect7;
		// t3 sits 360 px from the right and 70 px from the top.
		var num9 = Screen.width - 360;
		var rect9 = this.t3.pixelInset;
		rect9.x = (float) num9;
		this.t3.pixelInset = rect9;
		var num11 = Screen.height - 70;
		var rect11 = this.t3.pixelInset;
		rect11.y = (float) num11;
		this.t3.pixelInset = rect11;
		return;
	}
	
	public virtual void Main()
	{
		return;
	}
}
