// Intro, menu boot and navigation, the intro setting and Run, the loaders, tilt calibration.
using System;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Click heights in screen pixels, used with H.Click throughout.
	/// </summary>
	const float FolderY = 570, File1Y = 480, File2Y = 380, File3Y = 280, OpenAboutY = 500;

	/// <summary>
	/// MainFrameOn is expected between about 10.5 and 10.9 s after loading, so 11 s reaches a menu
	/// that takes clicks.
	/// </summary>
	static MainFrame BootedMenu ()
	{
		H.Load (Scenes.Menu);
		H.Run (11);
		return H.Get<MainFrame> ("MainFrame");
	}

	[Fact]
	public void IntroLoadsTheMenuAfterSevenSecondsOrAtTheFirstTap ()
	{
		// The intro switches to the menu between 6.9 and 7.1 s, or at once on any tap.
		H.Load (Scenes.Intro);
		H.Run (6.9f);
		Assert.Equal (Scenes.Intro, Application.loadedLevelName);
		H.Run (0.2f);
		Assert.Equal (Scenes.Menu, Application.loadedLevelName);

		H.Load (Scenes.Intro);
		H.Tap (10, 10);
		Assert.Equal (Scenes.Menu, Application.loadedLevelName);
	}

	[Fact]
	public void MenuBootRevealsItsPanelsInOrderAndOnlyThenTakesClicks ()
	{
		H.Load (Scenes.Menu);
		var m = H.Get<MainFrame> ("MainFrame");
		foreach (var g in new [] { m.BG, m.Logo, m.kl, m.Cursor, m.Credits, m.FileFrame1, m.RunButton, m.EmptyDataFile, m.RunWriteSFX })
			Assert.False (g.activeSelf);
		Assert.Equal (0.5f, H.Alpha (m.FolderButton));
		Assert.Equal (0.5f, H.Alpha (m.AboutButton));
		Assert.Equal (0.3f, H.Alpha (m.FileFrame2));
		Assert.Equal (0.6f, H.Alpha (m.RunButtonBG));
		// BG appears between 0.45 and 0.55 s, the logo by 3.55 s and the cursor by 5.55 s; the
		// logo is gone by 8.55 s. A folder click at that point is ignored.
		H.Run (0.45f);
		Assert.False (m.BG.activeSelf);
		H.Run (0.1f);
		Assert.True (m.BG.activeSelf);
		H.Run (3);
		Assert.True (m.Logo.activeSelf);
		H.Run (2);
		Assert.True (m.Cursor.activeSelf);
		H.Run (3);
		Assert.False (m.Logo.activeSelf);
		H.Click (100, FolderY);
		Assert.False (m.FolderOn);
		H.Run (1.9f);
		Assert.False (m.Cursor.activeSelf);
		Assert.False (m.MainFrameOn);
		H.Run (0.4f);
		Assert.True (m.kl.activeSelf);
		Assert.True (m.MainFrameOn);
		H.Click (100, FolderY);
		Assert.True (m.FolderOn);
	}

	[Fact]
	public void InterlaceClimbsAndSnapsBack ()
	{
		H.Load (Scenes.Menu);
		var interlace = H.Find ("Interlace").transform;
		// At 2.3 s the interlace is at y 0.45 to 0.48; by 2.6 s it is back at 0 to 0.06.
		H.Run (2.3f);
		Assert.InRange (interlace.position.y, 0.45f, 0.48f);
		H.Run (0.3f);
		Assert.InRange (interlace.position.y, 0, 0.06f);
	}

	[Fact]
	public void FolderAboutAndFileFramesNavigateTheMenu ()
	{
		var m = BootedMenu ();
		// File frames ignore clicks while the folder is closed.
		H.Click (400, File1Y);
		Assert.False (m.File1On);
		Assert.False (m.RunButton.activeSelf);

		H.Click (100, FolderY);
		Assert.True (m.FileFrame1.activeSelf && m.FileFrame2.activeSelf && m.FileFrame3.activeSelf);
		Assert.Equal (1f, H.Alpha (m.FolderButton));
		Assert.Equal (-0.485f, m.AboutButton.transform.position.y);
		Assert.Equal (795f, m.AboutButton.guiTexture.pixelInset.y);
		// Files 2 and 3 are empty and show EmptyDataFile. File 1 selects, shows Run and brightens
		// to alpha 0.9.
		H.Click (400, File2Y);
		Assert.True (m.EmptyDataFile.activeSelf);
		H.Click (400, File1Y);
		Assert.True (m.File1On);
		Assert.True (m.RunButton.activeSelf);
		Assert.False (m.EmptyDataFile.activeSelf);
		Assert.Equal (0.9f, H.Alpha (m.FileFrame1));
		H.Click (400, File3Y);
		Assert.False (m.File1On);
		Assert.True (m.EmptyDataFile.activeSelf);

		// Closing the folder hides the frames and moves About back to y 0.2100063, inset 530.
		H.Click (100, FolderY);
		Assert.False (m.FolderOn);
		Assert.False (m.FileFrame1.activeSelf);
		Assert.Equal (0.2100063f, m.AboutButton.transform.position.y);
		Assert.Equal (530f, m.AboutButton.guiTexture.pixelInset.y);

		H.Click (100, FolderY);
		H.Click (100, OpenAboutY);
		Assert.True (m.Credits.activeSelf);
		Assert.False (m.Logos.activeSelf);
		Assert.False (m.FolderOn);
		Assert.False (m.FileFrame1.activeSelf);
		Assert.Equal (1f, H.Alpha (m.AboutButton));
	}

	[Fact]
	public void HeldButtonActsOnceUntilReleased ()
	{
		var m = BootedMenu ();
		// Holding the mouse for ten frames toggles the folder once with one sound. The next full
		// click closes it.
		Input.SetMouse (true, 100, FolderY);
		H.Step (10);
		Assert.True (m.FolderOn);
		Assert.Equal (1, m.buttonsound.plays);
		Input.SetMouse (false, 100, FolderY);
		H.Step ();
		H.Click (100, FolderY);
		Assert.False (m.FolderOn);
	}

	[Fact]
	public void RunWithTheIntroSettingOnLoadsTheCourierIntro ()
	{
		var m = BootedMenu ();
		H.Click (100, FolderY);
		H.Click (400, File1Y);
		// (700, 130) is Run. With the intro setting on, the courier intro loads 1.8 to 2 s later,
		// and the folder click in between leaves FolderOn unchanged.
		H.Click (700, 130);
		Assert.Equal (1f, H.Alpha (m.RunButtonBG));
		Assert.False (m.MainFrameOn);
		Assert.True (m.RunWriteSFX.activeSelf);
		Assert.Equal (5f, Camera.main.GetComponent<GlitchEffect> ().intensity);
		H.Click (100, FolderY);
		Assert.True (m.FolderOn);
		H.Run (1.8f);
		Assert.Equal (Scenes.Menu, Application.loadedLevelName);
		H.Run (0.2f);
		Assert.Equal (Scenes.Courier, Application.loadedLevelName);
	}

	[Fact]
	public void PlayIntroButtonFlipsTheStoredSettingAndRunSkipsTheIntro ()
	{
		var m = BootedMenu ();
		H.Click (100, FolderY);
		H.Click (400, File1Y);
		// (400, 130) toggles the intro off. After Run, IntroPlayType holds 1 and the game loads
		// directly within 2.1 s.
		H.Click (400, 130);
		Assert.False (m.IntroPlayOn);
		H.Click (700, 130);
		Assert.Equal (1, PlayerPrefs.GetInt ("IntroPlayType"));
		Assert.False (m.PlayIntroCheck.activeSelf);
		H.Run (2.1f);
		Assert.Equal (Scenes.Game, Application.loadedLevelName);

		// Engine.Load rather than H.Load, because H.Load's Fresh would delete the stored
		// preference the reloaded menu must read.
		Engine.Load (Scenes.Menu);
		H.Step ();
		Assert.False (H.Get<MainFrame> ("MainFrame").IntroPlayOn);
	}

	[Fact]
	public void CourierIntroFadesOutOnATapAndLoadsTheGame ()
	{
		H.Load (Scenes.Courier);
		// Volume goes from 0 to 1 within 0.2 s. After a tap it falls 0.25 per half second, and the
		// game loads within 2 s.
		Assert.Equal (0f, AudioListener.volume);
		H.Run (0.2f);
		Assert.Equal (1f, AudioListener.volume);
		H.Tap (10, 10);
		Assert.True (H.Find ("BlackFade").activeSelf);
		foreach (float v in new [] { 0.75f, 0.5f, 0.25f }) {
			H.Run (0.5f);
			Assert.Equal (v, AudioListener.volume);
		}
		H.Run (0.5f);
		Assert.Equal (Scenes.Game, Application.loadedLevelName);
	}

	[Fact]
	public void LoadersWaitTheirTimeThenLoadTheGame ()
	{
		// On an empty scene, CourierAutoLoad loads the game between 3.9 and 4.1 s, and Menu
		// between 2.9 and 3.1 s.
		H.Fresh ();
		new GameObject ("Auto").AddComponent<CourierAutoLoad> ();
		H.Run (3.9f);
		Assert.Equal ("", Application.loadedLevelName);
		H.Run (0.2f);
		Assert.Equal (Scenes.Game, Application.loadedLevelName);

		H.Fresh ();
		new GameObject ("Menu").AddComponent<Menu> ();
		H.Run (2.9f);
		Assert.Equal ("", Application.loadedLevelName);
		H.Run (0.2f);
		Assert.Equal (Scenes.Game, Application.loadedLevelName);
	}

	/// <summary>
	/// Gravity for a device pitched by the given degrees: y = -sin, z = cos, both times zSign. For
	/// example, 10 degrees gives about (0, -0.174, 0.985).
	/// </summary>
	static Vector3 Tilt (float pitch, float zSign = 1)
	{
		double r = pitch * Math.PI / 180;
		return new Vector3 (0, (float)(-Math.Sin (r) * zSign), (float)(Math.Cos (r) * zSign));
	}

	[Fact]
	public void CalibrationStoresTheRestingPitchAndReadsOffsetMinusCurrent ()
	{
		H.Fresh ();
		Input.acceleration = Tilt (10);
		// With isLandscape set, the first frame records the resting pitch of 10. At a pitch of 30,
		// the calibrated pitch is 10 - 30 = -20.
		new GameObject ("Calibrator").AddComponent<CalibrateInput> ().isLandscape = true;
		H.Step ();
		Assert.Equal (10f, Calibrate.pitchOffset, 3);
		Input.acceleration = Tilt (30);
		H.Step ();
		Assert.Equal (-20f, Calibrate.calibratedPitch, 3);
		Assert.Equal (Calibrate.pitchOffset - Calibrate.currentPitch, Calibrate.calibratedPitch, 3);
	}

	[Fact]
	public void CalibrationReadsYInLandscapeXInPortraitAndBranchesOnTheSignOfZ ()
	{
		// For (0.5, 0, 1), landscape reads y, which is 0, so the offset is 0. Portrait reads x:
		// the angle for 0.5 against 1 is 26.565 degrees, negative when z is positive and positive
		// when z is negative.
		Input.acceleration = new Vector3 (0.5f, 0, 1);
		Calibrate.AccelerometerLandscape ();
		Assert.Equal (0f, Calibrate.pitchOffset, 3);
		Calibrate.AccelerometerPortrait ();
		Assert.Equal (-26.565f, Calibrate.pitchOffset, 2);
		Input.acceleration = new Vector3 (0.5f, 0, -1);
		Calibrate.AccelerometerPortrait ();
		Assert.Equal (26.565f, Calibrate.pitchOffset, 2);
		// This test skips H.Fresh, so it puts the acceleration back to zero itself.
		Input.acceleration = Vector3.zero;
	}
}
