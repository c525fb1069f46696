// Jobs 6-8 and 10-14: game start, timeline, steering, hits, game over, pause, attacks.
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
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
		foreach (float v in new [] { 0.25f, 0.5f, 0.75f, 1f }) {
			H.Run (v == 0.25f ? 0.25f : 0.5f);
			Assert.Equal (v, AudioListener.volume);
		}
		H.Tap (480, 600);
		Assert.False (p.startgame || bike.enabled || p.CarSpawner.activeSelf);

		H.Tap (300, 300);
		Assert.Equal (1, BikeAndroid.InputModeSel);
		Assert.Equal (1, PlayerAttackColliderAndroid.InputModeSelA);
		Assert.True (bike.enabled && attack.enabled && p.CarSpawner.activeSelf);
		Assert.False (p.TutCam.activeSelf);

		H.Game (2);
		Assert.Equal (2, BikeAndroid.InputModeSel);
		Assert.Equal (2, PlayerAttackColliderAndroid.InputModeSelA);
	}

	[Fact]
	public void TimelineBringsWavesTunnelsAlarmAndBossThenRunsAgainOnceTheBossDies ()
	{
		var bike = H.Game ();
		bike.playerHealth = 1e9f;
		var p = Progress ();
		Assert.True (p.CarSpawner.activeSelf);
		Assert.Contains (Engine.Live (), g => g.name.StartsWith ("Car ") && g.activeSelf);
		Engine.Run (14.8f, 0.1f);
		Assert.False (p.EnemyMeleeSpawner.activeSelf);
		Engine.Run (0.4f, 0.1f);
		Assert.True (p.EnemyMeleeSpawner.activeSelf);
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
		Assert.Equal (0, p.audio.plays);
		Engine.Run (5, 0.1f);
		Assert.Equal (2, p.audio.plays);
		Engine.Run (8, 0.1f);
		var boss = H.Find ("BossPos(Clone)");
		Assert.True (p.BossIsHere);
		Assert.False (p.HealthSpawner.activeSelf || p.ShieldSpawner.activeSelf);

		boss.GetComponentInChildrenOf<EnemyAI_Boss> ().enemyHealth = 0;
		H.Step (2);
		Assert.True (p.CarSpawner.activeSelf);
		Assert.True (p.onetime);
	}
}

static class Children
{
	public static T GetComponentInChildrenOf<T> (this GameObject g) where T : class
	{
		return Engine.Live ().Where (o => o.transform.root == g.transform).Select (o => o.GetComponent<T> ()).First (c => c != null);
	}
}
