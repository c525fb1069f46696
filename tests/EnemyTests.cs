// Shots, melee, ranged and time-bomb enemies, the boss. The game scene is loaded but not started,
// so no traffic gets in the way.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Every test here loads the game scene through Bike, and H.Load calls H.Fresh first, so engine,
/// input, preferences and the static flags start over each time and no test depends on another.
/// </summary>
public class EnemyTests
{
	/// <summary>
	/// Unlike H.Game, no control button is tapped, so the bike and attack scripts stay off and the
	/// car spawner stays inactive; the bike sits still wherever the scene puts it.
	/// </summary>
	static BikeAndroid Bike ()
	{
		H.Load (Scenes.Game);
		return H.Get<BikeAndroid> ("_Bike");
	}

	/// <summary>
	/// Instantiate returns an Object, hence the cast; the velocity is set after placing, so
	/// Vector3.zero leaves the shot resting where it spawns.
	/// </summary>
	static GameObject Shot (GameObject prefab, Vector3 at, Vector3 velocity)
	{
		var g = (GameObject)Object.Instantiate (prefab, at, Quaternion.identity);
		g.rigidbody.velocity = velocity;
		return g;
	}

	static GameObject EnemyBullet { get { return Scenes.bullet; } }

	[Fact]
	public void EnemyShotHurtsThePlayerOrOnceDeflectedAnEnemy ()
	{
		var bike = Bike ();
		// Half a unit ahead and flying back at 20 units per second, the shot covers about 0.67
		// units in one 1/30 s frame, so a single Step is enough to reach the bike.
		var shot = Shot (EnemyBullet, bike.transform.position + new Vector3 (0, 0, 0.5f), new Vector3 (0, 0, -20));
		H.Step ();
		// 490 is the starting 500 less 10; the bike is knocked into motion, and the destroyed shot
		// compares false in Assert.False.
		Assert.Equal (490f, bike.playerHealth);
		Assert.True (bike.rigidbody.velocity.magnitude > 0);
		Assert.False (shot);

		var enemy = H.Spawn ("Prefab/Enemy_Melee Android", new Vector3 (-6, 0.8f, 20));
		// The AI is off so the enemy stays put; an enemy shot that has not been deflected passes
		// it and leaves its health at 100.
		enemy.GetComponent<EnemyAI_Melee> ().enabled = false;
		shot = Shot (EnemyBullet, new Vector3 (-6, 0.8f, 20.2f), new Vector3 (0, 0, -20));
		H.Step ();
		Assert.Equal (100f, enemy.GetComponent<EnemyAI_Melee> ().enemyHealth);

		// With the right blade enabled, a shot meeting it is expected to turn around, from -20 to
		// more than 17 in z, and to score one point.
		var blade = bike.GetComponent<PlayerAttackColliderAndroid> ().Rcollider;
		blade.enabled = true;
		shot = Shot (EnemyBullet, blade.transform.position + new Vector3 (0, 0, 0.5f), new Vector3 (0, 0, -20));
		H.Step ();
		Assert.True (shot.rigidbody.velocity.z > 17);
		Assert.Equal (1, H.Score (bike));
		blade.enabled = false;
		// Two units ahead of a shot moving at over 17 units per second, the enemy is reached in
		// about 0.12 s, well inside 0.2 s; the hit costs it 15 and scores a second point.
		enemy.transform.position = shot.transform.position + new Vector3 (0, 0, 2);
		H.Run (0.2f);
		Assert.Equal (85f, enemy.GetComponent<EnemyAI_Melee> ().enemyHealth);
		Assert.Equal (2, H.Score (bike));
		Assert.False (shot);

		// A shot with no velocity placed inside a Wall-tagged object that has a collider is
		// expected to be gone within two frames.
		var wall = Scenes.Obj ("Wall", -6, 0.8f, 40, tag: "Wall");
		wall.AddComponent<Collider> ();
		shot = Shot (EnemyBullet, new Vector3 (-6, 0.8f, 40), Vector3.zero);
		H.Step (2);
		Assert.False (shot);
	}

	[Fact]
	public void StunShotStunsThePlayerAndPlayerShotDamagesAnEnemy ()
	{
		var bike = Bike ();
		Shot (Scenes.stunBullet, bike.transform.position, Vector3.zero);
		H.Step ();
		// The stun shot only stuns: IsStunned becomes 1 and health stays 500. A player shot then
		// takes 10 from a still enemy.
		Assert.Equal (1, bike.IsStunned);
		Assert.Equal (500f, bike.playerHealth);

		var enemy = H.Spawn ("Prefab/Enemy_Melee Android", new Vector3 (-6, 0.8f, 20));
		enemy.GetComponent<EnemyAI_Melee> ().enabled = false;
		var shot = Shot (Scenes.playerBullet, new Vector3 (-6, 0.8f, 20), Vector3.zero);
		H.Step ();
		Assert.Equal (90f, enemy.GetComponent<EnemyAI_Melee> ().enemyHealth);
		Assert.False (shot);
	}

