// Drives the game as the engine does: frames, input, time, on the example's scenes.
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public static class H
{
	public const float Frame = 1 / 30f;

	/// <summary>An empty scene, cleared input and preferences, the scenes registered.</summary>
	public static void Fresh ()
	{
		Engine.Reset ();
		Input.Clear ();
		PlayerPrefs.DeleteAll ();
		Scenes.Register ();
		BikeAndroid.InputModeSel = 0;
		PlayerAttackColliderAndroid.InputModeSelA = 0;
		BikeAndroid.PControllable = true;
		BikeAndroid.Controllable = true;
		BikeAndroid.ShieldOn = false;
		SpawnControlProgress.BossIsDead = false;
		Application.loadedLevelName = "";
	}

	public static void Load (string scene)
	{
		Fresh ();
		Engine.Load (scene);
		Step ();
	}

	public static void Step (int frames = 1) { for (int i = 0; i < frames; i++) Engine.Step (Frame); }
	public static void Run (float seconds) { Engine.Run (seconds, Frame); }

	public static void Click (float x, float y)
	{
		Input.SetMouse (true, x, y);
		Step ();
		Input.SetMouse (false, x, y);
		Step ();
	}

	public static void Tap (float x, float y, int frames = 1)
	{
		Input.SetTouches (new Vector2 (x, y));
		Step (frames);
		Input.SetTouches ();
		Step ();
	}

	public static GameObject Find (string name) { return Engine.Live ().First (g => g.name == name); }
	public static T Get<T> (string name) where T : Component { return Find (name).GetComponent<T> (); }

	/// <summary>The game scene with the controls picked by a tap a second in (1 tilt, 2 stick).</summary>
	public static BikeAndroid Game (int mode = 1)
	{
		Load (Scenes.Game);
		Run (1);
		if (mode == 1) Tap (300, 300); else Tap (600, 300);
		Step ();
		return Get<BikeAndroid> ("_Bike");
	}

	/// <summary>A live copy of a registered prefab at a position.</summary>
	public static GameObject Spawn (string path, Vector3 at)
	{
		return (GameObject)Object.Instantiate (Resources.Load (path), at, Quaternion.identity);
	}

	/// <summary>The bike's score, which only the pause and game-over panels show.</summary>
	public static int Score (BikeAndroid bike)
	{
		return (int)typeof (BikeAndroid).GetField ("Scorenum", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue (bike);
	}

	public static float Alpha (GameObject g) { return g.GetComponent<SpriteRenderer> ().color.a; }

	public static T GetComponentInChildrenOf<T> (this GameObject g) where T : class
	{
		return Engine.Live ().Where (o => o.transform.root == g.transform).Select (o => o.GetComponent<T> ()).First (c => c != null);
	}
}
