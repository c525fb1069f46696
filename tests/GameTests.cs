// Game start, timeline, steering, hits, game over, pause, attacks.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts through H.Load or H.Game, both of which reset the engine, input, preferences
/// and the static flags on BikeAndroid and SpawnControlProgress.
/// </summary>
public class GameTests
{
	/// <summary>
	/// GameControl is the scene object that carries the timeline script.
	/// </summary>
	static SpawnControlProgress Progress () { return H.Get<SpawnControlProgress> ("GameControl"); }

	[Fact]
	public void GameStartsMutedWithEverythingOffUntilAControlButtonIsTapped ()
	{
		H.Load (Scenes.Game);
		var p = Progress ();
		var bike = H.Get<BikeAndroid> ("_Bike");
		var attack = H.Get<PlayerAttackColliderAndroid> ("_Bike");
		Assert.Equal (0f, AudioListener.volume);
		Assert.False (bike.enabled || attack.enabled);
		foreach (var s in new [] { p.EnemyMeleeSpawner, p.EnemyRangedSpawner, p.EnemyTimeBombSpawner, p.HealthSpawner, p.ShieldSpawner, p.CarSpawner })
			Assert.False (s.activeSelf);
		// The first wait is 0.25 s and then 0.5 s each, so volume reads 0.25 at 0.25 s, 0.5 at
		// 0.75 s, 0.75 at 1.25 s and 1 at 1.75 s.
		foreach (float v in new [] { 0.25f, 0.5f, 0.75f, 1f }) {
			H.Run (v == 0.25f ? 0.25f : 0.5f);
			Assert.Equal (v, AudioListener.volume);
		}
		// (480, 600) is not on a control button, so the game does not start.
		H.Tap (480, 600);
		Assert.False (p.startgame || bike.enabled || p.CarSpawner.activeSelf);

		// (300, 300) picks mode 1. It sets both static mode fields, enables the bike, the attack
		// and the car spawner, and hides TutCam.
		H.Tap (300, 300);
		Assert.Equal (1, BikeAndroid.InputModeSel);
		Assert.Equal (1, PlayerAttackColliderAndroid.InputModeSelA);
		Assert.True (bike.enabled && attack.enabled && p.CarSpawner.activeSelf);
		Assert.False (p.TutCam.activeSelf);

		// H.Game(2) reloads and taps (600, 300), which picks mode 2 in both fields.
		H.Game (2);
		Assert.Equal (2, BikeAndroid.InputModeSel);
		Assert.Equal (2, PlayerAttackColliderAndroid.InputModeSelA);
	}

	[Fact]
	public void TimelineBringsWavesTunnelsAlarmAndBossThenRunsAgainOnceTheBossDies ()
	{
		// A billion health keeps anything on the timeline of more than 370 s from ending the run.
		var bike = H.Game ();
		bike.playerHealth = 1e9f;
		var p = Progress ();
		Assert.True (p.CarSpawner.activeSelf);
		Assert.Contains (Engine.Live (), g => g.name.StartsWith ("Car ") && g.activeSelf);
		// Stepping 0.1 s instead of a frame keeps the long timeline quick. The melee spawner comes
		// on between about 15.8 and 16.2 s, counting the second H.Game waits.
		Engine.Run (14.8f, 0.1f);
		Assert.False (p.EnemyMeleeSpawner.activeSelf);
		Engine.Run (0.4f, 0.1f);
		Assert.True (p.EnemyMeleeSpawner.activeSelf);
		// Counting from after the tap, the tram is out by 53.2 s, the first tunnel by 56.2 s with
		// tunelles still false, and by 61.2 s health pickups are on and the melee spawner's Min is
		// 4.
		Engine.Run (38, 0.1f);
		Assert.True (p.Tram.activeSelf);
		Engine.Run (3, 0.1f);
		Assert.False (p.tunelles);
		Assert.True (p.Tunnel1.activeSelf);
		Engine.Run (5, 0.1f);
		Assert.True (p.HealthSpawner.activeSelf);
		Assert.Equal (4f, p.EnemyMeleeSpawner.GetComponent<SpawnControlEnemyMelee> ().Min);
		Engine.Run (29, 0.1f);
		Assert.False (p.Tram.activeSelf || p.SignPost.activeSelf);
		Engine.Run (211, 0.1f);
		Assert.False (p.CarSpawner.activeSelf);
		Engine.Run (10, 0.1f);
		Assert.True (p.EnemyTimeBombSpawner.activeSelf);
		Engine.Run (50, 0.1f);
		Assert.False (p.EnemyTimeBombSpawner.activeSelf);
		// Around 361 s the time-bomb spawner turns off and p.audio has not played; by 366 s it has
		// played twice, and the boss arrives by 374 s.
		Assert.Equal (0, p.audio.plays);
		Engine.Run (5, 0.1f);
		Assert.Equal (2, p.audio.plays);
		Engine.Run (8, 0.1f);
		// BossPos(Clone) is the spawned boss root. While it is here, the health and shield
		// spawners are off.
		var boss = H.Find ("BossPos(Clone)");
		Assert.True (p.BossIsHere);
		Assert.False (p.HealthSpawner.activeSelf || p.ShieldSpawner.activeSelf);

		// Setting the boss's health to 0 directly is enough: within two frames the cars are back
		// and onetime is set.
		boss.GetComponentInChildrenOf<EnemyAI_Boss> ().enemyHealth = 0;
		H.Step (2);
		Assert.True (p.CarSpawner.activeSelf);
		Assert.True (p.onetime);
	}
}

