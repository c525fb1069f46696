/*
 * Touch version of the sword input: while BikeAndroid.Controllable is true, Update checks every
 * touch against the two Joystick textures (InputModeSelA 1) or the two GUITexture buttons
 * (InputModeSelA 2). A hit starts AttackL or AttackR. Start hides all four controls, and they are
 * shown again only once a touch arrives while one of those modes is set.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PlayerAttackColliderAndroid : MonoBehaviour
{
	public Animator swordR;
	public Animator swordL;
	public float fireRate = 0.5f;
	public float shootRate = 0.5f;
	public Transform sparks;
	public Transform bullet;
	private float lastShot = 0;
	private float lastShot2 = 0;
	public float damage = 10;
	public Collider Rcollider;
	public Collider Lcollider;
	private int keyPressed = 0;
	public AudioSource SwingSFX;
	public AudioSource ShootSFX;
	public object speedR;
	/// <summary>
	/// Static, so every instance shares it; any value other than 1 or 2 leaves all controls hidden
	/// and ignores touches.
	/// </summary>
	public static int InputModeSelA;
	
	private float nextFire = 0.0f;
	
	public Joystick RightPad;
	public Joystick LeftPad;
	public GUITexture RAttackButton;
	public GUITexture LAttackButton;
	
    public virtual void Awake ()
    {
	}
	
    public virtual void Start ()
    {	
		LeftPad.enabled = false;
		RightPad.enabled = false;
		LAttackButton.enabled = false;
		RAttackButton.enabled = false;
	}
	
    public virtual void Update ()
    {
		//-ANDROID TOUCH CONTROL-\\
		if(System.Object.Equals(BikeAndroid.Controllable, true)) {
			foreach ( Touch touch in  Input.touches) {
				if (InputModeSelA == 1) {
					LeftPad.enabled = true;
					RightPad.enabled = true;
					LAttackButton.enabled = false;
					RAttackButton.enabled = false;
					if ( LeftPad.guiTexture.HitTest( touch.position ) && Time.time > nextFire ) {
						// Two gates apply: nextFire here and lastShot inside the coroutine. With
						// fireRate 0.5, a tap at 1.0 sets nextFire to 1.5 and lastShot to about
						// 1.1. A tap at 1.55 then passes this check, but the coroutine exits,
						// since 1.55 is not past 1.6.
						nextFire = Time.time + fireRate;
						StartCoroutine( AttackL() );
					}
					if ( RightPad.guiTexture.HitTest( touch.position )  && Time.time > nextFire ) {
						nextFire = Time.time + fireRate;
						StartCoroutine( AttackR() ); 
					}	
				}

				if (InputModeSelA == 2) {
					LeftPad.enabled = false;
					RightPad.enabled = false;
					LAttackButton.enabled = true;
					RAttackButton.enabled = true;
					if ( LAttackButton.HitTest( touch.position ) && Time.time > nextFire ) {
						nextFire = Time.time + fireRate;
						StartCoroutine( AttackL() ); 
				}
					if ( RAttackButton.HitTest( touch.position )  && Time.time > nextFire ) {
						nextFire = Time.time + fireRate;
						StartCoroutine( AttackR() ); 
					}	
				}
			}
		}
	}

    public virtual IEnumerator AttackR ()
    {
		if( Time.time <= fireRate + lastShot)
		{
		yield break;
		}
		
		SwingSFX.Play();
	
		Rcollider.enabled = true;
		swordR.Play("sword_attack");
		yield return new WaitForSeconds (0.1f);
		Rcollider.enabled = false;
		
		lastShot = Time.time;
	}
	
    public virtual IEnumerator AttackL ()
    {
		if( Time.time <= fireRate + lastShot)
		{
		yield break;
		}
		
		SwingSFX.Play();
	
		Lcollider.enabled = true;
		swordL.Play("sword_attack");
		yield return new WaitForSeconds (0.1f);
		Lcollider.enabled = false;
		
		lastShot = Time.time;
	}
}
