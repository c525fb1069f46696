/*
 * Sweeps the x of Offset back and forth between Lmax and Rmax. Every frame it writes Offset and
 * Dist into the _QOffset and _Dist properties of each listed material. The direction reverses at
 * random intervals or at a bound.
 */
using UnityEngine;

[System.Serializable]
public class CurveControl : MonoBehaviour {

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


	public virtual void  Update (){

		if (Time.time > tNext) {
			// The next reversal comes 0.2 to 1.2 times interval seconds later.
			tNext += interval * (0.2f + Random.value);
			dir = -dir;
		}
		// With slope 0.5, the value moves 0.5 units per second, so 2 seconds shift it by 1.
		smooth+=(dir)*slope*Time.deltaTime;
		// Crossing a bound reverses the direction, and the clamp pulls the value back inside.
		if (smooth>Rmax || smooth<Lmax)dir=-dir;
		smooth=Mathf.Clamp (smooth,Lmax, Rmax);
		Offset.x=smooth;
		
		foreach (Material mat in Mats) {
			mat.SetVector ("_QOffset", Offset);
			mat.SetFloat ("_Dist", Dist);
		}
		
		
	}
}