	[Fact]
	public void MeleeEnemyStaysInItsBoxAndStrikesAPlayerBesideIt ()
	{
		var bike = Bike ();
		// Spawned off the road at x 5, z 80, the melee enemy is expected within a second to be
		// inside x -11.4 to -0.9, z 3 to 50.5, and above y 0.75.
		var e = H.Spawn ("Prefab/Enemy_Melee Android", new Vector3 (5, 0, 80));
		var ai = e.GetComponent<EnemyAI_Melee> ();
		H.Run (1);
		Assert.InRange (e.transform.position.x, -11.4f, -0.9f);
		Assert.InRange (e.transform.position.z, 3, 50.5f);
		Assert.True (e.transform.position.y > 0.75f);

		ai.smooth = 0;
		e.transform.position = new Vector3 (-4.9f, 0.8f, 10);
		// Steps at most 30 frames (one second) and stops at the first hit, so the assertions see
		// exactly one strike; the knock-back points toward negative x and z.
		for (int i = 0; i < 30 && bike.playerHealth == 500; i++) H.Step ();
		Assert.Equal (490f, bike.playerHealth);
		Assert.Equal ("sword_attack", ai.swordL.state);
		Assert.True (bike.rigidbody.velocity.x < 0 && bike.rigidbody.velocity.z < 0);
		bike.rigidbody.velocity = Vector3.zero;
		// With the bike stopped beside the enemy, the next strike is expected between 0.7 and 0.9
		// s later: still 490 at 0.7 s, 480 by 0.9 s.
		bike.transform.position = new Vector3 (-6, 0.7f, 10);
		H.Run (0.7f);
		Assert.Equal (490f, bike.playerHealth);
		H.Run (0.2f);
		Assert.Equal (480f, bike.playerHealth);

		// A car dropped on the enemy's position costs it 5 health.
		H.Spawn ("Prefab/Car 1", e.transform.position);
		H.Step ();
		Assert.Equal (95f, ai.enemyHealth);
	}

	[Fact]
	public void DeadEnemiesScoreOnceThenAreHiddenRestoredAndParked ()
	{
		var bike = Bike ();
		var melee = H.Spawn ("Prefab/Enemy_Melee Android", new Vector3 (-3, 0.8f, 30));
		var ranged = H.Spawn ("Prefab/Enemy_Ranged Android", new Vector3 (-9, 0.8f, 30));
		// 100 damage kills each. Together the two kills score 5 within a second, and by 2.1 s both
		// are inactive, parked at z -500 and back at 100 health.
		melee.SendMessage ("ApplyDamage", 100f);
		ranged.SendMessage ("ApplyDamage", 100f);
		H.Run (1);
		Assert.Equal (5, H.Score (bike));
		H.Run (1.1f);
		foreach (var e in new [] { melee, ranged }) {
			Assert.False (e.activeSelf);
			Assert.Equal (-500f, e.transform.position.z);
		}
		Assert.Equal (100f, melee.GetComponent<EnemyAI_Melee> ().enemyHealth);
		Assert.Equal (100f, ranged.GetComponent<EnemyAI_Ranged> ().enemyHealth);
	}

	[Fact]
	public void RangedEnemyKeepsItsDistanceAndFiresWhenItSeesThePlayer ()
	{
		var bike = Bike ();
		// Starting at z 5, close to the bike, the ranged enemy is expected to back off past z 7.9
		// within 2.9 s without firing.
		var e = H.Spawn ("Prefab/Enemy_Ranged Android", new Vector3 (-6, 0.8f, 5));
		var ai = e.GetComponent<EnemyAI_Ranged> ();
		H.Run (2.9f);
		Assert.True (e.transform.position.z > 7.9f);
		Assert.Equal (0, ai.ShootSFX.plays);
		ai.smooth = 0;
		// From z 20 it fires within 0.8 s, the shot takes 10 within another 0.5 s, and a second
		// shot comes within a further 3.2 s.
		e.transform.position = new Vector3 (-6, 0.8f, 20);
		H.Run (0.8f);
		Assert.Equal (1, ai.ShootSFX.plays);
		H.Run (0.5f);
		Assert.Equal (490f, bike.playerHealth);
		H.Run (3.2f);
		Assert.Equal (2, ai.ShootSFX.plays);

		// With the bike moved to z 40, four more seconds bring no shot.
		bike.transform.position = new Vector3 (-6, 0.7f, 40);
		H.Run (4);
		Assert.Equal (2, ai.ShootSFX.plays);
	}

