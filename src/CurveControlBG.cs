/*
 * Sweeps the x of Offset in LateUpdate for its own set of materials, pushing _QOffset and _Dist
 * each frame. The sweep direction flips randomly or on reaching Lmax or Rmax.
 */
using UnityEngine;

[System.Serializable]
public class CurveControlBG : MonoBehaviour {
	
	public Vector3 Offset = Vector3.zero;
	public Material[] Mats;
	public float Dist = 40f;
	public float Rmax = 30f;
	public float Lmax = -15;
	public float slope = 0.5f;
	public float interval = 1; 
	private float smooth = 0.5f;
	private float tNext;
	private float dir = 1f;
	
	public virtual void  LateUpdate (){
		if (Time.time > tNext) {
			// Schedules the next flip 0.2 to 1.2 times interval seconds later.
			tNext += interval * (0.2f + Random.value);
			dir = -dir;
		}
		smooth+=(dir)*slope*Time.deltaTime;
		// Leaving the range reverses the sweep, and the clamp restores the bound.
		if (smooth>Rmax || smooth<Lmax)dir=-dir;
		smooth=Mathf.Clamp (smooth,Lmax, Rmax);
		Offset.x=smooth;
		
		foreach (Material mat in Mats) {
			mat.SetVector ("_QOffset", Offset);
			mat.SetFloat ("_Dist", Dist);
		}
		
	}
}
