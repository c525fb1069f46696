/*
 * Turns the accelerometer into a tilt angle in degrees relative to a stored starting pose. All
 * state lives in static fields. AccelerometerLandscape or AccelerometerPortrait must run first,
 * because they set calibrationZ and pitchOffset. The Current and Calibrated pitch methods read
 * those fields and refresh currentPitch and calibratedPitch on each call. Landscape measures tilt
 * from the y axis and portrait from the x axis.
 */
using UnityEngine;
using System;

public static class Calibrate 
{
	
	[NonSerialized]
	public static float currentPitch;
	[NonSerialized]
	public static float calibratedPitch;

	[NonSerialized]
	public static float calibrationZ;
	[NonSerialized]
	public static float pitchOffset ;

	/// <summary>
	/// Stores the z sign, which picks the atan2 branch for every later reading.
	/// </summary>
	public static void AccelerometerLandscape () 
	{
		calibrationZ = Input.acceleration.z;

		// If z is 0 or less, the else branch is used. For example, y = 0.5 and z = -0.5 gives
		// Atan2(0.5, 0.5) = 45.
		if (calibrationZ > 0)
			pitchOffset = -Mathf.Atan2(Input.acceleration.y, Input.acceleration.z) * Mathf.Rad2Deg;
		else
			pitchOffset = Mathf.Atan2(Input.acceleration.y, -Input.acceleration.z) * Mathf.Rad2Deg;

	}

	public static void AccelerometerPortrait () 
	{
		calibrationZ = Input.acceleration.z;
		
		if (calibrationZ > 0)
			pitchOffset = -Mathf.Atan2(Input.acceleration.x, Input.acceleration.z) * Mathf.Rad2Deg;
		else
			pitchOffset = Mathf.Atan2(Input.acceleration.x, -Input.acceleration.z) * Mathf.Rad2Deg;
		
	}

	public static float AccelerometerCurrentPitchLandscape () 
	{
		// Uses the z sign stored at calibration, not the current one, so readings keep the same
		// branch as pitchOffset.
		if (calibrationZ > 0)
			currentPitch = -Mathf.Atan2(Input.acceleration.y, Input.acceleration.z) * Mathf.Rad2Deg;
		else
			currentPitch = Mathf.Atan2(Input.acceleration.y, -Input.acceleration.z) * Mathf.Rad2Deg;
		
		return currentPitch;
	}

	public static float AccelerometerCurrentPitchPortrait () 
	{
		if (calibrationZ > 0)
			currentPitch = -Mathf.Atan2(Input.acceleration.x, Input.acceleration.z) * Mathf.Rad2Deg;
		else
			currentPitch = Mathf.Atan2(Input.acceleration.x, -Input.acceleration.z) * Mathf.Rad2Deg;
		
		return currentPitch;
	}

	public static float AccelerometerCalibratedPitchLandscape ()
	{
		// With current 30 and offset 10, this is (180 - 30) - (180 - 10) = -20, which equals
		// offset minus current.
		calibratedPitch = WrapAngle(AccelerometerCurrentPitchLandscape()) - WrapAngle(pitchOffset);
		return calibratedPitch;
	}

	public static float AccelerometerCalibratedPitchPortrait ()
	{
		calibratedPitch = WrapAngle(AccelerometerCurrentPitchPortrait()) - WrapAngle(pitchOffset);
		return calibratedPitch;
	}

	public static float WrapAngle (float angleToWrap) 
	{

		// Reflects the angle about 180; for example, 30 becomes 150.
		return 180 - angleToWrap;

	}
}
