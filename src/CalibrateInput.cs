/*
 * Calibrates the accelerometer once in Start for the chosen orientation. Each frame, Update then
 * refreshes Calibrate.calibratedPitch.
 */
using UnityEngine;

[System.Serializable]
public class CalibrateInput : MonoBehaviour {

	public bool isLandscape = false;

	public virtual void  Start (){
		if (isLandscape == true) {
			Calibrate.AccelerometerLandscape ();
		} else {
			Calibrate.AccelerometerPortrait ();
		}
	}

	public virtual void  Update (){
		if (isLandscape == true) {
			// The return value is dropped, so readers take the static field instead.
			Calibrate.AccelerometerCalibratedPitchLandscape ();
		} else {
			Calibrate.AccelerometerCalibratedPitchPortrait ();
		}
	}
}
