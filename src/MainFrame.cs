/*
 * Drives a boot-up title screen and a small file-browser menu. Start dims the buttons, hides most
 * scene objects and launches Boot, which reveals the background, logo and cursor on a timed
 * sequence and only then sets MainFrameOn so clicks are accepted. LateUpdate scrolls the interlace
 * overlay every frame and, while MainFrameOn holds, hit-tests the folder, about, file,
 * intro-toggle and run buttons against the held mouse, with the MouseDown latch limiting each
 * press to one action. Handled presses start GlitchIt for a short camera glitch spike, and the run
 * button starts RunCourier, which stops input and loads a scene chosen by the saved IntroPlayType.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class MainFrame : MonoBehaviour
{
	/// <summary>
	/// Scrolled upward in LateUpdate and wrapped back to y 0, giving a looping overlay.
	/// </summary>
	public GameObject interlace;

	public GameObject BG;

	public GameObject Logo;

	public GameObject Logos;

	public GameObject kl;

	public GameObject Intro;

	public GameObject Cursor;

	public GameObject FolderButton;

	public GameObject AboutButton;

	public GameObject Credits;

	public GameObject FileFrame1;

	public GameObject FileFrame2;

	public GameObject FileFrame3;

	public GameObject RunButton;

	public GameObject RunButtonBG;

	public GameObject RunWriteSFX;

	public GameObject EmptyDataFile;

	public GameObject DummyText;

	/// <summary>
	/// Gate for all click handling: false until Boot finishes, and false again once RunCourier
	/// starts.
	/// </summary>
	public bool MainFrameOn;

	/// <summary>
	/// True while the folder is open; the three file frames only respond to clicks while it is set.
	/// </summary>
	public bool FolderOn;

	/// <summary>
	/// Set only by selecting the first file frame; it enables the intro toggle and run button
	/// handling.
	/// </summary>
	public bool File1On;

	/// <summary>
	/// Click latch: every handled click sets it and a mouse release clears it, so holding the
	/// button fires one action instead of one per frame.
	/// </summary>
	public bool MouseDown;

	public AudioSource buttonsound;

	public GameObject PlayIntroButton;

	public GameObject PlayIntroCheck;

	/// <summary>
	/// Mirror of the IntroPlayType preference: true is stored as 0 (play the intro), false as 1.
	/// </summary>
	public bool IntroPlayOn;

	public virtual void Start()
	{
		// GetInt returns 0 for a missing key, so on a first run the intro is on; a stored value
		// other than 0 or 1 leaves the serialized IntroPlayOn as it is.
		if (PlayerPrefs.GetInt("IntroPlayType") == 0)
		{
			IntroPlayOn = true;
		}
		if (PlayerPrefs.GetInt("IntroPlayType") == 1)
		{
			IntroPlayOn = false;
		}
		PlayerPrefs.SetFloat("InputMode", 0f);
		Screen.SetResolution(960, 640, true);
		Time.timeScale = 1f;
		// Buttons start half transparent, file frames at 0.3 and the run background at 0.6; clicks
		// later raise the chosen item's alpha to mark it as selected.
		Color folderColor = FolderButton.GetComponent<SpriteRenderer>().color;
		folderColor.a = 0.5f;
		FolderButton.GetComponent<SpriteRenderer>().color = folderColor;
		Color aboutColor = AboutButton.GetComponent<SpriteRenderer>().color;
		aboutColor.a = 0.5f;
		AboutButton.GetComponent<SpriteRenderer>().color = aboutColor;
		Color frame1Color = FileFrame1.GetComponent<SpriteRenderer>().color;
		frame1Color.a = 0.3f;
		FileFrame1.GetComponent<SpriteRenderer>().color = frame1Color;
		Color frame2Color = FileFrame2.GetComponent<SpriteRenderer>().color;
		frame2Color.a = 0.3f;
		FileFrame2.GetComponent<SpriteRenderer>().color = frame2Color;
		Color frame3Color = FileFrame3.GetComponent<SpriteRenderer>().color;
		frame3Color.a = 0.3f;
		FileFrame3.GetComponent<SpriteRenderer>().color = frame3Color;
		Color runBGColor = RunButtonBG.GetComponent<SpriteRenderer>().color;
		runBGColor.a = 0.6f;
		RunButtonBG.GetComponent<SpriteRenderer>().color = runBGColor;
		// Input stays off and these objects stay hidden until Boot reveals them in sequence.
		FolderOn = false;
		File1On = false;
		MainFrameOn = false;
		Credits.SetActive(false);
		Logo.SetActive(false);
		kl.SetActive(false);
		Cursor.SetActive(false);
		RunWriteSFX.SetActive(false);
		FileFrame1.SetActive(false);
		FileFrame2.SetActive(false);
		FileFrame3.SetActive(false);
		RunButton.SetActive(false);
		EmptyDataFile.SetActive(false);
		BG.SetActive(false);
		StartCoroutine(Boot());
	}

	public virtual void LateUpdate()
	{
		// Moves the overlay up 0.2 units per second and wraps it to 0 once it is past 0.48, which
		// is about a 2.4 second cycle; the wrap frame itself adds no movement.
		if (interlace.transform.position.y > 0.48f)
		{
			Vector3 resetPosition = interlace.transform.position;
			resetPosition.y = 0f;
			interlace.transform.position = resetPosition;
		}
		else
		{
			float newY = interlace.transform.position.y + Time.deltaTime * 0.2f;
			Vector3 scrollPosition = interlace.transform.position;
			scrollPosition.y = newY;
			interlace.transform.position = scrollPosition;
		}
		if (MainFrameOn)
		{
			// Release is checked first so the latch clears before a new press is read; everything
			// below runs only on frames where the button is held.
			if (Input.GetMouseButtonUp(0))
			{
				MouseDown = false;
			}
			if (Input.GetMouseButton(0))
			{
				// Hit tests use each button's GUITexture in screen pixels. Every handler both
				// requires and sets MouseDown, so at most one of the following blocks fires per
				// frame, in this order.
				if (FolderButton.guiTexture.HitTest(Input.mousePosition) && !MouseDown)
				{
					buttonsound.pitch = UnityEngine.Random.Range(0.8f, 0.9f);
					buttonsound.Play();
					FolderOn = !FolderOn;
					// Opening highlights the folder and moves About; both its transform and its
					// pixelInset change, since the GUITexture hit area depends on both.
					if (FolderOn)
					{
						StartCoroutine(GlitchIt());
						Color folderColor = FolderButton.GetComponent<SpriteRenderer>().color;
						folderColor.a = 1f;
						FolderButton.GetComponent<SpriteRenderer>().color = folderColor;
						Color aboutColor = AboutButton.GetComponent<SpriteRenderer>().color;
						aboutColor.a = 0.5f;
						AboutButton.GetComponent<SpriteRenderer>().color = aboutColor;
						Vector3 aboutPosition = AboutButton.transform.position;
						aboutPosition.y = -0.485f;
						AboutButton.transform.position = aboutPosition;
						Rect aboutInset = AboutButton.guiTexture.pixelInset;
						aboutInset.y = 795f;
						AboutButton.guiTexture.pixelInset = aboutInset;
						DummyText.SetActive(false);
						FileFrame1.SetActive(true);
						FileFrame2.SetActive(true);
						FileFrame3.SetActive(true);
						Credits.SetActive(false);
						Logos.SetActive(true);
						MouseDown = true;
					}
					else
					{
						// Closing restores the look from Start and About's first position, hides
						// the frames, run button and empty-file notice, and clears File1On so the
						// intro toggle and run button stop responding.
						StartCoroutine(GlitchIt());
						Color folderColor = FolderButton.GetComponent<SpriteRenderer>().color;
						folderColor.a = 0.5f;
						FolderButton.GetComponent<SpriteRenderer>().color = folderColor;
						Color aboutColor = AboutButton.GetComponent<SpriteRenderer>().color;
						aboutColor.a = 0.5f;
						AboutButton.GetComponent<SpriteRenderer>().color = aboutColor;
						Color frame1Color = FileFrame1.GetComponent<SpriteRenderer>().color;
						frame1Color.a = 0.3f;
						FileFrame1.GetComponent<SpriteRenderer>().color = frame1Color;
						Color frame2Color = FileFrame2.GetComponent<SpriteRenderer>().color;
						frame2Color.a = 0.3f;
						FileFrame2.GetComponent<SpriteRenderer>().color = frame2Color;
						Color frame3Color = FileFrame3.GetComponent<SpriteRenderer>().color;
						frame3Color.a = 0.3f;
						FileFrame3.GetComponent<SpriteRenderer>().color = frame3Color;
						Vector3 aboutPosition = AboutButton.transform.position;
						aboutPosition.y = 0.2100063f;
						AboutButton.transform.position = aboutPosition;
						Rect aboutInset = AboutButton.guiTexture.pixelInset;
						aboutInset.y = 530f;
						AboutButton.guiTexture.pixelInset = aboutInset;
						DummyText.SetActive(true);
						FileFrame1.SetActive(false);
						FileFrame2.SetActive(false);
						FileFrame3.SetActive(false);
						RunButton.SetActive(false);
						EmptyDataFile.SetActive(false);
						Logos.SetActive(true);
						File1On = false;
						FolderOn = false;
						MouseDown = true;
					}
				}
				if (AboutButton.guiTexture.HitTest(Input.mousePosition) && !MouseDown)
				{
					// Shows the credits and resets the folder to the same closed state as the
					// close branch above, except that Logos is hidden instead of shown.
					Credits.SetActive(true);
					StartCoroutine(GlitchIt());
					buttonsound.pitch = UnityEngine.Random.Range(0.8f, 0.9f);
					buttonsound.Play();
					Color folderColor = FolderButton.GetComponent<SpriteRenderer>().color;
					folderColor.a = 0.5f;
					FolderButton.GetComponent<SpriteRenderer>().color = folderColor;
					Color aboutColor = AboutButton.GetComponent<SpriteRenderer>().color;
					aboutColor.a = 1f;
					AboutButton.GetComponent<SpriteRenderer>().color = aboutColor;
					Color frame1Color = FileFrame1.GetComponent<SpriteRenderer>().color;
					frame1Color.a = 0.3f;
					FileFrame1.GetComponent<SpriteRenderer>().color = frame1Color;
					Color frame2Color = FileFrame2.GetComponent<SpriteRenderer>().color;
					frame2Color.a = 0.3f;
					FileFrame2.GetComponent<SpriteRenderer>().color = frame2Color;
					Color frame3Color = FileFrame3.GetComponent<SpriteRenderer>().color;
					frame3Color.a = 0.3f;
					FileFrame3.GetComponent<SpriteRenderer>().color = frame3Color;
					Vector3 aboutPosition = AboutButton.transform.position;
					aboutPosition.y = 0.2100063f;
					AboutButton.transform.position = aboutPosition;
					Rect aboutInset = AboutButton.guiTexture.pixelInset;
					aboutInset.y = 530f;
					AboutButton.guiTexture.pixelInset = aboutInset;
					DummyText.SetActive(true);
					FileFrame1.SetActive(false);
					FileFrame2.SetActive(false);
					FileFrame3.SetActive(false);
					RunButton.SetActive(false);
					EmptyDataFile.SetActive(false);
					Logos.SetActive(false);
					File1On = false;
					FolderOn = false;
					MouseDown = true;
				}
				// File frames require FolderOn. Frame 1 is the only one that arms the run button;
				// frames 2 and 3 show EmptyDataFile instead.
				if (FileFrame1.guiTexture.HitTest(Input.mousePosition) && FolderOn && !MouseDown)
				{
					StartCoroutine(GlitchIt());
					buttonsound.pitch = UnityEngine.Random.Range(0.8f, 0.9f);
					buttonsound.Play();
					// The chosen frame goes to 0.9 alpha and the other two back to 0.3, so exactly
					// one frame looks selected.
					Color frame1Color = FileFrame1.GetComponent<SpriteRenderer>().color;
					frame1Color.a = 0.9f;
					FileFrame1.GetComponent<SpriteRenderer>().color = frame1Color;
					Color frame2Color = FileFrame2.GetComponent<SpriteRenderer>().color;
					frame2Color.a = 0.3f;
					FileFrame2.GetComponent<SpriteRenderer>().color = frame2Color;
					Color frame3Color = FileFrame3.GetComponent<SpriteRenderer>().color;
					frame3Color.a = 0.3f;
					FileFrame3.GetComponent<SpriteRenderer>().color = frame3Color;
					Logos.SetActive(false);
					EmptyDataFile.SetActive(false);
					RunButton.SetActive(true);
					File1On = true;
					MouseDown = true;
				}
				if (FileFrame2.guiTexture.HitTest(Input.mousePosition) && FolderOn && !MouseDown)
				{
					StartCoroutine(GlitchIt());
					buttonsound.pitch = UnityEngine.Random.Range(0.8f, 0.9f);
					buttonsound.Play();
					Color frame2Color = FileFrame2.GetComponent<SpriteRenderer>().color;
					frame2Color.a = 0.9f;
					FileFrame2.GetComponent<SpriteRenderer>().color = frame2Color;
					Color frame1Color = FileFrame1.GetComponent<SpriteRenderer>().color;
					frame1Color.a = 0.3f;
					FileFrame1.GetComponent<SpriteRenderer>().color = frame1Color;
					Color frame3Color = FileFrame3.GetComponent<SpriteRenderer>().color;
					frame3Color.a = 0.3f;
					FileFrame3.GetComponent<SpriteRenderer>().color = frame3Color;
					Logos.SetActive(false);
					EmptyDataFile.SetActive(true);
					RunButton.SetActive(false);
					File1On = false;
					MouseDown = true;
				}
				if (FileFrame3.guiTexture.HitTest(Input.mousePosition) && FolderOn && !MouseDown)
				{
					StartCoroutine(GlitchIt());
					buttonsound.pitch = UnityEngine.Random.Range(0.8f, 0.9f);
					buttonsound.Play();
					Color frame3Color = FileFrame3.GetComponent<SpriteRenderer>().color;
					frame3Color.a = 0.9f;
					FileFrame3.GetComponent<SpriteRenderer>().color = frame3Color;
					Color frame1Color = FileFrame1.GetComponent<SpriteRenderer>().color;
					frame1Color.a = 0.3f;
					FileFrame1.GetComponent<SpriteRenderer>().color = frame1Color;
					Color frame2Color = FileFrame2.GetComponent<SpriteRenderer>().color;
					frame2Color.a = 0.3f;
					FileFrame2.GetComponent<SpriteRenderer>().color = frame2Color;
					Logos.SetActive(false);
					EmptyDataFile.SetActive(true);
					RunButton.SetActive(false);
					File1On = false;
					MouseDown = true;
				}
				// Runs on every held frame while file 1 is selected. The preference is written
				// from IntroPlayOn and the check mark is set from it before the run button is
				// tested, so RunCourier always reads the current choice.
				if (File1On)
				{
					if (IntroPlayOn)
					{
						PlayerPrefs.SetInt("IntroPlayType", 0);
					}
					if (!IntroPlayOn)
					{
						PlayerPrefs.SetInt("IntroPlayType", 1);
					}
					if (PlayerPrefs.GetInt("IntroPlayType") == 0)
					{
						PlayIntroCheck.SetActive(true);
					}
					if (PlayerPrefs.GetInt("IntroPlayType") == 1)
					{
						PlayIntroCheck.SetActive(false);
					}
					if (PlayIntroButton.guiTexture.HitTest(Input.mousePosition) && !MouseDown)
					{
						StartCoroutine(GlitchIt());
						buttonsound.pitch = UnityEngine.Random.Range(0.8f, 0.9f);
						buttonsound.Play();
						// The new value reaches IntroPlayType and the check mark on a later held
						// frame, at the latest on the frame the run button is pressed.
						IntroPlayOn = !IntroPlayOn;
						MouseDown = true;
					}
					if (RunButton.guiTexture.HitTest(Input.mousePosition) && !MouseDown)
					{
						buttonsound.pitch = UnityEngine.Random.Range(0.8f, 0.9f);
						buttonsound.Play();
						// The run background goes fully opaque as press feedback. StartCoroutine
						// runs RunCourier up to its first yield at once, so MainFrameOn is already
						// false and no further clicks are handled.
						Color runBGColor = RunButtonBG.GetComponent<SpriteRenderer>().color;
						runBGColor.a = 1f;
						RunButtonBG.GetComponent<SpriteRenderer>().color = runBGColor;
						StartCoroutine(RunCourier());
						MouseDown = true;
					}
				}
			}
		}
	}

	/// <summary>
	/// Shows the write effect and pushes the glitch to 5 for two seconds, then loads CourierIntro
	/// for IntroPlayType 0 or the game scene for 1.
	/// </summary>
	public virtual IEnumerator RunCourier()
	{
		RunWriteSFX.SetActive(true);
		MainFrameOn = false;
		Camera.main.GetComponent<GlitchEffect>().intensity = 5f;
		yield return new WaitForSeconds(2f);
		if (PlayerPrefs.GetInt("IntroPlayType") == 0)
		{
			Application.LoadLevel("CourierIntro");
		}
		if (PlayerPrefs.GetInt("IntroPlayType") == 1)
		{
			Application.LoadLevel("BikePunk Android Game");
		}
	}

	public virtual IEnumerator Boot()
	{
		// Timeline: BG appears at 0.5 s, the logo at 3.5 s with the glitch lowered to 0.25, and
		// the cursor at 5.5 s; the logo hides at 8.5 s. At 10.5 s the cursor is swapped for kl,
		// which blinks and stays on, and input is enabled at about 10.75 s.
		Camera.main.GetComponent<GlitchEffect>().intensity = 1f;
		yield return new WaitForSeconds(0.5f);
		BG.SetActive(true);
		yield return new WaitForSeconds(3f);
		Camera.main.GetComponent<GlitchEffect>().intensity = 0.25f;
		Logo.SetActive(true);
		yield return new WaitForSeconds(2f);
		Cursor.SetActive(true);
		yield return new WaitForSeconds(3f);
		Logo.SetActive(false);
		yield return new WaitForSeconds(2f);
		Cursor.SetActive(false);
		kl.SetActive(true);
		yield return new WaitForSeconds(0.05f);
		kl.SetActive(false);
		yield return new WaitForSeconds(0.05f);
		kl.SetActive(true);
		yield return new WaitForSeconds(0.1f);
		kl.SetActive(false);
		yield return new WaitForSeconds(0.05f);
		kl.SetActive(true);
		MainFrameOn = true;
	}

	public virtual IEnumerator GlitchIt()
	{
		// Spikes the glitch to 1.5 for 0.05 s and then sets 0.25, the idle level Boot leaves;
		// overlapping calls each end by writing 0.25.
		Camera.main.GetComponent<GlitchEffect>().intensity = 1.5f;
		yield return new WaitForSeconds(0.05f);
		Camera.main.GetComponent<GlitchEffect>().intensity = 0.25f;
	}

	public virtual void Main()
	{
	}
}
