/*
 * Runs a game session. Awake sets the screen and mutes sound, and Start disables the player's
 * BikeAndroid and PlayerAttackColliderAndroid components and every spawner, fades the volume in,
 * then toggles a tram every 15 to 24 seconds. Update waits for a touch on one of two buttons;
 * StartGame then enables the player and calls ReRun, whose Progression schedules Invoke calls that
 * switch spawners, retune their Min and Max, open tunnel phases and bring the boss. The static
 * BossIsDead flag lets ReRun schedule that timeline again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class SpawnControlProgress : MonoBehaviour
{
	public float traveled;
	public GameObject[] Tunnels;
	public GameObject Tunnel1;
	public GameObject Tunnel2;
	public GameObject SignPost;
	public GameObject Tram;
	public GameObject Environment1;
	public GameObject Environment2;
	public GameObject EnemyMeleeSpawner;
	public GameObject EnemyRangedSpawner;
	public GameObject EnemyTimeBombSpawner;
	public GameObject HealthSpawner;
	public GameObject ShieldSpawner;
	public GameObject CarSpawner;
	public Transform EnemyBoss;
	/// <summary>
	/// Reads true outside a tunnel phase; Tunnelon clears it and Tunneloff sets it again.
	/// </summary>
	public bool tunelles;
	public bool BossIsHere;
	/// <summary>
	/// Guards ReRun so a timeline is scheduled at most once until Wave1 clears the flag.
	/// </summary>
	public bool onetime;
	/// <summary>
	/// Static, so it is shared by every instance and can be set through the class name without a
	/// reference; Wave1 clears it.
	/// </summary>
	[NonSerialized]
	public static bool BossIsDead;
	public AudioListener listener;
	public GameObject TutCam;
	public GameObject Player;
	public GameObject HurtOverlay;
	public bool startgame;
	public float RandomNumber;
	public GUITexture ButtonTilt;
	public GUITexture ButtonTouchPad;
	
	public virtual void  Awake ()
	{
		Screen.SetResolution(960, 640, true);
		// AudioListener.volume is the global volume, held at 0 here until Start fades it in.
		AudioListener.volume = 0;
		Calibrate.AccelerometerLandscape();
	}
	
	public virtual IEnumerator  Start ()
	{
		Application.targetFrameRate = 30;
		Player.GetComponent<BikeAndroid>().enabled = false;
		Player.GetComponent<PlayerAttackColliderAndroid>().enabled = false;
		BossIsHere = false;
		tunelles = true;
		startgame = false;
		EnemyMeleeSpawner.SetActive(false);
		EnemyRangedSpawner.SetActive(false);
		EnemyTimeBombSpawner.SetActive(false);
		HealthSpawner.SetActive(false);
		ShieldSpawner.SetActive(false);
		CarSpawner.SetActive(false);
		// Volume rises in steps of 0.25: it reaches 0.25 at 0.2 s, then steps every 0.5 s to full
		// volume at 1.7 s.
		yield return new WaitForSeconds(0.2f);
		listener.enabled = true;
		AudioListener.volume = 0.25f;
		yield return new WaitForSeconds(0.5f);
		AudioListener.volume = 0.5f;
		yield return new WaitForSeconds(0.5f);
		AudioListener.volume = 0.75f;
		yield return new WaitForSeconds(0.5f);
		AudioListener.volume = 1;
		while (true)
		{
			// With int arguments Random.Range excludes the upper bound, so the tram is checked
			// every 15 to 24 whole seconds.
			yield return new WaitForSeconds(UnityEngine.Random.Range(15, 25));
			MoveTram();
		}
	}
	
	/// <summary>
	/// Until the game starts, a touch on ButtonTilt or ButtonTouchPad picks the controls; then the
	/// timeline runs again once the boss is dead, tunnels come in during a tunnel phase and the
	/// sign post is checked every frame.
	/// </summary>
	public virtual void  Update ()
	{
		foreach (Touch touch in Input.touches)
		{
			if (!startgame && ButtonTilt.HitTest(touch.position))
			StartGame(1);
			if (!startgame && ButtonTouchPad.HitTest(touch.position))
			StartGame(2);
		}
		// Checked every frame. The onetime guard in ReRun means the timeline is scheduled once
		// however many frames the flag stays true, and Wave1 clears the flag and the guard
		// together.
		if (SpawnControlProgress.BossIsDead)
		ReRun();
		// During a tunnel phase MoveTunnel runs every frame, so both tunnels are shown within two
		// frames of Tunnelon.
		if (! tunelles)
		MoveTunnel();
		// A new MoveSignPost coroutine starts each frame; it ends at once unless a hidden sign
		// post is due to be shown.
		StartCoroutine(MoveSignPost());
	}
	
	/// <summary>
	/// Mode 1 steers by tilt, 2 by the on-screen stick.
	/// </summary>
	public virtual void  StartGame (int mode)
	{
		BikeAndroid.InputModeSel = mode;
		PlayerAttackColliderAndroid.InputModeSelA = mode;
		Player.GetComponent<BikeAndroid>().enabled = true;
		Player.GetComponent<PlayerAttackColliderAndroid>().enabled = true;
		TutCam.SetActive(false);
		// Once startgame is set, both touch checks in Update skip, so Update calls StartGame at
		// most once.
		startgame = true;
		ReRun();
	}
	
	public virtual void  MoveTram ()
	{
		// The tram appears only outside tunnel phases, without the boss and with both tunnels
		// hidden. If those conditions hold and it is already shown, neither branch runs and it
		// stays.
		if (tunelles && ! BossIsHere && ! Tunnel1.activeSelf && ! Tunnel2.activeSelf && ! Tram.activeSelf)
		{
		Tram.SetActive(true);
		}
		else
		if (! tunelles || BossIsHere || Tunnel1.activeSelf || Tunnel2.activeSelf)
		{
		Tram.SetActive(false);
		}
		
		
		
		
	}
	
	public virtual IEnumerator  MoveSignPost ()
	{
		if (tunelles && ! BossIsHere && ! Tunnel1.activeSelf && ! Tunnel2.activeSelf && ! SignPost.activeSelf)
		{
			// The sign post shows 2 seconds after a check finds it hidden under the same
			// conditions as the tram.
			yield return new WaitForSeconds(2);
			SignPost.SetActive(true);
			yield break;
		}
		if (! tunelles || BossIsHere || Tunnel1.activeSelf || Tunnel2.activeSelf)
		{
			// It is hidden only once its renderer is off-screen, so it does not vanish while a
			// camera sees it.
			if (! SignPost.renderer.isVisible)
			SignPost.SetActive(false);
		}
		
		
		
		
	}
	
	public virtual void  MoveTunnel ()
	{
		// Shows the first hidden entry of Tunnels[0] and Tunnels[1]; once both are active, the
		// call does nothing.
		for (int i = 0; i < 2; i++)
		{
			if (! Tunnels[i].activeSelf)
			{
				Tunnels[i].SetActive(true);
				break;
			}
		}
	}
	
	public virtual void  Progression ()
	{
		CarSpawner.SetActive(true);
		CarSpawner.GetComponent<SpawnControlCars>().Min = 1;
		CarSpawner.GetComponent<SpawnControlCars>().Max = 2;
		// Delays are in seconds from this call, and the listed order is not the run order. For
		// example, Wave8 (300 s) and Wave9 (305 s) run before Wave7 and Wave10, which are both due
		// at 310 s.
		Invoke("Wave1", 15);
		Invoke("Wave2", 60);
		Invoke("Wave3", 100);
		Invoke("Wave4", 150);
		Invoke("Wave5", 210);
		Invoke("Wave6", 240);
		Invoke("Wave7", 310);
		Invoke("Wave8", 300);
		Invoke("Wave9", 305);
		Invoke("Wave10", 310);
		Invoke("Wave11", 360);
		Invoke("BOSSALARM", 365);
		Invoke("Wave12", 373);
		// Three tunnel phases follow, from 55 to 90 s, 155 to 188 s and 250 to 290 s, each opened
		// by Tunnelon and closed by Tunneloff.
		Invoke("Tunnelon", 55);
		Invoke("Tunneloff", 90);
		Invoke("Tunnelon", 155);
		Invoke("Tunneloff", 188);
		Invoke("Tunnelon", 250);
		Invoke("Tunneloff", 290);
	}
	
	public virtual void  ReRun ()
	{
		if (! onetime)
		{
			Progression();
			onetime = true;
		}
	}
	
	public virtual void  Wave1 ()
	{
		// Clearing onetime and BossIsDead 15 s into the timeline lets a later BossIsDead run it
		// again, and resetting BossIsHere lets the tram and sign post return.
		onetime = false;
		BossIsHere = false;
		SpawnControlProgress.BossIsDead = false;
		EnemyMeleeSpawner.SetActive(true);
	}
	
	public virtual void  Wave2 ()
	{
		CarSpawner.GetComponent<SpawnControlCars>().Min = 0.5f;
		CarSpawner.GetComponent<SpawnControlCars>().Max = 1;
		EnemyMeleeSpawner.GetComponent<SpawnControlEnemyMelee>().Min = 4;
		EnemyMeleeSpawner.GetComponent<SpawnControlEnemyMelee>().Max = 8;
		HealthSpawner.SetActive(true);
	}
	
	public virtual void  Wave3 ()
	{
		CarSpawner.GetComponent<SpawnControlCars>().Min = 0.3f;
		CarSpawner.GetComponent<SpawnControlCars>().Max = 0.8f;
		EnemyMeleeSpawner.GetComponent<SpawnControlEnemyMelee>().Min = 1;
		EnemyMeleeSpawner.GetComponent<SpawnControlEnemyMelee>().Max = 4;
	}
	
	public virtual void  Wave4 ()
	{
		CarSpawner.GetComponent<SpawnControlCars>().Min = 0.8f;
		CarSpawner.GetComponent<SpawnControlCars>().Max = 1.5f;
		EnemyRangedSpawner.SetActive(true);
		ShieldSpawner.SetActive(true);
		EnemyMeleeSpawner.GetComponent<SpawnControlEnemyMelee>().Min = 3;
		EnemyMeleeSpawner.GetComponent<SpawnControlEnemyMelee>().Max = 6;
	}
	
	public virtual void  Wave5 ()
	{
		CarSpawner.GetComponent<SpawnControlCars>().Min = 0.5f;
		CarSpawner.GetComponent<SpawnControlCars>().Max = 0.9f;
	}
	
	public virtual void  Wave6 ()
	{
		EnemyMeleeSpawner.GetComponent<SpawnControlEnemyMelee>().Min = 2;
		EnemyMeleeSpawner.GetComponent<SpawnControlEnemyMelee>().Max = 5;
	}
	
	public virtual void  Wave7 ()
	{
		CarSpawner.GetComponent<SpawnControlCars>().Min = 0.8f;
		CarSpawner.GetComponent<SpawnControlCars>().Max = 1.5f;
		EnemyMeleeSpawner.SetActive(false);
		EnemyRangedSpawner.SetActive(false);
	}
	
	public virtual void  Wave8 ()
	{
		CarSpawner.SetActive(false);
	}
	
	public virtual void  Wave9 ()
	{
	}
	
	public virtual void  Wave10 ()
	{
		EnemyTimeBombSpawner.SetActive(true);
	}
	
	public virtual void  Wave11 ()
	{
		EnemyTimeBombSpawner.SetActive(false);
	}
	
	public virtual void  BOSSALARM ()
	{
		StartCoroutine(ShakeCamera());
	}
	
	public virtual void  Wave12 ()
	{
		// BossIsHere suppresses the tram and sign post until Wave1 of a later timeline clears it;
		// the boss is placed at z = -80.
		BossIsHere = true;
		Instantiate(EnemyBoss, new Vector3(0, 0, -80), Quaternion.identity);
		HealthSpawner.SetActive(false);
		ShieldSpawner.SetActive(false);
	}
	
	public virtual IEnumerator  ShakeCamera ()
	{
		// Four pulses follow, each playing this object's AudioSource and showing the overlay at
		// alpha 0.8 for 0.5 s, with 0.5 s gaps between them. That takes about 3.5 s in all, after
		// which the overlay and CamShake are switched off; only alpha changes, and the material's
		// red, green and blue are read back and kept.
		Camera.main.GetComponent<CamShake>().enabled = true;
		HurtOverlay.SetActive(true);
		this.audio.Play();
		HurtOverlay.renderer.material.color = new Color(HurtOverlay.renderer.material.color.r, HurtOverlay.renderer.material.color.g, HurtOverlay.renderer.material.color.b, 0.8f);
		yield return new WaitForSeconds(0.5f);
		HurtOverlay.renderer.material.color = new Color(HurtOverlay.renderer.material.color.r, HurtOverlay.renderer.material.color.g, HurtOverlay.renderer.material.color.b, 0);
		yield return new WaitForSeconds(0.5f);
		
		this.audio.Play();
		HurtOverlay.renderer.material.color = new Color(HurtOverlay.renderer.material.color.r, HurtOverlay.renderer.material.color.g, HurtOverlay.renderer.material.color.b, 0.8f);
		yield return new WaitForSeconds(0.5f);
		HurtOverlay.renderer.material.color = new Color(HurtOverlay.renderer.material.color.r, HurtOverlay.renderer.material.color.g, HurtOverlay.renderer.material.color.b, 0);
		yield return new WaitForSeconds(0.5f);
		
		this.audio.Play();
		HurtOverlay.renderer.material.color = new Color(HurtOverlay.renderer.material.color.r, HurtOverlay.renderer.material.color.g, HurtOverlay.renderer.material.color.b, 0.8f);
		yield return new WaitForSeconds(0.5f);
		HurtOverlay.renderer.material.color = new Color(HurtOverlay.renderer.material.color.r, HurtOverlay.renderer.material.color.g, HurtOverlay.renderer.material.color.b, 0);
		yield return new WaitForSeconds(0.5f);
		
		this.audio.Play();
		HurtOverlay.renderer.material.color = new Color(HurtOverlay.renderer.material.color.r, HurtOverlay.renderer.material.color.g, HurtOverlay.renderer.material.color.b, 0.8f);
		yield return new WaitForSeconds(0.5f);
		HurtOverlay.renderer.material.color = new Color(HurtOverlay.renderer.material.color.r, HurtOverlay.renderer.material.color.g, HurtOverlay.renderer.material.color.b, 0);
		HurtOverlay.SetActive(false);
		Camera.main.GetComponent<CamShake>().enabled = false;
	}
	
	public virtual void  Tunnelon ()
	{
		tunelles = false;
	}
	
	public virtual void  Tunneloff ()
	{
		tunelles = true;
	}
}