/// <summary>
/// Most tests start with H.Game(1): the game scene with tilt picked by a tap one second in.
/// </summary>
public class BikeTests
{
	[Fact]
	public void TiltPushesAndLeansTheBikeUnlessStunnedOrInModeZero ()
	{
		var bike = H.Game (1);
		var rb = bike.rigidbody;
		// A sideways tilt of 0.5 is expected within half a second to push the bike past 1 unit/s
		// in x, lean it 30 to 40 degrees, and give an engine pitch of 1.05 and a tire volume of
		// 0.5.
		Input.acceleration = new Vector3 (0.5f, 0.4f, 0);
		H.Run (0.5f);
		Assert.True (rb.velocity.x > 1);
		Assert.InRange (bike.Lean.eulerAngles.z, 30, 40.01f);
		Assert.Equal (1.05f, bike.audio.pitch, 3);
		Assert.Equal (0.5f, bike.TireSFX.volume, 3);

		// While stunned, the x velocity falls and PControllable is false. Control comes back
		// between about 1.03 and 6.13 s after the stun.
		bike.Stun (1);
		H.Step ();
		float vx = rb.velocity.x;
		H.Run (1);
		Assert.True (rb.velocity.x < vx);
		Assert.False (BikeAndroid.PControllable);
		H.Run (5.1f);
		Assert.True (BikeAndroid.PControllable);

		// Mode 0 ignores the tilt: with velocity zeroed, x stays exactly 0.
		BikeAndroid.InputModeSel = 0;
		rb.velocity = Vector3.zero;
		H.Run (0.5f);
		Assert.Equal (0f, rb.velocity.x);
	}

	[Fact]
	public void StickSteersInModeTwo ()
	{
		var bike = H.Game (2);
		// In mode 2, a touch at (230, 130) moves the left stick past 0.8 to the right and drives
		// the bike right.
		Input.SetTouches (new Vector2 (230, 130));
		H.Run (0.5f);
		Assert.True (bike.LeftStick.enabled);
		Assert.True (bike.LeftStick.position.x > 0.8f);
		Assert.True (bike.rigidbody.velocity.x > 1);
	}

	[Fact]
	public void BikeIsKeptOnTheRoad ()
	{
		// Mode 0, so no input moves the bike while its position is checked against the road
		// limits.
		var bike = H.Game (1);
		BikeAndroid.InputModeSel = 0;
		// A point far off the road is expected back at (-0.8, 0.7, 35): x capped at -0.8, y set to
		// 0.7, z capped at 35.
		bike.transform.position = new Vector3 (5, -3, 50);
		H.Step ();
		Assert.Equal (new Vector3 (-0.8f, 0.7f, 35), bike.transform.position);
		// x -20 is clamped to the left edge at -11.4, and z 3 is lifted into 3.1 to 4.4.
		bike.transform.position = new Vector3 (-20, 1, 3);
		H.Step ();
		Assert.Equal (-11.4f, bike.transform.position.x);
		Assert.InRange (bike.transform.position.z, 3.1f, 4.4f);
		// Starting from z 1, the bike is expected to end beyond z 4.4.
		bike.transform.position = new Vector3 (-6, 1, 1);
		H.Step ();
		Assert.True (bike.transform.position.z > 4.4f);
	}

