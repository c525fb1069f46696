// Spawner pools, pickups, traffic, the scrolling world, camera and helpers, the banner.
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests
{
	/// <summary>
	/// Active counts only objects from Engine.Live with this exact name that are active themselves;
	/// Copies counts them whether active or not, so together they separate pool size from pool use.
	/// </summary>
	static int Active (string name) { return Engine.Live ().Count (g => g.name == name && g.activeSelf); }
	static int Copies (string name) { return Engine.Live ().Count (g => g.name == name); }
	/// <summary>
	/// A one-element spawn-point array at x -6, y 0.8 and the given z, shared by the spawner and
	/// Cargen setups below.
	/// </summary>
	static GameObject[] Point (float z) { return new [] { Scenes.Obj ("Point", -6, 0.8f, z) }; }

	[Fact]
	public void SpawnersBuildTheirPoolsAndActivateFreeCopiesUntilFull ()
	{
		H.Fresh ();
		// The health spawner gets one spawn point, a pool of 2 and Min equal to Max at 1; the
		// assertions below expect one more active pickup after each later run until both pooled
		// copies are active.
		var health = new GameObject ("Health").AddComponent<SpawnControlHealth> ();
		health.HealthSpawnPoints = new [] { Scenes.Obj ("Point", -11, 0.8f, 0) };
		health.numberOfHealth = 2;
		health.Min = health.Max = 1;
		var melee = new GameObject ("Melee").AddComponent<SpawnControlEnemyMelee> ();
		melee.numberOfMeleeEnemy = 3;
		var ranged = new GameObject ("Ranged").AddComponent<SpawnControlEnemyRanged> ();
		ranged.numberOfRangedEnemy = 2;
		var bombs = new GameObject ("Bombs").AddComponent<SpawnControlEnemyTimeBomb> ();
		bombs.numberOfTimeBombEnemy = 2;
		var shield = new GameObject ("Shield").AddComponent<SpawnControlShield> ();
		shield.numberOfShield = 1;
		// Min and Max of 100 on these four spawners keep their activations out of this test, so
		// only their pool sizes are checked below.
		melee.Min = melee.Max = ranged.Min = ranged.Max = bombs.Min = bombs.Max = shield.Min = shield.Max = 100;
		var oncoming = new GameObject ("Oncoming").AddComponent<SpawnControlOncoming> ();
		oncoming.OnComingSpawnPoints = Point (80);
		oncoming.numberOfOnComingCars = 1;
		oncoming.Min = oncoming.Max = 1;
		// Cars also has Min and Max of 100, yet one copy is expected active after the first step,
		// so its first activation does not wait for that interval.
		var cars = new GameObject ("Cars").AddComponent<SpawnControlCars> ();
		cars.SpawnPoints = Point (70);
		cars.numberOfProjectilesToCreate = 1;
		cars.Min = cars.Max = 100;
		H.Step ();
		// Each pool holds exactly its configured count of clones, named after the prefab with the
		// "(Clone)" suffix.
		Assert.Equal (2, Copies ("HealthPickup(Clone)"));
		Assert.Equal (3, Copies ("Enemy_Melee Android(Clone)"));
		Assert.Equal (2, Copies ("Enemy_Ranged Android(Clone)"));
		Assert.Equal (2, Copies ("Enemy_TimeBomb Android(Clone)"));
		Assert.Equal (1, Copies ("ShieldPickup(Clone)"));
		Assert.Equal (1, Copies ("CarOncoming3(Clone)"));
		Assert.Equal (1, Active ("Car 1(Clone)"));
		// The pool is built but nothing is active yet, so the first health activation comes only
		// after the interval.
		Assert.Equal (0, Active ("HealthPickup(Clone)"));
		H.Run (1.05f);
		Assert.Equal (1, Active ("HealthPickup(Clone)"));
		H.Run (1);
		Assert.Equal (2, Active ("HealthPickup(Clone)"));
		H.Run (1);
		// The third run adds nothing: both pooled copies are already active and the spawner has no
		// free copy to use.
		Assert.Equal (2, Active ("HealthPickup(Clone)"));

		// The car activated at the start is expected to be deactivated and parked at z -500 within
		// 3.1 more, the same parking spot the pickups use.
		var car = Engine.Live ().First (g => g.name == "Car 1(Clone)");
		H.Run (3.1f);
		Assert.False (car.activeSelf);
		Assert.Equal (-500f, car.transform.position.z);
	}

	[Fact]
	public void PickupsDriftGiveHealthOrShieldAndAreRemovedByCars ()
	{
		H.Load (Scenes.Game);
		var bike = H.Get<BikeAndroid> ("_Bike");
		var health = H.Spawn ("Prefab/HealthPickup", new Vector3 (-6, 0.8f, 40));
		H.Run (1);
		// The pickup drifts toward negative z, toward the rider, at between 8 and 15 units.
		Assert.InRange (health.rigidbody.velocity.z, -15, -8);
		// Moving the pickup onto the bike's position is enough for it to be collected on the next
		// step.
		health.transform.position = bike.transform.position;
		H.Step ();
		Assert.Equal (510f, bike.playerHealth);
		Assert.False (health.activeSelf);
		// A collected pickup is deactivated and parked at z -500 rather than destroyed, which lets
		// a pool reuse it.
		Assert.Equal (-500f, health.transform.position.z);

		var shield = H.Spawn ("Prefab/ShieldPickup", bike.transform.position);
		H.Step ();
		Assert.True (BikeAndroid.ShieldOn);
		Assert.False (shield.activeSelf);

		// A car spawned on the pickup's position removes it, with the same deactivation as a
		// collection.
		health = H.Spawn ("Prefab/HealthPickup", new Vector3 (-2, 0.8f, 40));
		H.Spawn ("Prefab/Car 1", health.transform.position);
		H.Step ();
		Assert.False (health.activeSelf);

		// At z 2 the pickup survives one step but is deactivated and parked within 2, once it
		// drifts past the rider.
		health = H.Spawn ("Prefab/HealthPickup", new Vector3 (-10, 0.8f, 2));
		H.Step ();
		Assert.True (health.activeSelf);
		H.Run (2);
		Assert.False (health.activeSelf);
		Assert.Equal (-500f, health.transform.position.z);

		// Placed at y 5, out of the bike's reach, the shield stays active through 7.9 and is gone
		// by 8.1, which brackets its lifetime.
		shield = H.Spawn ("Prefab/ShieldPickup", new Vector3 (-10, 5, 40));
		H.Run (7.9f);
		Assert.True (shield.activeSelf);
		H.Run (0.2f);
		Assert.False (shield.activeSelf);
	}

	[Fact]
	public void CarsEaseToTheirSpeedSlowBehindACarAndCargenSpawnsThem ()
	{
		H.Fresh ();
		var car = H.Spawn ("Prefab/Car 1", new Vector3 (-6, 0.8f, 50));
		// After 4 the car has eased to a forward speed between 18 and 25 toward negative z.
		H.Run (4);
		Assert.InRange (car.rigidbody.velocity.z, -25, -18);
		var ahead = H.Spawn ("Prefab/Car 2", car.transform.position + new Vector3 (0, 0, 10));
		// Carmove is disabled on the car ahead so that it stays 10 units in front instead of
		// driving off.
		ahead.GetComponent<Carmove> ().enabled = false;
		H.Step ();
		Assert.InRange (car.rigidbody.velocity.z, -25, -24.8f);

		var oncoming = H.Spawn ("Prefab/CarOncoming1", new Vector3 (-14, 0.8f, 100));
		H.Step ();
		// The start z is read after one step, so the 40 to 60 units of travel are measured over
		// exactly the following run of 1.
		float z = oncoming.transform.position.z;
		H.Run (1);
		Assert.InRange (oncoming.transform.position.z - z, -60.1f, -39.9f);

		var gen = new GameObject ("Cargen").AddComponent<Cargen> ();
		// With a single prefab and a single spawn point at z 90, Cargen is expected to produce at
		// least one clone within 1.6.
		gen.Cars = new [] { (GameObject)Resources.Load ("Prefab/Car 3") };
		gen.SpawnPoints = Point (90);
		H.Run (1.6f);
		Assert.True (Copies ("Car 3(Clone)") >= 1);
	}

	[Fact]
	public void WorldPiecesScrollTowardTheRiderAndWrap ()
	{
		H.Fresh ();
		var spawn = Scenes.Obj ("Spawn", 0, 0, 400).transform;
		var road = Scenes.Obj ("Road", 0, 0, -1);
		road.AddComponent<RoadMover> ().Spoint = spawn;
		road.AddComponent<roadmove> ().ConstantSpeed = 1;
		var building = Scenes.Obj ("Building", 0, 0, -2);
		building.AddComponent<BuildingMover> ();
		var tunnel = Scenes.Obj ("Tunnel", 0, 0, -2);
		tunnel.AddComponent<TunnelMover> ().Spoint = spawn;
		var sign = Scenes.Obj ("Sign", 0, 0, -2);
		sign.AddComponent<SignPostMover> ().Spoint = 300;
		var trail = Scenes.Obj ("Trail", 0, 0, 0);
		trail.AddComponent<TrailFakeMove> ().force = 1;
		var fast = Scenes.Obj ("Fast");
		fast.AddComponent<Rigidbody> ();
		fast.AddComponent<buildngmove> ();
		var uv = Scenes.Obj ("UV");
		uv.AddComponent<Renderer> ();
		uv.AddComponent<UVscroll> ();
		var interlace = Scenes.Obj ("Interlace", 0, 0.47f, 0);
		interlace.AddComponent<ScrollInterlace> ();
		H.Step ();
		// The road began at z -1, behind the rider, so it wraps to the spawn point's z of 400 and
		// then loses 50 per H.Frame of movement.
		Assert.Equal (400 - 50 * H.Frame, road.transform.position.z, 3);
		Assert.Equal (893f, building.transform.position.z);
		// The tunnel and the sign also start at z -2, and both are expected to wrap: each is
		// deactivated and placed at its spawn z, 400 for the tunnel's transform and 300 for the
		// sign's plain number.
		Assert.False (tunnel.activeSelf || sign.activeSelf);
		Assert.Equal (400f, tunnel.transform.position.z);
		Assert.Equal (300f, sign.transform.position.z);
		// The trail starts at z 0 with a force of 1 and is expected at z -1 after one step.
		Assert.Equal (-1f, trail.transform.position.z);
		Assert.Equal (-50f, fast.rigidbody.velocity.z);
		Assert.True (interlace.transform.position.y > 0.47f);
		H.Run (1);
		// Read after a further run of 1, the texture offset has reached about -0.05 along y.
		Assert.Equal (-0.05f, uv.renderer.material.GetTextureOffset ("_MainTex").y, 2);
		// The interlace object first rises above its start y of 0.47 and then, after the run, sits
		// below 0.3.
		Assert.True (interlace.transform.position.y < 0.3f);
		Assert.True (fast.transform.position.z < -45);
	}

	[Fact]
	public void GeneratorsCloneTheirPieceOnTheirTimers ()
	{
		H.Fresh ();
		var piece = Engine.Prefab ("Piece");
		var roads = Scenes.Obj ("Roads").AddComponent<roadgen> ();
		roads.projectile = piece.transform;
		var blocks = Scenes.Obj ("Blocks").AddComponent<buildinggen> ();
		blocks.projectile = piece.transform;
		// Neither generator has cloned anything by 0.4, so both timers start with a delay.
		H.Run (0.4f);
		Assert.Equal (0, Copies ("Piece(Clone)"));
		H.Run (2.15f);
		// Both generators clone the same prefab, so the range counts their combined output after
		// 2.55 in total.
		Assert.InRange (Copies ("Piece(Clone)"), 6, 10);
	}

	[Fact]
	public void CurvesSwayWithinTheirBoundsAndNeonSignsReroll ()
	{
		H.Fresh ();
		var mat = new Material ();
		var host = Scenes.Obj ("Curves");
		var curve = host.AddComponent<CurveControl> ();
		var curve1 = host.AddComponent<CurveControl1> ();
		var curveBG = host.AddComponent<CurveControlBG> ();
		// dynamic lets one loop set the same fields on three component types that share no
		// declared base here.
		foreach (var c in new dynamic[] { curve, curve1, curveBG }) {
			c.Mats = new [] { mat };
			c.slope = 40;
			c.Rmax = 2;
			c.Lmax = -1;
		}
		for (int i = 0; i < 90; i++) {
			H.Step ();
			// For 90 steps each curve's horizontal offset stays between Lmax -1 and Rmax 2.
			foreach (var c in new dynamic[] { curve, curve1, curveBG }) Assert.InRange ((float)c.Offset.x, -1, 2);
		}
		// All three write to the same material, and it ends up holding curveBG's offset as
		// _QOffset and the slope of 40 as _Dist.
		Assert.Equal (curveBG.Offset.x, mat.GetVector ("_QOffset").x);
		Assert.Equal (40f, mat.GetFloat ("_Dist"));

		var signs = Enumerable.Range (0, 3).Select (i => Scenes.Obj ("Sign", tag: "Neon").AddComponent<SpriteRenderer> ()).ToArray ();
		var sprites = new [] { new Sprite (), new Sprite () };
		var neon = Scenes.Obj ("Neon", 0, 0, 0).AddComponent<NeonSpawner> ();
		neon.NeonSigns = sprites;
		neon.obj1 = Scenes.Obj ("Obj1");
		neon.obj2 = Scenes.Obj ("Obj2");
		H.Step ();
		// One step is enough for every Neon-tagged renderer to hold one of the two supplied
		// sprites.
		Assert.All (signs, s => Assert.Contains (s.sprite, sprites));
		neon.transform.position = new Vector3 (0, 0, -453);
		for (int i = 0; i < 20; i++) {
			H.Step ();
			// Once the spawner sits at z -453, obj1 and obj2 are both active on exactly the steps
			// where interval equals 2, compared with Boo's runtime equality.
			Assert.Equal (Boo.Lang.Runtime.RuntimeServices.EqualityOperator (neon.interval, 2), neon.obj1.activeSelf && neon.obj2.activeSelf);
		}
	}

	[Fact]
	public void CameraHelpersFollowShakeAndClip ()
	{
		H.Fresh ();
		var target = Scenes.Obj ("Target", 3, 2, 5);
		var cam = Scenes.Obj ("Cam", 0, 0, 0);
		cam.AddComponent<Camera> ();
		cam.AddComponent<SmoothFollow2> ().target = target.transform;
		var cam2 = Scenes.Obj ("Cam2", 0, 0, 7);
		cam2.AddComponent<SmoothFollow2D> ().target = target.transform;
		var follower = Scenes.Obj ("Follower");
		var follow = follower.AddComponent<FollowTransform> ();
		follow.targetTransform = target.transform;
		follow.faceForward = true;
		target.transform.rotation = Quaternion.Euler (0, 90, 0);
		var shaker = Scenes.Obj ("Shaker", 0, 5, 0);
		shaker.AddComponent<CamShake> ();
		var oblique = Scenes.Obj ("Oblique", 0, 1, 0);
		oblique.AddComponent<Camera> ();
		oblique.AddComponent<ObliqueNear> ().plane = Scenes.Obj ("Water", 0, 0, 0).transform;
		Matrix4x4 before = oblique.GetComponent<Camera> ().projectionMatrix;
		H.Step ();
		// The camera with SmoothFollow2 is expected at z -15.97 after one step, while its x has
		// only moved partway from 0 toward the target's 3.
		Assert.Equal (-15.97f, cam.transform.position.z);
		Assert.True (cam.transform.position.x > 0 && cam.transform.position.x < 3);
		// SmoothFollow2D keeps its own z of 7 and, after a run of 3, matches the target's x of 3
		// and y of 2 to one decimal place.
		Assert.Equal (7f, cam2.transform.position.z);
		Assert.Equal (target.transform.position, follower.transform.position);
		// With faceForward set, the follower takes the target's rotation: a 90 degree turn about y
		// points its forward along +x.
		Assert.Equal (1f, follower.transform.forward.x, 3);
		// The shake keeps the shaker within 0.1 of its start height of 5.
		Assert.InRange (shaker.transform.position.y, 4.9f, 5.1f);
		Matrix4x4 after = oblique.GetComponent<Camera> ().projectionMatrix;
		// The oblique near plane leaves matrix element 0 alone but changes element 10.
		Assert.Equal (before [0], after [0]);
		Assert.NotEqual (before [10], after [10]);
		H.Run (3);
		Assert.Equal (3f, cam2.transform.position.x, 1);
		Assert.Equal (2f, cam2.transform.position.y, 1);
	}

	[Fact]
	public void HelpersPositionTheHudCountScoreAndRemoveThemselves ()
	{
		H.Fresh ();
		var hud = Scenes.Obj ("Hud").AddComponent<Hud_Positioning> ();
		hud.t = Scenes.Obj ("T").AddComponent<GUITexture> ();
		hud.t2 = Scenes.Obj ("T2").AddComponent<GUITexture> ();
		hud.t3 = Scenes.Obj ("T3").AddComponent<GUITexture> ();
		var fps = Scenes.Obj ("Fps");
		fps.AddComponent<GUIText> ();
		fps.AddComponent<FPSCounter> ();
		var score = Scenes.Obj ("Score").AddComponent<ck> ();
		var hide = Scenes.Obj ("Hide");
		hide.AddComponent<Deactivate> ().time = 0.5f;
		var timed = Scenes.Obj ("Timed");
		timed.AddComponent<Destroy_Prefabs> ();
		Scenes.Obj ("Camera").AddComponent<Camera> ();
		var unseen = Scenes.Obj ("Unseen", 0, 0, 1);
		unseen.AddComponent<Renderer> ();
		unseen.AddComponent<Destroy_Prefabs1> ();
		var kept = Scenes.Obj ("Kept");
		kept.AddComponent<DontDestroyOnLoad> ();
		Scenes.Obj ("Enemy", 4, 0, 0, tag: "Enemy");
		Scenes.Obj ("Player", 8, 0, 0, tag: "Player");
		var e = Scenes.Obj ("ToEnemy");
		e.AddComponent<MakeChildofEnemy> ();
		var p = Scenes.Obj ("ToPlayer");
		p.AddComponent<MakeChildofPlayer> ();
		var ball = Scenes.Obj ("Ball");
		ball.AddComponent<Collider> ();
		ball.AddComponent<Rigidbody> ();
		ball.AddComponent<RollABall> ().speed = 1000;
		Input.acceleration = new Vector3 (1, 0, 0);
		H.Step ();
		// Score is called once between two steps, so the label drawn on the second step reads
		// "Score:1".
		score.Score ();
		H.Step ();
		Assert.Equal (new Rect (880, 560, 0, 0), hud.t.pixelInset);
		Assert.Equal (new Rect (15, 570, 0, 0), hud.t2.pixelInset);
		Assert.Equal (new Rect (600, 570, 0, 0), hud.t3.pixelInset);
		Assert.Equal ("Score:1", GUI.lastLabel);
		Assert.Equal ("Enemy", e.transform.parent.name);
		Assert.Equal ("Player", p.transform.parent.name);
		// The unseen object is still alive at z 1; once it moves to z -1, behind the camera, it is
		// destroyed within 0.6.
		Assert.True (unseen);
		unseen.transform.position = new Vector3 (0, 0, -1);
		H.Run (0.6f);
		Assert.Equal ("30.00", fps.guiText.text);
		// Deactivate with a time of 0.5 has switched its object off by 0.6.
		Assert.False (hide.activeSelf);
		Assert.False (unseen);
		Assert.True (ball.transform.position.z > 0);
		Assert.NotEqual (0f, ball.transform.rotation.x);
		H.Run (0.5f);
		// With its default settings, Destroy_Prefabs has destroyed its object by 1.1 in total.
		Assert.False (timed);
		// Loading another scene destroys the deactivated object but not the one with
		// DontDestroyOnLoad, which is still expected to be gone after a further 7.5.
		Engine.Load ("Empty");
		Assert.True (kept);
		Assert.False (hide);
		H.Run (7.5f);
		Assert.False (kept);
	}

	[Fact]
	public void BannerShowsWithTheMenuCameraOncePerChangeUnlessKilled ()
	{
		H.Fresh ();
		var menuCam = Scenes.Obj ("MenuCam");
		menuCam.SetActive (false);
		var ad = Scenes.Obj ("AdMob", tag: "Ad").AddComponent<ADSHOW> ();
		ad.MenuCam = menuCam;
		// While the menu camera is inactive, three steps leave the banner hidden.
		H.Step (3);
		Assert.False (GoogleAdController.BannerShown);
		// The change count is recorded here so the next checks can confirm exactly one change per
		// camera toggle, not one per step.
		int changes = GoogleAdController.Changes;
		menuCam.SetActive (true);
		H.Step (3);
		Assert.True (GoogleAdController.BannerShown);
		Assert.Equal (changes + 1, GoogleAdController.Changes);
		menuCam.SetActive (false);
		H.Step (3);
		Assert.False (GoogleAdController.BannerShown);
		Assert.Equal (changes + 2, GoogleAdController.Changes);
		// After KillAd is sent with 1, turning the menu camera on no longer shows the banner.
		ad.gameObject.SendMessage ("KillAd", 1);
		menuCam.SetActive (true);
		H.Step ();
		Assert.False (GoogleAdController.BannerShown);
	}
}
