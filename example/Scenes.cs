// The engine's part for each scene: builds, in code, only the objects that the scene's scripts
// look up or have assigned, as blank placeholders (no art, no scene or prefab files).
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds every scene's objects in code when the engine loads it by name. Register has to run
/// before the first Engine.Load, because a scene name with no builder loads with nothing built.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// These strings are the keys the builders are registered under, so any name loaded must match
	/// one of them exactly, spaces included.
	/// </summary>
	public const string Intro = "Intro", Menu = "BikePunk Android Menu", Courier = "CourierIntro", Game = "BikePunk Android Game";
	/// <summary>The prefabs that scripts get assigned rather than load.</summary>
	public static GameObject sparks, bullet, stunBullet, playerBullet, boss;

	/// <summary>Registers the scene builders and the prefabs that Resources.Load asks for.</summary>
	public static void Register ()
	{
		// Inside this class the bare name Intro means the string constant above, so global:: is
		// needed to reach the component type of the same name.
		Engine.RegisterScene (Intro, () => Obj ("Intro").AddComponent<global::Intro> ());
		Engine.RegisterScene (Menu, BuildMenu);
		Engine.RegisterScene (Courier, BuildCourier);
		Engine.RegisterScene (Game, BuildGame);
		// Prefabs are built once per process, and a second Register only re-registers the scene
		// builders because sparks is already set. Sparks comes first because every later prefab
		// stores its transform.
		if (sparks != null) return;
		sparks = Engine.Prefab ("Sparks");
		sparks.AddComponent<Destroy_Prefabs> ();
		// AddComponent returns the component, so .gameObject gets back the prefab to keep. The
		// shot's sparks field is then set through GetComponent.
		bullet = Shot ("EnemyBullet").AddComponent<Bullet> ().gameObject;
		bullet.GetComponent<Bullet> ().sparks = sparks.transform;
		stunBullet = Shot ("StunBullet").AddComponent<BulletStun> ().gameObject;
		stunBullet.GetComponent<BulletStun> ().sparks = sparks.transform;
		playerBullet = Shot ("PlayerBullet").AddComponent<BulletP> ().gameObject;
		playerBullet.GetComponent<BulletP> ().sparks = sparks.transform;
		// Five pairs, for i = 1 to 5: for example "Car 3" is registered under "Prefab/Car 3" and
		// "CarOncoming3" under "Prefab/CarOncoming3", with no space before the number in the
		// oncoming names.
		for (int i = 1; i <= 5; i++) {
			var car = Car ("Car " + i);
			// The sparks prefab sits outside the car's hierarchy, so Engine.Clone leaves this
			// reference pointing at the shared prefab rather than at a copy.
			Add<Carmove> (car).sparks = sparks.transform;
			Engine.RegisterResource ("Prefab/Car " + i, car);
			var oncoming = Car ("CarOncoming" + i);
			Add<CarmoveOncoming> (oncoming);
			Engine.RegisterResource ("Prefab/CarOncoming" + i, oncoming);
		}
		// The enemy builders read sparks and bullet, so these registrations have to follow the
		// shot prefabs above.
		Engine.RegisterResource ("Prefab/Enemy_Melee Android", MeleeEnemy ());
		Engine.RegisterResource ("Prefab/Enemy_Ranged Android", RangedEnemy ());
		Engine.RegisterResource ("Prefab/Enemy_TimeBomb Android", TimeBomb ());
		var health = Pickup ("HealthPickup", "Health");
		Add<HealthPickup> (health).ConstantSpeed = -15;
		Engine.RegisterResource ("Prefab/HealthPickup", health);
		var shield = Pickup ("ShieldPickup", "Shield");
		Add<ShieldPickup> (shield).ConstantSpeed = -15;
		Engine.RegisterResource ("Prefab/ShieldPickup", shield);
		// The boss is not registered as a resource; BuildGame hands its root straight to
		// SpawnControlProgress.
		boss = Boss ();
	}

	/// <summary>A scene object, or a child of parent, at that position.</summary>
	public static GameObject Obj (string name, float x = 0, float y = 0, float z = 0, GameObject parent = null, string tag = "Untagged")
	{
		var g = new GameObject (name) { tag = tag };
		if (parent != null) g.transform.parent = parent.transform;
		// x, y and z are an offset from the parent's world position, or from the origin when there
		// is no parent. MenuCam sits at (0, 100, 0), so a Button at (0, 2) under it lands at (0,
		// 102, 10).
		g.transform.position = (parent != null ? parent.transform.position : Vector3.zero) + new Vector3 (x, y, z);
		return g;
	}

	static T Add<T> (GameObject g) where T : Component, new () { return g.AddComponent<T> (); }

	/// <summary>
	/// A drag of zero or more also adds a Rigidbody with that drag. Passing -1 gives a bare
	/// collider, whose attachedRigidbody is then found on a parent, as for the blades under the
	/// bike.
	/// </summary>
	static Collider Body (GameObject g, float sx, float sy, float sz, bool trigger, float drag = 0)
	{
		var c = Add<Collider> (g);
		c.size = new Vector3 (sx, sy, sz);
		c.isTrigger = trigger;
		if (drag >= 0) Add<Rigidbody> (g).drag = drag;
		return c;
	}

	static AudioSource Sound (GameObject g) { return Add<AudioSource> (g); }

	/// <summary>
	/// With the object at the origin, the HitTest rectangle is the inset itself in pixels. For
	/// example, LeftStick (20, 20, 220, 220) takes points from 20 to 240 on both axes.
	/// </summary>
	static GUITexture Gui (string name, float x, float y, float w, float h, GameObject parent = null)
	{
		var t = Add<GUITexture> (Obj (name, parent: parent));
		t.pixelInset = new Rect (x, y, w, h);
		return t;
	}

	/// <summary>
	/// Shots are trigger cubes 0.3 on a side with a zero-drag Rigidbody, one AudioSource, and
	/// Destroy_Prefabs with timeOut 4.
	/// </summary>
	static GameObject Shot (string name)
	{
		var g = Engine.Prefab (name);
		Body (g, 0.3f, 0.3f, 0.3f, true);
		Sound (g);
		Add<Destroy_Prefabs> (g).timeOut = 4;
		return g;
	}

	/// <summary>
	/// Cars are tagged "Car" and get a 2 by 1.5 by 4 trigger box with its own Rigidbody, plus a
	/// TimedObjectDestructor with timeOut 6.
	/// </summary>
	static GameObject Car (string name)
	{
		var g = Engine.Prefab (name);
		g.tag = "Car";
		Body (g, 2, 1.5f, 4, true);
		Add<TimedObjectDestructor> (g).timeOut = 6;
		return g;
	}

	static GameObject Pickup (string name, string tag)
	{
		var g = Engine.Prefab (name);
		g.tag = tag;
		Body (g, 1, 1, 1, true);
		// The Renderer lets the engine's culling pass set isVisible each frame, which sends
		// OnBecameVisible and OnBecameInvisible to the pickup's scripts.
		Add<Renderer> (g);
		return g;
	}

	static GameObject Enemy (string name)
	{
		var g = Engine.Prefab (name);
		g.tag = "Enemy";
		// Copies keep this y of 0.8 unless Instantiate gets a position, which replaces the whole
		// root position.
		g.transform.position = new Vector3 (0, 0.8f, 0);
		// Enemies are solid boxes, not triggers, with a Rigidbody of drag 5.
		Body (g, 1, 1.5f, 1, false, 5);
		Sound (g);
		return g;
	}

	static GameObject MeleeEnemy ()
	{
		var g = Enemy ("Enemy_Melee Android");
		var ai = Add<EnemyAI_Melee> (g);
		ai.smooth = 1;
		ai.sparks = ai.sparks2 = sparks.transform;
		// The swords are children 0.6 to either side, each with an Animator that records the last
		// state played.
		ai.swordR = Add<Animator> (Obj ("SwordR", 0.6f, 0, 0, g));
		ai.swordL = Add<Animator> (Obj ("SwordL", -0.6f, 0, 0, g));
		// HurtSFX and DeadSFX are separate AudioSources on one object, so each keeps its own plays
		// count and lastPlayed clip.
		ai.HurtSFX = Sound (g);
		ai.DeadSFX = Sound (g);
		ai.ROTT = Obj ("ROTT", parent: g).transform;
		ai.Lean = Obj ("Lean", parent: g).transform;
		return g;
	}

	static GameObject RangedEnemy ()
	{
		var g = Enemy ("Enemy_Ranged Android");
		var ai = Add<EnemyAI_Ranged> (g);
		ai.smooth = 1;
		ai.sparks = ai.sparks2 = sparks.transform;
		ai.bullet = bullet;
		ai.Gun = Obj ("Gun", 0, 0.2f, 0, g);
		ai.GunPoint = Obj ("GunPoint", 0, 0.2f, -1, g);
		ai.HurtSFX = Sound (g);
		ai.ShootSFX = Sound (g);
		ai.DeadSFX = Sound (g);
		return g;
	}

	static GameObject TimeBomb ()
	{
		var g = Enemy ("Enemy_TimeBomb Android");
		var ai = Add<EnemyAI_TimeBomb> (g);
		ai.smooth = 1;
		ai.damage = 20;
		ai.sparks = ai.sparks2 = sparks.transform;
		ai.explosion = Add<Animator> (Obj ("Explosion", parent: g));
		// The beep clip and the light material are blank objects with no content.
		ai.beep = new AudioClip ();
		ai.HurtSFX = Sound (g);
		ai.DeadSFX = Sound (g);
		ai.ROTT = Obj ("ROTT", parent: g).transform;
		ai.Lean = Obj ("Lean", parent: g).transform;
		ai.LightMat = new Material ();
		return g;
	}

	static GameObject Boss ()
	{
		// The method returns BossPos, the out-of-scene root. Boss is its child one unit up, while
		// the shadow and the four explosions hang off the root rather than the boss, so they don't
		// move with the boss's own transform.
		var root = Engine.Prefab ("BossPos");
		var g = Obj ("Boss", 0, 1, 0, root, "Enemy");
		Body (g, 3, 2, 3, false, 5);
		var ai = Add<EnemyAI_Boss> (g);
		ai.StartingHealth = 300;
		ai.BossPos = root;
		ai.sparks = ai.sparks2 = sparks.transform;
		ai.bullet = bullet;
		ai.bullet2 = stunBullet;
		ai.Gun = Obj ("Gun", 0, 0, -1, g);
		ai.GunPoint = Obj ("GunPoint", -1, 0, -2, g);
		ai.GunPoint2 = Obj ("GunPoint2", 1, 0, -2, g);
		ai.HurtSFX = Sound (g);
		ai.ShootSFX = Sound (g);
		ai.DeadSFX = Sound (g);
		ai.shadow = Obj ("Shadow", 0, -1, 0, root);
		ai.StunFX = Obj ("StunFX", parent: g);
		ai.StunBuildUpFX = Obj ("StunBuildUpFX", parent: g);
		ai.Smoke = Obj ("Smoke", parent: g);
		// Range (1, 4) yields 1 to 4, so the explosions are named Explosion1 to Explosion4.
		// ToArray runs the lambda at once, so all four exist, inactive, before the method returns.
		ai.Explosions = Enumerable.Range (1, 4).Select (i => {
			var e = Obj ("Explosion" + i, parent: root);
			Add<Animator> (e);
			e.SetActive (false);
			return e;
		}).ToArray ();
		return root;
	}

	static void BuildCourier ()
	{
		var tap = Add<CourierIntroTapLoad> (Obj ("CourierIntro"));
		tap.listener = Add<AudioListener> (tap.gameObject);
		tap.BlackFade = Obj ("BlackFade");
		tap.BlackFade.SetActive (false);
	}

	static GameObject Sprite (string name, float x, float y, float w, float h)
	{
		var g = Gui (name, x, y, w, h).gameObject;
		Add<SpriteRenderer> (g);
		return g;
	}

	static void BuildMenu ()
	{
		// The MainCamera tag is how Camera.main finds this camera. The engine calls OnPreCull only
		// on scripts whose object also has a Camera, so GlitchEffect gets it only while it sits on
		// this object.
		var cam = Obj ("Main Camera", tag: "MainCamera");
		Add<Camera> (cam);
		Add<GlitchEffect> (cam);
		var m = Add<MainFrame> (Obj ("MainFrame"));
		m.interlace = Obj ("Interlace");
		m.BG = Obj ("BG");
		m.Logo = Obj ("Logo");
		m.Logos = Obj ("Logos");
		m.kl = Obj ("kl");
		m.Cursor = Obj ("Cursor");
		m.FolderButton = Sprite ("FolderButton", 40, 550, 200, 60);
		m.AboutButton = Sprite ("AboutButton", 40, 530, 200, 60);
		// This replaces the origin position, so HitTest adds 0.2100063 × 640 ≈ 134.4 pixels to the
		// inset's y of 530. That puts the rectangle's bottom near 664.4.
		m.AboutButton.transform.position = new Vector3 (0, 0.2100063f, 0);
		m.Credits = Obj ("Credits");
		m.FileFrame1 = Sprite ("FileFrame1", 300, 450, 300, 80);
		m.FileFrame2 = Sprite ("FileFrame2", 300, 350, 300, 80);
		m.FileFrame3 = Sprite ("FileFrame3", 300, 250, 300, 80);
		// RunButton is a GUITexture alone, unlike the sprite buttons; its background is a separate
		// SpriteRenderer object.
		m.RunButton = Gui ("RunButton", 650, 100, 200, 80).gameObject;
		m.RunButtonBG = Obj ("RunButtonBG");
		Add<SpriteRenderer> (m.RunButtonBG);
		m.RunWriteSFX = Obj ("RunWriteSFX");
		m.EmptyDataFile = Obj ("EmptyDataFile");
		// Program's show command prints this text beside the object's name, since it lists objects
		// that have a TextMesh.
		Add<TextMesh> (m.EmptyDataFile).text = "EMPTY DATA FILE";
		m.DummyText = Obj ("DummyText");
		m.buttonsound = Sound (m.gameObject);
		m.PlayIntroButton = Gui ("PlayIntroButton", 300, 100, 200, 60).gameObject;
		m.PlayIntroCheck = Obj ("PlayIntroCheck");
	}

	static GameObject Button (string name, string tag, float x, float y, GameObject menuCam)
	{
		// Buttons hang off MenuCam 10 units ahead in z, with a solid collider and no Rigidbody of
		// their own (drag -1).
		var g = Obj (name, x, y, 10, menuCam, tag);
		Add<SpriteRenderer> (g);
		Body (g, 3, 1.5f, 0.2f, false, -1);
		return g;
	}

	static TextMesh Text (string name, string text, GameObject parent = null)
	{
		var t = Add<TextMesh> (Obj (name, parent: parent));
		t.text = text;
		return t;
	}

	static GameObject[] Points (string name, float y, float z)
	{
		// Three objects of one name are placed at x = -10, -6 and -2. Program's show groups them
		// by name and prints, say, "MeleeSpawnPoint x3" instead of positions.
		return new [] { -10f, -6f, -2f }.Select (x => Obj (name, x, y, z)).ToArray ();
	}

	static void BuildGame ()
	{
		var progressObject = Obj ("GameControl");
		var cam = Obj ("Main Camera", -6, 4, -4, tag: "MainCamera");
		Add<Camera> (cam);
		Add<GlitchEffect> (cam);
		// CamShake starts disabled. The engine still calls its Awake once the object is active,
		// but calls OnEnable and Update only after it is enabled.
		Add<CamShake> (cam).enabled = false;
		var menuCam = Obj ("MenuCam", 0, 100, 0);
		Add<Camera> (menuCam);
		var hurt = Obj ("HurtOverlay");
		Add<Renderer> (hurt);

		var bike = Obj ("_Bike", -6, 0.7f, 10, tag: "Player");
		// Body returns the collider, and attachedRigidbody finds the Rigidbody just added on the
		// same object, whose mass becomes 10.
		Body (bike, 1, 1, 2, false, 5).attachedRigidbody.mass = 10;
		Sound (bike);
		var b = Add<BikeAndroid> (bike);
		b.target = Obj ("LeanTarget", parent: bike).transform;
		b.Lean = Obj ("Lean", parent: bike).transform;
		b.LeftStick = Add<Joystick> (Gui ("LeftStick", 20, 20, 220, 220).gameObject);
		b.sparks = b.HealthFX = sparks.transform;
		b.PowerupSFX = Sound (bike);
		b.HurtSFX = Sound (bike);
		b.DeadSFX = Sound (bike);
		b.TireSFX = Sound (bike);
		b.buttonsound = Sound (bike);
		b.HurtOverlay = hurt;
		b.ShieldOnFX = Obj ("ShieldOnFX", parent: bike);
		b.ShieldOnFX.SetActive (false);
		b.explosion = Add<Animator> (Obj ("Explosion", parent: bike));
		b.PauseHud = Gui ("PauseHud", 880, 570, 60, 60);
		b.PauseB = Obj ("PauseB");
		b.MenuCam = menuCam;
		b.ResumeButton = Button ("ResumeButton", "ResumeB", 0, 2, menuCam);
		b.CalibrateButton = Button ("CalibrateButton", "CalibrateB", 0, 0, menuCam);
		b.MainFrameButton = Button ("MainFrameButton", "MainFrameB", 0, -2, menuCam);
		b.LeaderBoardButton = Button ("LeaderBoardButton", "LeaderBoardB", 5, 0, menuCam);
		b.ResumeText = Text ("ResumeText", "RESUME", menuCam).gameObject;
		b.RestartText = Text ("RestartText", "RESTART", menuCam).gameObject;
		b.ScoreText = Text ("ScoreText", "", menuCam);
		b.BestText = Text ("BestText", "", menuCam);
		b.HealthText = Text ("HealthText", "");
		b.CalibratedText = Text ("CalibratedText", "CALIBRATED").gameObject;
		b.CalibratedText.SetActive (false);
		b.StunFX = Obj ("StunFX", parent: bike);
		// Deactivating MenuCam last also deactivates the buttons and texts built under it. Their
		// references stay in the bike's fields.
		menuCam.SetActive (false);

		// Both attack scripts on the bike share the same blades, animators, sparks, bullet and
		// sounds. The Android one gets the touch pads and buttons; the other gets the gun objects.
		var a = Add<PlayerAttackColliderAndroid> (bike);
		var keys = Add<PlayerAttackCollider> (bike);
		a.sparks = keys.sparks = sparks.transform;
		a.bullet = keys.bullet = playerBullet.transform;
		a.Rcollider = keys.Rcollider = Blade ("SwordR", 1, bike);
		a.Lcollider = keys.Lcollider = Blade ("SwordL", -1, bike);
		a.swordR = keys.swordR = a.Rcollider.GetComponent<Animator> ();
		a.swordL = keys.swordL = a.Lcollider.GetComponent<Animator> ();
		a.SwingSFX = keys.SwingSFX = Sound (bike);
		a.ShootSFX = keys.ShootSFX = Sound (bike);
		a.LeftPad = Add<Joystick> (Gui ("LeftPad", 20, 40, 300, 300).gameObject);
		a.RightPad = Add<Joystick> (Gui ("RightPad", 640, 40, 300, 300).gameObject);
		a.LAttackButton = Gui ("LAttackButton", 560, 40, 160, 160);
		a.RAttackButton = Gui ("RAttackButton", 760, 40, 160, 160);
		keys.Gun = Obj ("Gun", 0, 0.5f, 1, bike);
		keys.GunPoint = Obj ("GunPoint", 0, 0.5f, 1.5f, bike);
		keys.FireTarget = Obj ("FireTarget", 0, 0.5f, 30, bike).transform;

		var ad = Add<ADSHOW> (Obj ("AdMob", tag: "Ad"));
		ad.MenuCam = menuCam;
		b.AdMob = ad.gameObject;

		var p = Add<SpawnControlProgress> (progressObject);
		// This AudioSource is not assigned to any field, so scripts reach it only through
		// GetComponent.
		Sound (progressObject);
		p.Player = bike;
		p.HurtOverlay = hurt;
		p.listener = Add<AudioListener> (cam);
		p.TutCam = Obj ("TutCam");
		Add<Camera> (p.TutCam);
		p.ButtonTilt = Gui ("ButtonTilt", 200, 250, 200, 150, p.TutCam);
		p.ButtonTouchPad = Gui ("ButtonTouchPad", 560, 250, 200, 150, p.TutCam);
		// Both tunnels start inactive at (-6, 0, 300), the spot of TunnelStart, which they share
		// as Spoint. TunnelMover takes a Transform there, while SignPostMover takes the plain
		// number 300.
		var tunnelStart = Obj ("TunnelStart", -6, 0, 300).transform;
		p.Tunnel1 = Tunnel ("Tunnel1", tunnelStart);
		p.Tunnel2 = Tunnel ("Tunnel2", tunnelStart);
		p.Tunnels = new [] { p.Tunnel1, p.Tunnel2 };
		p.SignPost = Obj ("SignPost", 0, 0, 300);
		Add<Renderer> (p.SignPost);
		Add<roadmove> (p.SignPost).ConstantSpeed = 1;
		var mover = Add<SignPostMover> (p.SignPost);
		mover.NearPoint = -20;
		mover.Spoint = 300;
		p.SignPost.SetActive (false);
		p.Tram = Obj ("Tram", -14, 0, 40);
		p.Tram.SetActive (false);
		p.EnemyBoss = boss.transform;

		// The assignment inside the call stores the spawner object in SpawnControlProgress and
		// adds the spawn script to it in one expression.
		var melee = Add<SpawnControlEnemyMelee> (p.EnemyMeleeSpawner = Obj ("MeleeSpawner"));
		melee.MeleeEnemySpawnPoints = Points ("MeleeSpawnPoint", 0.8f, 55);
		melee.numberOfMeleeEnemy = 4;
		var ranged = Add<SpawnControlEnemyRanged> (p.EnemyRangedSpawner = Obj ("RangedSpawner"));
		ranged.RangedEnemySpawnPoints = Points ("RangedSpawnPoint", 0.8f, 55);
		ranged.numberOfRangedEnemy = 3;
		ranged.Min = 4; ranged.Max = 8;
		var bomb = Add<SpawnControlEnemyTimeBomb> (p.EnemyTimeBombSpawner = Obj ("TimeBombSpawner"));
		bomb.TimeBombEnemySpawnPoints = Points ("TimeBombSpawnPoint", 0.8f, 55);
		bomb.numberOfTimeBombEnemy = 2;
		bomb.Min = 3; bomb.Max = 6;
		var health = Add<SpawnControlHealth> (p.HealthSpawner = Obj ("HealthSpawner"));
		health.HealthSpawnPoints = Points ("HealthSpawnPoint", 0.8f, 60);
		health.numberOfHealth = 2;
		health.Min = 10; health.Max = 20;
		var shield = Add<SpawnControlShield> (p.ShieldSpawner = Obj ("ShieldSpawner"));
		shield.ShieldSpawnPoints = Points ("ShieldSpawnPoint", 0.8f, 60);
		shield.numberOfShield = 1;
		shield.Min = 20; shield.Max = 30;
		var cars = Add<SpawnControlCars> (p.CarSpawner = Obj ("CarSpawner"));
		cars.SpawnPoints = Points ("CarSpawnPoint", 0.8f, 70);
		cars.numberOfProjectilesToCreate = 2;
	}

	static Collider Blade (string name, float side, GameObject bike)
	{
		// Blades sit 1 unit to the given side and 0.5 ahead, tagged "Sword". Their trigger
		// collider has no Rigidbody of its own, so attachedRigidbody resolves to the bike's, and
		// the collider starts disabled.
		var g = Obj (name, side, 0, 0.5f, bike, "Sword");
		var c = Body (g, 1.2f, 1, 1.5f, true, -1);
		c.enabled = false;
		Add<Animator> (g);
		var d = Add<PlayerAttackDamage> (g);
		d.side = side;
		d.sparks = sparks.transform;
		return c;
	}

	static GameObject Tunnel (string name, Transform start)
	{
		var g = Obj (name, -6, 0, 300);
		Add<roadmove> (g).ConstantSpeed = 1;
		var t = Add<TunnelMover> (g);
		t.NearPoint = -100;
		t.Spoint = start;
		g.SetActive (false);
		return g;
	}
}