	[Fact]
	public void DamageHealthShieldStunAndScore ()
	{
		// 10 damage shows the hurt overlay for under two frames, shakes the camera for under about
		// 0.37 s, and sets the health text to "./490".
		var bike = H.Game (1);
		bike.ApplyDamage (10);
		Assert.Equal (490f, bike.playerHealth);
		Assert.True (bike.HurtOverlay.activeSelf);
		Assert.True (Camera.main.GetComponent<CamShake> ().enabled);
		H.Step (2);
		Assert.False (bike.HurtOverlay.activeSelf);
		H.Run (0.3f);
		Assert.False (Camera.main.GetComponent<CamShake> ().enabled);
		Assert.Equal ("./490", bike.HealthText.text);

		// Healing 10 brings health back to 500 and spawns sparks two units ahead of the bike in z.
		bike.ApplyHealth (10);
		Assert.Equal (500f, bike.playerHealth);
		Assert.Contains (Engine.Live (), g => g.name == "Sparks(Clone)" && g.transform.position.z == bike.transform.position.z + 2);

		// With the static ShieldOn set, damage is absorbed. The shield and its effect are off
		// within 4.1 s; set again, the shield still holds after 2 s.
		BikeAndroid.ShieldOn = true;
		H.Step ();
		bike.ApplyDamage (10);
		Assert.Equal (500f, bike.playerHealth);
		Assert.True (bike.ShieldOnFX.activeSelf);
		H.Run (4.1f);
		Assert.False (BikeAndroid.ShieldOn || bike.ShieldOnFX.activeSelf);
		BikeAndroid.ShieldOn = true;
		H.Run (2);
		Assert.True (BikeAndroid.ShieldOn);

		// A stun shows StunFX and ends between about 3 and 6.13 s later.
		bike.Stun (1);
		H.Step ();
		Assert.True (bike.StunFX.activeSelf);
		H.Run (6.1f);
		Assert.Equal (0, bike.IsStunned);
		Assert.False (bike.StunFX.activeSelf);
		bike.Stun (1);
		H.Run (3);
		Assert.Equal (1, bike.IsStunned);

		// Score is kept in a private field, so H.Score reads it by reflection.
		bike.Score (3);
		Assert.Equal (3, H.Score (bike));
	}

	[Fact]
	public void CarsCostFiveAtMostEveryHalfSecond ()
	{
		var bike = H.Game (1);
		// The car spawner is switched off so only the cars placed here touch the bike.
		H.Find ("CarSpawner").SetActive (false);
		float health = bike.playerHealth;
		H.Spawn ("Prefab/Car 1", bike.transform.position);
		H.Step ();
		Assert.Equal (health - 5, bike.playerHealth);
		// A second car one frame later costs nothing; after half a second, a third costs another
		// 5.
		H.Spawn ("Prefab/Car 2", bike.transform.position);
		H.Step ();
		Assert.Equal (health - 5, bike.playerHealth);
		H.Run (0.5f);
		H.Spawn ("Prefab/Car 3", bike.transform.position);
		H.Step ();
		Assert.Equal (health - 10, bike.playerHealth);
	}

	[Fact]
	public void GameOverSavesABeatenBestStopsTimeAndItsPanelButtonsWork ()
	{
		// The stored best of 3 is below this run's 7, so game over is expected to save 7.
		var bike = H.Game (1);
		PlayerPrefs.SetInt ("High Score", 3);
		bike.Score (7);
		bike.Stun (1);
		bike.playerHealth = 0;
		H.Step ();
		Assert.Equal ("ExplosionSpriteAnim", bike.explosion.state);
		Assert.Equal (7, PlayerPrefs.GetInt ("High Score"));
		// By 0.6 s after death, control is off, time is frozen, the death sound has played once
		// and the panel shows score and best. Later damage leaves health at 0.
		H.Run (0.6f);
		Assert.Equal (false, BikeAndroid.Controllable);
		Assert.Equal (0f, Time.timeScale);
		Assert.Equal (1, bike.DeadSFX.plays);
		Assert.Equal ("7", bike.ScoreText.text);
		Assert.Equal ("7", bike.BestText.text);
		Assert.True (bike.MenuCam.activeSelf && bike.RestartText.activeSelf);
		Assert.False (bike.ResumeText.activeSelf);
		bike.ApplyDamage (10);
		Assert.Equal (0f, bike.playerHealth);

		// Game-over panel taps: (480, 320) shows CalibratedText, (760, 320) opens the leaderboard,
		// and (480, 430) reloads the game with 500 health.
		H.Tap (480, 320);
		Assert.True (bike.CalibratedText.activeSelf);
		H.Tap (760, 320);
		Assert.Equal ("YOUR_LEADERBOARD_ID", KTGameCenter.SharedCenter ().LastBoard);
		H.Tap (480, 430);
		Assert.Equal (Scenes.Game, Application.loadedLevelName);
		Assert.Equal (500f, H.Get<BikeAndroid> ("_Bike").playerHealth);
		// After the reload, a tap a second in picks tilt again, and a 0.5 tilt moves the bike
		// within half a second.
		H.Run (1);
		H.Tap (300, 300);
		Input.acceleration = new Vector3 (0.5f, 0, 0);
		H.Run (0.5f);
		Assert.True (H.Get<BikeAndroid> ("_Bike").rigidbody.velocity.x > 1);

		bike = H.Game (1);
		// A best of 5 beats a score of 2, so it stays. A tap at (480, 210) loads the menu.
		PlayerPrefs.SetInt ("High Score", 5);
		bike.Score (2);
		bike.playerHealth = 0;
		H.Run (0.6f);
		Assert.Equal (5, PlayerPrefs.GetInt ("High Score"));
		H.Tap (480, 210);
		Assert.Equal (Scenes.Menu, Application.loadedLevelName);
	}

