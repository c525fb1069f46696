/*
 * Ties the banner ad to MenuCam: shown while it is active, hidden otherwise, with KillAd able to
 * force hiding.
 */
using UnityEngine;

[System.Serializable]
public class ADSHOW : MonoBehaviour
{
	public GameObject MenuCam;
	private GameObject Ad;
	private float AdState;
	private bool onetimeShow;
	private bool onetimeHide;

	public virtual void Start ()
	{
		AdState = 0f;
		Ad = GameObject.FindWithTag ("Ad");
		GoogleAdController.HideBanner ();
		onetimeShow = false;
		onetimeHide = false;
	}

	public virtual void Update ()
	{
		// Each flag clears the other, so every switch of MenuCam triggers one call.
		if (MenuCam.activeSelf && !onetimeShow) {
			Ad = GameObject.FindWithTag ("Ad");
			onetimeHide = false;
			GoogleAdController.ShowBanner ();
			onetimeShow = true;
		}
		if (!MenuCam.activeSelf && !onetimeHide) {
			Ad = GameObject.FindWithTag ("Ad");
			onetimeShow = false;
			GoogleAdController.HideBanner ();
			onetimeHide = true;
		}
		// Checked every frame, so KillAd(1) keeps the banner hidden even with the menu shown.
		if (AdState == 1f) {
			Ad = GameObject.FindWithTag ("Ad");
			GoogleAdController.HideBanner ();
		}
	}

	public virtual void KillAd (float state)
	{
		AdState = state;
	}
}
