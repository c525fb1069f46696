/*
 * Drives the player's bike in a Unity scene. FixedUpdate keeps the bike inside a fixed box, steers
 * it by tilt or by the on-screen stick, and starts the shield, death and stun coroutines from
 * shared flags. Other code changes health, score and the stun counter through ApplyDamage,
 * ApplyHealth, Score and Stun. LateUpdate starts HUD every frame, and HUD reads Controllable and
 * Paused to choose between the in-play pause button, the game-over menu and the pause menu. Death
 * clears Controllable, which switches HUD to the game-over menu; a touch on the pause button sets
 * Paused, which freezes time until Resume clears it.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class BikeAndroid : MonoBehaviour
{
	public Transform target; 
	public Transform Lean;
	public float speed;
	public float smooth;
	public float playerHealth = 500;
	/// <summary>
	/// Holds a boxed bool. Start sets it true, Death sets it false and the pause menu's Resume sets
	/// it true again; every read compares it with Equals against true or false.
	/// </summary>
	public static System.Object Controllable;
	/// <summary>
	/// Cleared while a stun runs and restored by Stunned; steering needs it as well as
	/// Controllable.
	/// </summary>
	public static bool PControllable = true;
	public Joystick LeftStick;
	public GUISkin guiSkin;
	public GUISkin guiSkin2;
	private float XLockMin;
	private float XLockMax;
	private float ZLockMin;
	private float ZLockMax;
	/// <summary>
	/// Makes Death play the explosion and death sound only once, even though Death is started again
	/// on every physics step while health is at or below zero.
	/// </summary>
	private bool isCreated;
	/// <summary>
	/// Summed by Score, shown on both menus, and compared with the stored high score in Death.
	/// </summary>
	int Scorenum;
	public Transform sparks;
	public AudioSource PowerupSFX;
	public AudioSource HurtSFX;
	public AudioSource DeadSFX;
	public AudioSource TireSFX;
	public Transform HealthFX;
	public AudioSource buttonsound;	
	/// <summary>
	/// Half-second lockout, so a car inside the trigger costs 5 health at most once per 0.5 s.
	/// </summary>
	bool carhit = false;
	/// <summary>
	/// Shared by OnCollisionEnter and OnCollisionStay, so together they spawn sparks at most once
	/// per 0.02 s.
	/// </summary>
	bool carhit2 = false;
	public GameObject HurtOverlay;
	/// <summary>
	/// While true, ApplyDamage ignores all damage.
	/// </summary>
	public static bool ShieldOn = false;
	public GameObject ShieldOnFX;
	public Animator explosion;
	public GUITexture PauseHud;
	public GameObject PauseB;
	public Texture2D PauseHudTex;
	public GameObject MenuCam;
	public GameObject ResumeButton;
	public GameObject CalibrateButton;
	public GameObject MainFrameButton;
	public GameObject LeaderBoardButton;
	public GameObject ResumeText;
	public GameObject RestartText;
	public TextMesh ScoreText;
	public TextMesh BestText;
	public TextMesh HealthText;
	public GameObject CalibratedText;
	public float xx = 0;
	public float yy = 0;
	public bool Paused = false;
	public System.Object POS;
	/// <summary>
	/// Any value above zero starts a stun on the next physics step; HUD also keeps the glitch
	/// effect on while it is above zero.
	/// </summary>
	public int IsStunned;
	public GameObject StunFX;
	/// <summary>
	/// 1 selects tilt steering and 2 selects the stick; any other value, including the default 0,
	/// applies no steering force.
	/// </summary>
	public static int InputModeSel = 0;
	public GameObject AdMob;

	public virtual void Awake ()
	{
		
	}
	
	public virtual void  Start ()
	{
		StunFX.SetActive(false);
		HurtOverlay.SetActive(false);
		Calibrate.AccelerometerLandscape ();
		LeftStick.enabled = false;
		// Static fields keep their values when a scene reloads (the game-over Resume reloads this
		// scene while Controllable is false), so they are reset here.
		ShieldOn = false;
		PControllable = true;
		Controllable = true;
		Time.timeScale = 1;			
		// Starts the hurt overlay fully transparent; HurtOverlayFX raises the alpha only for a
		// brief flash.
		Color HurtOverlayAlpha = HurtOverlay.renderer.material.color;
		HurtOverlayAlpha.a = 0;
		HurtOverlay.renderer.material.color = HurtOverlayAlpha;
	}

	public virtual void FixedUpdate()
	{			
		// Runs before the tilt branch below reads Calibrate.calibratedPitch.
		Calibrate.AccelerometerCalibratedPitchLandscape();
		// Below z 4.5 the bike eases forward by 8*deltaTime of the gap; for example z 3 with
		// deltaTime 0.02 moves 0.16*1.5 = 0.24, to 3.24. If z is still at or below 2 after that,
		// the next check snaps it straight to 4.5.
		if (transform.position.z <= 4.5F)
		{
			float newz = Mathf.Lerp(transform.position.z, +4.5F, 8 * Time.deltaTime);
			Vector3 newPos = transform.position;
			newPos.z = newz;
			transform.position = newPos;
		}
		if (transform.position.z <= 2)
		{
			Vector3 newPos = transform.position;
			newPos.z = 4.5F;
			transform.position = newPos;
		}
		// The checks that follow cap z at 35, keep x between -11.4 and -0.8, and keep y at or
		// above 0.7.
		if (transform.position.z >= 35)
		{
			Vector3 newPos = transform.position;
			newPos.z = 35;
			transform.position = newPos;
		}
		if (transform.position.x >= -0.8F)
		{
			Vector3 newPos = transform.position;
			newPos.x = -0.8F;
			transform.position = newPos;
		}
		if (transform.position.x <= -11.4F)
		{
			Vector3 newPos = transform.position;
			newPos.x = -11.4F;
			transform.position = newPos;
		}
		if (transform.position.y <= 0.7F)
		{
			Vector3 newPos = transform.position;
			newPos.y = 0.7F;
			transform.position = newPos;
		}
		// Controllable is a boxed object, so it is compared with Equals against a boxed true.
		// PControllable must also be true, which means stun alone can block steering.
		if (System.Object.Equals(Controllable, true) && PControllable)
		{						
			if (InputModeSel == 1)
			{
			LeftStick.enabled = false;
			// Sideways force is tilt times 650 (a tilt of 0.2 gives 130); the forward force adds
			// the current z velocity to minus seven times the calibrated pitch.
			rigidbody.AddForce(Input.acceleration.x*650, 0,rigidbody.velocity.z+-Calibrate.calibratedPitch*7);
			audio.pitch = 1+ Input.acceleration.y/8;
			TireSFX.volume = 0+ Mathf.Abs(Input.acceleration.x);
			
			// The lean target is 80 degrees per unit of tilt (0.25 gives 20 degrees). Lean then
			// closes 5*deltaTime of the gap on each step, and LerpAngle takes the short way across
			// 0/360.
			target.rotation = Quaternion.Euler(0,Input.acceleration.x,Input.acceleration.x*80);
			float newLean = Mathf.LerpAngle(Lean.eulerAngles.z,target.eulerAngles.z,5*Time.deltaTime);
			Vector3 leanAngles = Lean.eulerAngles;
			leanAngles.z = newLean;
			Lean.eulerAngles = leanAngles;
			
			}
			if (InputModeSel == 2)
			{
			LeftStick.enabled = true;
			// Each force axis is the current velocity on that axis plus 200 times the stick
			// position; the lean target below is 25 degrees per unit of stick.
			rigidbody.AddForce(rigidbody.velocity.x+LeftStick.position.x*200, 0,rigidbody.velocity.z+LeftStick.position.y*200);
			audio.pitch = 1+ LeftStick.position.y/8;
			TireSFX.volume = 0+ Mathf.Abs(LeftStick.position.x);			
			
			target.rotation = Quaternion.Euler(0,LeftStick.position.x,LeftStick.position.x*25);
			float newLean = Mathf.LerpAngle(Lean.eulerAngles.z,target.eulerAngles.z,5*Time.deltaTime);
			Vector3 leanAngles = Lean.eulerAngles;
			leanAngles.z = newLean;
			Lean.eulerAngles = leanAngles;
			
			}
		}	
				
		// While ShieldOn is true and no shield shows, Shield starts; it clears the flag after 4
		// seconds, so each pickup gets its own full 4 seconds.
		if(ShieldOn == true && !ShieldOnFX.activeSelf) StartCoroutine(Shield());

		if (playerHealth <= 0) StartCoroutine(Death());
		// Stunned starts once per stun and resets IsStunned after 6 seconds. PControllable blocks
		// steering for that time.
		if (IsStunned > 0 && PControllable)
		{
			PControllable = false;
			StartCoroutine(Stunned());
		}
	}
	/// <summary>
	/// A value set while a stun is already running is wiped when Stunned resets IsStunned to 0, so
	/// it does not start a second stun.
	/// </summary>
	public virtual void Stun (int stunned)
	{
		IsStunned = stunned;
	}
	public virtual IEnumerator Stunned ()
	{
		StunFX.SetActive(true);
		// HUD also sets this effect from IsStunned on every frame while Controllable is true.
		Camera.main.GetComponent<GlitchEffect>().enabled = true;
		yield return new WaitForSeconds(6);
		Camera.main.GetComponent<GlitchEffect>().enabled = false;
		StunFX.SetActive(false);
		PControllable = true;
		IsStunned = 0;
	}
	public virtual void Score (int AddScore)
	{
		Scorenum = Scorenum + AddScore;
	}
	public virtual IEnumerator Shield ()
	{
		ShieldOnFX.SetActive(true);
		yield return new WaitForSeconds(4);
		ShieldOnFX.SetActive(false);
		ShieldOn = false;
	}
	/// <summary>
	/// Only colliders tagged Car do damage, 5 per hit, with the carhit lockout between hits.
	/// </summary>
	public virtual IEnumerator OnTriggerEnter (Collider hitC)
	{
		if (!carhit && hitC.tag == "Car")
		{
			ApplyDamage(5);
			carhit = true;
			yield return new WaitForSeconds(0.5F);
			carhit = false;
		}
	}
	public virtual IEnumerator OnCollisionStay (Collision hit)
	{
		if (System.Object.Equals(Controllable, true) && !carhit2)
		{
			// Sparks appear at the first contact point, turned to match the bike.
			ContactPoint contact = hit.contacts [0];
			Instantiate(sparks, contact.point, transform.rotation);
			carhit2 = true;
			yield return new WaitForSeconds(0.02F);
			carhit2 = false;
		}
	}
	public virtual IEnumerator OnCollisionEnter (Collision hit)
	{
		if (System.Object.Equals(Controllable, true) && !carhit2)
		{
			ContactPoint contact = hit.contacts [0];
			Instantiate(sparks, contact.point, transform.rotation);
			carhit2 = true;
			yield return new WaitForSeconds(0.02F);
			carhit2 = false;
		}
	}
	public virtual void LateUpdate ()
	{
		// For example, 500 health shows as "./500".
		HealthText.text = "./" + playerHealth;
		// HUD runs immediately up to its first yield; only the scene-loading branches yield at
		// all, so each frame's call usually finishes at once.
		StartCoroutine(HUD());
	}
	public virtual IEnumerator HUD ()
	{
		if (System.Object.Equals(Controllable, true))
		{
			// In play, the glitch effect is on exactly while a stun is active.
			Camera.main.GetComponent<GlitchEffect>().enabled = IsStunned > 0;
			GetComponent<PlayerAttackColliderAndroid>().enabled = true;
			Color _CalibratebuttonColor = CalibrateButton.GetComponent<SpriteRenderer>().color;
			_CalibratebuttonColor.a = 0.7F;
			CalibrateButton.GetComponent<SpriteRenderer>().color = _CalibratebuttonColor;	
			Color _RESUME = ResumeButton.GetComponent<SpriteRenderer>().color;
			_RESUME.a = 0.7F;
			ResumeButton.GetComponent<SpriteRenderer>().color = _RESUME;
			Color _MAINFRAMEBUTTON = MainFrameButton.GetComponent<SpriteRenderer>().color;
			_MAINFRAMEBUTTON.a = 0.7F;
			MainFrameButton.GetComponent<SpriteRenderer>().color = _MAINFRAMEBUTTON;		
			// Puts time back to normal on each frame in play, which is how a Resume from pause
			// restarts motion.
			Time.timeScale = 1.0F;								
			MenuCam.SetActive(false);
			PauseHud.gameObject.SetActive(true);
			PauseB.SetActive(true);
			Rect UpdatePauseInset = PauseHud.pixelInset;
			// Places the pause button 80 px from the right edge and 70 px below the top; for
			// example, a 1280x720 screen gives an inset of (1200, 650).
			UpdatePauseInset.x = Screen.width-80;
			PauseHud.pixelInset = UpdatePauseInset;
			UpdatePauseInset = PauseHud.pixelInset;
			UpdatePauseInset.y = Screen.height-70;
			PauseHud.pixelInset = UpdatePauseInset;
			foreach(Touch touch in Input.touches)
			{
				if (PauseHud.HitTest(touch.position) && Paused == false)
				{
					buttonsound.pitch = Random.Range(0.8F, 0.9F);
					buttonsound.Play();
					Paused = true;
				}
			}
		}
		// Game-over menu. Here Resume reloads the game scene instead of unpausing, and the restart
		// text is shown in place of the resume text.
		if (System.Object.Equals(Controllable, false))
		{
			GetComponent<PlayerAttackColliderAndroid>().enabled = false;
			Color _CalibratebuttonColor = CalibrateButton.GetComponent<SpriteRenderer>().color;
			_CalibratebuttonColor.a = 0.7F;
			CalibrateButton.GetComponent<SpriteRenderer>().color = _CalibratebuttonColor;	
			Color _RESUME = ResumeButton.GetComponent<SpriteRenderer>().color;
			_RESUME.a = 0.7F;
			ResumeButton.GetComponent<SpriteRenderer>().color = _RESUME;
			Color _MAINFRAMEBUTTON = MainFrameButton.GetComponent<SpriteRenderer>().color;
			_MAINFRAMEBUTTON.a = 0.7F;
			MainFrameButton.GetComponent<SpriteRenderer>().color = _MAINFRAMEBUTTON;
			Color _LEADERBOARD = LeaderBoardButton.GetComponent<SpriteRenderer>().color;
			_LEADERBOARD.a = 0.7F;
			LeaderBoardButton.GetComponent<SpriteRenderer>().color = _LEADERBOARD;
			MenuCam.SetActive(true);
			ResumeText.SetActive(false);
			RestartText.SetActive(true);
			// The glitch intensity tells the two menus apart: 1 on game over, 4 on pause.
			Camera.main.GetComponent<GlitchEffect>().intensity = 1;
			PauseHud.gameObject.SetActive(false);
			PauseB.SetActive(false);
			ScoreText.text = string.Empty + Scorenum;
			BestText.text = string.Empty + PlayerPrefs.GetInt("High Score");
			StartCoroutine(Yield());						

			// Only the first touch is tested. It is cast from MenuCam up to 1000 units, and the
			// tag of the collider it hits picks the button.
			if (Input.touchCount >= 1)
			{
				Ray ray = MenuCam.camera.ScreenPointToRay (Input.GetTouch(0).position);
				RaycastHit Hit = new RaycastHit ();
				if (Physics.Raycast(ray, out Hit, 1000))
				{
					
					if (Hit.collider.CompareTag("ResumeB"))
					{
						Color _RESUMEPRESSED = ResumeButton.GetComponent<SpriteRenderer>().color;
						_RESUMEPRESSED.a = 1F;
						ResumeButton.GetComponent<SpriteRenderer>().color = _RESUMEPRESSED;							
						buttonsound.pitch = Random.Range(0.8F, 0.9F);
						buttonsound.Play();
						// The ad object is told to close, and the load then waits one frame.
						AdMob.SendMessage("KillAd", 1);
						yield return null;
						Application.LoadLevel("BikePunk Android Game");
					}
					if (Hit.collider.CompareTag("CalibrateB"))
					{
						Color _CAL = CalibrateButton.GetComponent<SpriteRenderer>().color;
						_CAL.a = 1F;
						CalibrateButton.GetComponent<SpriteRenderer>().color = _CAL;							
						buttonsound.pitch = Random.Range(0.8F, 0.9F);
						buttonsound.Play();
						Calibrate.AccelerometerLandscape ();
						CalibratedText.SetActive(true);
					}
					if (Hit.collider.CompareTag("MainFrameB"))
					{
						Color _BACK = MainFrameButton.GetComponent<SpriteRenderer>().color;
						_BACK.a = 1F;
						MainFrameButton.GetComponent<SpriteRenderer>().color = _BACK;							
						buttonsound.pitch = Random.Range(0.8F, 0.9F);
						buttonsound.Play();
						AdMob.SendMessage("KillAd", 1);
						yield return null;
						Application.LoadLevel("BikePunk Android Menu");
					}
					if (Hit.collider.CompareTag("LeaderBoardB"))
					{
						KTGameCenter.SharedCenter().ShowLeaderboard("YOUR_LEADERBOARD_ID");
						Color _LEADERBOARDPRESSED = LeaderBoardButton.GetComponent<SpriteRenderer>().color;
						_LEADERBOARDPRESSED.a = 1F;
						LeaderBoardButton.GetComponent<SpriteRenderer>().color = _LEADERBOARDPRESSED;	
						buttonsound.pitch = Random.Range(0.8F, 0.9F);
						buttonsound.Play();
					}
				}
			}
		}
		// If Paused and Controllable are both true, the in-play branch first sets the time scale
		// to 1 and this branch then sets it to 0, so the pause takes effect.
		if(Paused == true)
		{
			GetComponent<PlayerAttackColliderAndroid>().enabled = false;
			Color _CalibratebuttonColorB = CalibrateButton.GetComponent<SpriteRenderer>().color;
			_CalibratebuttonColorB.a = 0.7F;
			CalibrateButton.GetComponent<SpriteRenderer>().color = _CalibratebuttonColorB;	
			Color _RESUMEB = ResumeButton.GetComponent<SpriteRenderer>().color;
			_RESUMEB.a = 0.7F;
			ResumeButton.GetComponent<SpriteRenderer>().color = _RESUMEB;
			Color _MAINFRAMEBUTTONB = MainFrameButton.GetComponent<SpriteRenderer>().color;
			_MAINFRAMEBUTTONB.a = 0.7F;
			MainFrameButton.GetComponent<SpriteRenderer>().color = _MAINFRAMEBUTTONB;					
			Color _LEADERBOARD = LeaderBoardButton.GetComponent<SpriteRenderer>().color;
			_LEADERBOARD.a = 0.7F;
			LeaderBoardButton.GetComponent<SpriteRenderer>().color = _LEADERBOARD;
			MenuCam.SetActive(true);
			ResumeText.SetActive(true);
			RestartText.SetActive(false);
			Camera.main.GetComponent<GlitchEffect>().intensity = 4;
			PauseHud.gameObject.SetActive(false);
			PauseB.SetActive(false);
			ScoreText.text = string.Empty + Scorenum;
			BestText.text = string.Empty + PlayerPrefs.GetInt("High Score");
			Time.timeScale = 0;
			if (Input.touchCount >= 1)
			{
				Ray ray = MenuCam.camera.ScreenPointToRay (Input.GetTouch(0).position);
				RaycastHit Hit = new RaycastHit ();
				if (Physics.Raycast(ray, out Hit, 1000))
				{
					if (Hit.collider.CompareTag("ResumeB"))
					{
						Color _RESUME = ResumeButton.GetComponent<SpriteRenderer>().color;
						_RESUME.a = 1F;
						ResumeButton.GetComponent<SpriteRenderer>().color = _RESUME;							
						buttonsound.pitch = Random.Range(0.8F, 0.9F);
						buttonsound.Play();		
						// Clearing Paused lets the in-play branch restore the time scale on the
						// next frame.
						Paused = false;		
						BikeAndroid.Controllable = true;
						CalibratedText.SetActive(false);
					}
					if (Hit.collider.CompareTag("CalibrateB"))
					{
						Color _CAL = CalibrateButton.GetComponent<SpriteRenderer>().color;
						_CAL.a = 1F;
						CalibrateButton.GetComponent<SpriteRenderer>().color = _CAL;							
						buttonsound.pitch = Random.Range(0.8F, 0.9F);
						buttonsound.Play();					
						CalibratedText.SetActive(true);
						Calibrate.AccelerometerLandscape ();
					}
					if (Hit.collider.CompareTag("MainFrameB"))
					{
						Color _BACK = MainFrameButton.GetComponent<SpriteRenderer>().color;
						_BACK.a = 1F;
						MainFrameButton.GetComponent<SpriteRenderer>().color = _BACK;							
						buttonsound.pitch = Random.Range(0.8F, 0.9F);
						buttonsound.Play();
						AdMob.SendMessage("KillAd", 1);
						yield return null;
						Application.LoadLevel("BikePunk Android Menu");
					}
					if (Hit.collider.CompareTag("LeaderBoardB"))
					{
						KTGameCenter.SharedCenter().ShowLeaderboard("YOUR_LEADERBOARD_ID");
						Color _LEADERBOARDPRESSED = LeaderBoardButton.GetComponent<SpriteRenderer>().color;
						_LEADERBOARDPRESSED.a = 1F;
						LeaderBoardButton.GetComponent<SpriteRenderer>().color = _LEADERBOARDPRESSED;	
						buttonsound.pitch = Random.Range(0.8F, 0.9F);
						buttonsound.Play();
					}
				}
			}
		}
	}
	/// <summary>
	/// Health has no floor. With 3 left, a hit of 5 leaves -2, and the next FixedUpdate starts
	/// Death.
	/// </summary>
	public virtual void ApplyDamage (int damage)
	{
		if (System.Object.Equals(Controllable, true) && !ShieldOn == true)
		{
			StartCoroutine(HurtOverlayFX());
			HurtSFX.Play();
			playerHealth -= damage;
		}	
	}
	/// <summary>
	/// Flashes the overlay at alpha 0.8 for 0.03 s and starts a 0.3 s camera shake; both are
	/// skipped once the bike is not controllable.
	/// </summary>
	public virtual IEnumerator HurtOverlayFX ()
	{

		if (System.Object.Equals(Controllable, true))
		{
			HurtOverlay.SetActive(true);
			Color HurtOverlayC = HurtOverlay.renderer.material.color;
			HurtOverlayC.a = 0.8F;
			HurtOverlay.renderer.material.color = HurtOverlayC;
			StartCoroutine(ShakeCamera());
			yield return new WaitForSeconds(0.03F);
			Color InverseColor = HurtOverlay.renderer.material.color;
			InverseColor.a = 0;
			HurtOverlay.renderer.material.color = InverseColor;
			HurtOverlay.SetActive(false);
		}
	}
	public virtual IEnumerator ShakeCamera ()
	{
		if (System.Object.Equals(Controllable, true))
		{
		Camera.main.GetComponent<CamShake>().enabled = true;
		yield return new WaitForSeconds(0.3F);
		Camera.main.GetComponent<CamShake>().enabled = false;
		}
	}
	/// <summary>
	/// Health is added with no upper cap, so it can rise above the starting 500. The pickup effect
	/// spawns 2 units ahead of the bike on z.
	/// </summary>
	public virtual void ApplyHealth (int health)
	{
		PowerupSFX.Play();
		Instantiate(HealthFX, new Vector3(transform.position.x, transform.position.y,transform.position.z+2), Quaternion.identity);
		playerHealth += health;
	}
	/// <summary>
	/// The high score is saved before the 0.5 s wait. After the wait, clearing Controllable
	/// switches HUD to the game-over menu, and time stops.
	/// </summary>
	public virtual IEnumerator Death ()
	{
		if (Scorenum > PlayerPrefs.GetInt("High Score")) PlayerPrefs.SetInt("High Score", Scorenum);
		if (!isCreated)
		{
			explosion.Play("ExplosionSpriteAnim");
			DeadSFX.Play();
			isCreated = true;
		}
		yield return new WaitForSeconds(0.5F);
		Controllable = false;
		Time.timeScale = 0;
		Lean.gameObject.SetActive(false);
	}
	public virtual IEnumerator Yield ()
	{
		yield return new WaitForSeconds(0.5F);
	}
	public virtual void Main ()
	{
	}
}
