/*
 * Sweeps the x of Offset back and forth between Lmax and Rmax in LateUpdate, and writes it and
 * Dist into every listed material's _QOffset and _Dist. The direction flips at random intervals or
 * at a bound.
 */
using UnityEngine;

[System.Serializable]
public class CurveControl1 : MonoBehaviour {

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
			// The next flip is 0.2 to 1.2 times interval seconds ahead.
			tNext += interval * (0.2f + Random.value);
			dir = -dir;
		}
		smooth+=(dir)*slope*Time.deltaTime;
		// Reverses at a bound, and the clamp keeps the value within Lmax and Rmax.
		if (smooth>Rmax || smooth<Lmax)dir=-dir;
		smooth=Mathf.Clamp (smooth,Lmax, Rmax);
		Offset.x=smooth;
		
		foreach (Material mat in Mats) {
			mat.SetVector ("_QOffset", Offset);
			mat.SetFloat ("_Dist", Dist);
		}
		
	}
}