	[Fact]
	public void TimeBombBeepsTwelveTimesThenBlastsAndIsParked ()
	{
		var bike = Bike ();
		// The bike is 8 units across from the bomb's lane (x -10 against -2), and this first blast
		// is expected not to reach it.
		bike.transform.position = new Vector3 (-10, 0.7f, 10);
		var g = H.Spawn ("Prefab/Enemy_TimeBomb Android", new Vector3 (-2, 0.8f, 40));
		var bomb = g.GetComponent<EnemyAI_TimeBomb> ();
		H.Step ();
		// The light blinks: _Blend is 1 just after spawning and 0 a quarter-second later.
		Assert.Equal (1f, bomb.LightMat.GetFloat ("_Blend"));
		H.Run (0.25f);
		Assert.Equal (0f, bomb.LightMat.GetFloat ("_Blend"));
		// Twelve beeps take just over 6 s: the bomb is alive at about 6.05 s and has exploded by
		// 6.35 s, scoring 4 while the bike keeps 500.
		H.Run (5.8f);
		Assert.False (bomb.dead);
		H.Run (0.3f);
		Assert.Equal (12, g.audio.plays);
		Assert.Equal ("ExplosionSpriteAnim", bomb.explosion.state);
		Assert.Equal (500f, bike.playerHealth);
		Assert.Equal (4, H.Score (bike));
		H.Run (2.1f);
		Assert.False (g.activeSelf);
		Assert.Equal (-500f, g.transform.position.z);
		Assert.False (bomb.onetime || bomb.dead);

		// ExplosionDamage is called directly with the bomb one unit right and one unit behind the
		// bike, so the 20 damage comes with a push to -x, +z and upward.
		g.transform.position = bike.transform.position + new Vector3 (1, 0, -1);
		g.SetActive (true);
		bike.rigidbody.velocity = Vector3.zero;
		bomb.ExplosionDamage ();
		Assert.Equal (480f, bike.playerHealth);
		Vector3 push = bike.rigidbody.velocity;
		Assert.True (push.x < 0 && push.z > 0 && push.y > 0);
		Assert.True (bomb.playerhit);
		Assert.True (Camera.main.GetComponent<CamShake> ().enabled);
		// The score is still 4 after the step, so a blast that hits the player scores nothing.
		H.Step ();
		Assert.Equal (4, H.Score (bike));

		bike.rigidbody.velocity = Vector3.zero;
		bike.transform.position = new Vector3 (-2, 0.7f, 10);
		// With the lanes swapped, the blast is expected to reach the bike and take another 20,
		// from 480 to 460.
		g = H.Spawn ("Prefab/Enemy_TimeBomb Android", new Vector3 (-10, 0.8f, 40));
		H.Run (6.5f);
		Assert.Equal (460f, bike.playerHealth);
	}

	[Fact]
	public void BossAttacksInPhasesPausesWhenStunnedAndDiesOnce ()
	{
		var bike = Bike ();
		// A million health keeps the boss's attacks from ending the run during the roughly 60 s
		// this test covers.
		bike.playerHealth = 1e6f;
		H.Run (1);
		// The prefab is instantiated through its Transform, hence the cast; the AI sits on an
		// object under the new root, found by GetComponentInChildrenOf.
		var root = ((Transform)Object.Instantiate (Scenes.boss.transform, new Vector3 (0, 0, -80), Quaternion.identity)).gameObject;
		var boss = root.GetComponentInChildrenOf<EnemyAI_Boss> ();
		H.Run (1.9f);
		// Attack stays 0 until about 2 s after spawning; phase 1 then puts two enemy bullets out
		// at once.
		Assert.Equal (0, boss.Attack);
		Assert.False (boss.Smoke.activeSelf);
		H.Run (0.2f);
		Assert.Equal (1, boss.Attack);
		Assert.Equal (2, Engine.Live ().Count (g => g.name == "EnemyBullet(Clone)"));
		H.Run (2.1f);
		Assert.Equal (1, boss.ShootSFX.plays);
		H.Run (0.2f);
		Assert.Equal (2, boss.ShootSFX.plays);
		// Phase 2 is expected within 16 s, and 4.6 s after that, shots play at pitch 0.6.
		H.Run (16);
		Assert.Equal (2, boss.Attack);
		H.Run (4.6f);
		Assert.Equal (0.6f, boss.ShootSFX.pitch);

		// A stun drops Attack to 0 and stops shots for at least 7.8 s; by 10.3 s the boss is
		// unstunned and back in phase 1. A second stun still holds 3 s in.
		boss.Stun (1);
		H.Step ();
		int shots = boss.ShootSFX.plays;
		Assert.Equal (0, boss.Attack);
		Assert.True (boss.StunFX.activeSelf);
		H.Run (7.8f);
		Assert.Equal (shots, boss.ShootSFX.plays);
		H.Run (2.5f);
		Assert.Equal (0, boss.IsStunned);
		Assert.Equal (1, boss.Attack);
		boss.Stun (1);
		H.Run (3);
		Assert.Equal (1, boss.IsStunned);
		H.Run (15.5f);
		Assert.Equal (1, boss.Attack);

		// 200 damage shows the smoke and 100 more kills it, setting the static BossIsDead. The 50
		// points are given once, and the root is destroyed between 1 and 3.6 s after the kill.
		boss.ApplyDamage (200);
		H.Step ();
		Assert.True (boss.Smoke.activeSelf);
		boss.ApplyDamage (100);
		H.Step ();
		Assert.True (SpawnControlProgress.BossIsDead);
		H.Run (1);
		Assert.Equal (50, H.Score (bike));
		Assert.True (boss.Explosions.Count (e => e.activeSelf) < 3);
		Assert.True (root);
		H.Run (2.6f);
		Assert.False (root);
		Assert.Equal (50, H.Score (bike));
	}
}
