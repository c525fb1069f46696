using UnityEngine;
using System.Collections;

/// <summary>
/// Runs an intro screen. Audio is muted in Awake and restored after 0.2 seconds. A tap fades the
/// screen to black, lowers the volume in steps and loads the game level.
/// </summary>
[System.Serializable]
public class CourierIntroTapLoad : MonoBehaviour {
	
	
	public GameObject BlackFade;
	public AudioListener listener;
	
	public void Awake()
	{
		AudioListener.volume = 0f;
	}
	
	public virtual IEnumerator Start (){
		yield return new WaitForSeconds(0.2f);
		AudioListener.volume = 1f;
	}
	
	public void LateUpdate()
	{
		// A new Load coroutine starts every frame and does nothing unless the button went down
		// that frame.
		StartCoroutine(Load());
	}
	
	public virtual IEnumerator Load (){
		if (Input.GetMouseButtonDown(0)){
			BlackFade.SetActive (true);
			// Volume drops by 0.25 every 0.5 seconds, so the level loads about 2 seconds after the
			// tap.
			yield return new WaitForSeconds (0.5f);	
			AudioListener.volume = 0.75f;
			yield return new WaitForSeconds (0.5f);		
			AudioListener.volume = 0.5f;
			yield return new WaitForSeconds (0.5f);		
			AudioListener.volume = 0.25f;	
			yield return new WaitForSeconds (0.5f);		
			AudioListener.volume = 0f;		
			Application.LoadLevel("BikePunk Android Game");
		}
	}
}