	[Fact]
	public void PauseStopsTimeAndResumeRestoresItTheNextFrame ()
	{
		var bike = H.Game (1);
		// (900, 600) is the pause button. Pausing freezes time, shows the menu and resume text,
		// and sets the glitch intensity to 4.
		H.Tap (900, 600);
		Assert.True (bike.Paused);
		Assert.Equal (0f, Time.timeScale);
		Assert.True (bike.MenuCam.activeSelf && bike.ResumeText.activeSelf);
		Assert.Equal (4f, Camera.main.GetComponent<GlitchEffect> ().intensity);
		Assert.Equal (880f, bike.PauseHud.pixelInset.x);
		Assert.Equal (570f, bike.PauseHud.pixelInset.y);
		// Touching (480, 430) unpauses, but the time scale stays 0 while the touch is held. It
		// becomes 1 on the frame after the touch ends.
		Input.SetTouches (new Vector2 (480, 430));
		H.Step ();
		Assert.False (bike.Paused);
		Assert.Equal (0f, Time.timeScale);
		Input.SetTouches ();
		H.Step ();
		Assert.Equal (1f, Time.timeScale);
		Assert.False (bike.MenuCam.activeSelf);
	}

	[Fact]
	public void TouchPadsSwingTheSwordsWithinTheirCooldown ()
	{
		var bike = H.Game (1);
		var a = bike.GetComponent<PlayerAttackColliderAndroid> ();
		Assert.False (a.LeftPad.enabled);
		// In mode 1, a touch at (170, 190) shows both pads, swings the left sword with one swing
		// sound, and enables Lcollider for under 0.15 s.
		Input.SetTouches (new Vector2 (170, 190));
		H.Step ();
		Assert.True (a.LeftPad.enabled && a.RightPad.enabled);
		Assert.False (a.LAttackButton.enabled);
		Assert.True (a.Lcollider.enabled);
		Assert.Equal ("sword_attack", a.swordL.state);
		Assert.Equal (1, a.SwingSFX.plays);
		H.Run (0.15f);
		Assert.False (a.Lcollider.enabled);
		// The touch at (790, 190) stays held. The right swing is refused at first and goes through
		// within 0.9 s, once the cooldown allows.
		Input.SetTouches (new Vector2 (790, 190));
		H.Step ();
		Assert.Null (a.swordR.state);
		H.Run (0.9f);
		Assert.Equal ("sword_attack", a.swordR.state);

		// In mode 2 the attack buttons replace the pads: (840, 120) lights RAttackButton and
		// enables Rcollider.
		a = H.Game (2).GetComponent<PlayerAttackColliderAndroid> ();
		Input.SetTouches (new Vector2 (840, 120));
		H.Step ();
		Assert.True (a.RAttackButton.enabled && a.Rcollider.enabled);
		Assert.False (a.RightPad.enabled);
	}

	[Fact]
	public void SwordBladeDamagesAndShovesAnEnemyOncePerFireRate ()
	{
		var bike = H.Game (1);
		H.Find ("CarSpawner").SetActive (false);
		var blade = bike.GetComponent<PlayerAttackColliderAndroid> ().Rcollider;
		// An enemy half a unit beside the enabled right blade takes 10, is shoved toward +x and
		// scores a point. A second enemy at the same spot one frame later is untouched.
		blade.enabled = true;
		var first = H.Spawn ("Prefab/Enemy_Melee Android", blade.transform.position + new Vector3 (0.5f, 0.1f, 0));
		H.Step ();
		Assert.Equal (90f, first.GetComponent<EnemyAI_Melee> ().enemyHealth);
		Assert.True (first.rigidbody.velocity.x > 0);
		Assert.Equal (1, H.Score (bike));
		var second = H.Spawn ("Prefab/Enemy_Melee Android", blade.transform.position + new Vector3 (0.5f, 0.1f, 0));
		H.Step ();
		Assert.Equal (100f, second.GetComponent<EnemyAI_Melee> ().enemyHealth);
	}

	[Fact]
	public void KeysSwingLeftAndRightAndTheBumperSwitchesToTheLaser ()
	{
		var bike = H.Game (1);
		var k = bike.GetComponent<PlayerAttackCollider> ();
		// PlayerAttackCollider reads buttons: Fire3 swings left and Fire1 swings right, 0.7 s
		// apart. LBumper switches to the laser, which the RTrigger axis fires.
		Input.SetButton ("Fire3", true);
		H.Step ();
		Input.SetButton ("Fire3", false);
		Assert.True (k.Lcollider.enabled);
		Assert.Equal ("sword_attack", k.swordL.state);
		H.Run (0.7f);
		Input.SetButton ("Fire1", true);
		H.Step ();
		Input.SetButton ("Fire1", false);
		Assert.Equal ("sword_attack", k.swordR.state);
		H.Run (0.7f);
		Input.SetButton ("LBumper", true);
		H.Step ();
		Input.SetButton ("LBumper", false);
		Input.SetAxis ("RTrigger", 1);
		H.Step ();
		// The laser shot flies at 20 units per second, nearly all of it along +z.
		var shot = Engine.Live ().Single (g => g.name == "PlayerBullet(Clone)");
		Assert.Equal (20f, shot.rigidbody.velocity.magnitude, 2);
		Assert.True (shot.rigidbody.velocity.z > 19);
		// Releasing the trigger and pressing it again one frame later fires no second shot, so
		// exactly one PlayerBullet(Clone) exists.
		Input.SetAxis ("RTrigger", 0);
		H.Step ();
		Input.SetAxis ("RTrigger", 1);
		H.Step ();
		Assert.Single (Engine.Live (), g => g.name == "PlayerBullet(Clone)");
	}

	[Fact]
	public void PlayerAttackSphereCastsAlongHorizontalAndDamagesTheFirstEnemy ()
	{
		H.Load (Scenes.Game);
		H.Run (1);
		var bike = H.Get<BikeAndroid> ("_Bike");
		// PlayerAttack is put on a new object with its own collider and animator; both sword
		// fields share that animator, and the sparks come from the bike.
		var attacker = Scenes.Obj ("Attacker", 0, 0.1f, 20, bike.gameObject);
		var blade = attacker.AddComponent<Collider> ();
		var attack = attacker.AddComponent<PlayerAttack> ();
		attack.Rcollider = blade;
		attack.swordR = attacker.AddComponent<Animator> ();
		attack.swordL = attack.swordR;
		attack.sparks = H.Find ("_Bike").GetComponent<BikeAndroid> ().sparks;
		var enemy = H.Spawn ("Prefab/Enemy_Melee Android", new Vector3 (-5.2f, 0.8f, 30));
		enemy.GetComponent<EnemyAI_Melee> ().enabled = false;
		H.Step ();
		// Holding Horizontal at 1 with Fire1 enables the blade at once. Within 0.2 s the right
		// sword swings and the enemy at x -5.2 loses 10.
		Input.SetAxis ("Horizontal", 1);
		Input.SetButton ("Fire1", true);
		H.Step ();
		Assert.True (blade.enabled);
		H.Run (0.2f);
		Assert.Equal ("sword_attack", attack.swordR.state);
		Assert.Equal (90f, enemy.GetComponent<EnemyAI_Melee> ().enemyHealth);

		// After a 0.5 s rest, the attack runs again with a car placed at the attacker, and the
		// bike's health stays 500.
		Input.SetButton ("Fire1", false);
		H.Run (0.5f);
		H.Spawn ("Prefab/Car 1", attacker.transform.position);
		Input.SetButton ("Fire1", true);
		H.Run (0.2f);
		Assert.Equal (500f, bike.playerHealth);
	}
}
