/*
 * Runs a splash sequence over UI children 0, 1 and 2. Each image fades in, is held, fades out, and
 * hands over to the next. The camera background switches from dark grey to black once the first
 * image is fully shown. When the second image is fully visible, game_01 starts loading
 * asynchronously with activation held back. After the third image, End shows a child of UI child 3
 * and requests a Play Games sign-in. The PlayGames_Event.signIn handler sets isChangeLevel, and
 * Update then lets the scene activate.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

public class Logo : MonoBehaviour {
	[Header ("Canvas")]
	public GameObject UI;
	[Header ("Settings")]
	public float speedViewImage;
	public float speedFade;
	//-----------------------------------------------------
	// Vedlejsi promenne
	//-----------------------------------------------------
	private bool isMovement;
	private bool isTime;
	private bool isTime_Actice;
	private bool isLogo_One;
	private bool isLogo_One_Active;
	private bool isLogo_Two;
	private bool isLogo_Two_Active;
	private bool isLogo_Three;
	private bool isLogo_Three_Active;
	private bool isChangeLevel;
	private float timeViewImage;
	private AsyncOperation progress;
	lib_InfoGame libInfoGame;

	void Start () {
		Funkce_VedlejsiSestava ();
	}

	void Update () {
		Movement ();

		if (isChangeLevel) {
			// Unity holds an async load at 0.9 while activation is off, so activation waits for
			// both sign-in and that point. The null check covers a sign-in that arrives before
			// loading began.
			if (progress != null && progress.progress >= 0.9f) {
				progress.allowSceneActivation = true;
			}
		}
	}

	void OnDestroy () {
		PlayGames_Event.signIn -= new Event_SignIn (SignIn_Activate);
	}

	void Funkce_VedlejsiSestava () {
		libInfoGame = new lib_InfoGame ();
		PlayGames_Event.signIn += new Event_SignIn (SignIn_Activate);
		ChangeColor_Camera (true);
		isMovement = true;
		isLogo_One = true;
		lib_PlayGames.Start ();
	}

	void ChangeColor_Camera (bool value) {
		if (!value) {
			Camera.main.backgroundColor = Color.black;
		} else {
			Camera.main.backgroundColor = new Color (0.137f, 0.122f, 0.125f, 1f);
		}
	}

	void Movement () {
		if (isMovement) {
			if (isLogo_One) {
				Image image = UI.transform.GetChild (0).gameObject.GetComponent<Image> ();
				if (!isLogo_One_Active) {
					// The targets 1.1 here and -0.1 later make the eased alpha cross 1 and 0, so
					// the checks below fire.
					image.color = Color.Lerp (image.color, new Color (image.color.r, image.color.g, image.color.b, 1.1f), Time.deltaTime * speedFade);
					if (image.color.a >= 1) {
						isLogo_One_Active = true;
						ChangeColor_Camera (false);
					}
				} else {
					// isTime stops the hold timer once the hold time is reached while the fade-out
					// runs. The flags and the timer reset when the image is gone, so the next
					// image counts from zero.
					if (!isTime)
						timeViewImage += Time.deltaTime;

					// The first image is held a fixed 2 seconds; the others are held for
					// speedViewImage.
					if (timeViewImage >= 2f) {
						if (!isTime_Actice) {
							isTime = true;
							isTime_Actice = true;
						}

						image.color = Color.Lerp (image.color, new Color (image.color.r, image.color.g, image.color.b, -0.1f), Time.deltaTime * speedFade);
						if (image.color.a <= 0) {
							isLogo_One = false;
							isLogo_Two = true;
							isTime = false;
							isTime_Actice = false;
							isLogo_One_Active = false;
							timeViewImage = 0f;
						}
					}
				}
			}

			if (isLogo_Two) {
				Image image = UI.transform.GetChild (1).gameObject.GetComponent<Image> ();
				if (!isLogo_Two_Active) {
					image.color = Color.Lerp (image.color, new Color (image.color.r, image.color.g, image.color.b, 1.1f), Time.deltaTime * speedFade);
					if (image.color.a >= 1) {
						isLogo_Two_Active = true;
						// Loading starts as soon as the second image is fully shown, so it
						// proceeds behind the rest of the splash.
						StartCoroutine (LoadLevel ("game_01"));
					}
				} else {
					if (!isTime)
						timeViewImage += Time.deltaTime;

					if (timeViewImage >= speedViewImage) {
						if (!isTime_Actice) {
							isTime = true;
							isTime_Actice = true;
						}
						image.color = Color.Lerp (image.color, new Color (image.color.r, image.color.g, image.color.b, -0.1f), Time.deltaTime * speedFade);
						if (image.color.a <= 0) {
							isLogo_Two = false;
							isLogo_Three = true;
							isTime = false;
							isTime_Actice = false;
							isLogo_Two_Active = false;
							timeViewImage = 0f;
						}
					}
				}	
			}

			if (isLogo_Three) {
				Image image = UI.transform.GetChild (2).gameObject.GetComponent<Image> ();
				if (!isLogo_Three_Active) {
					image.color = Color.Lerp (image.color, new Color (image.color.r, image.color.g, image.color.b, 1.1f), Time.deltaTime * speedFade);
					if (image.color.a >= 1) {
						isLogo_Three_Active = true;
					}
				} else {
					if (!isTime)
						timeViewImage += Time.deltaTime;

					if (timeViewImage >= speedViewImage) {
						if (!isTime_Actice) {
							isTime = true;
							isTime_Actice = true;
						}
						image.color = Color.Lerp (image.color, new Color (image.color.r, image.color.g, image.color.b, -0.1f), Time.deltaTime * speedFade);
						if (image.color.a <= 0) {
							isLogo_Three = false;
							isTime = false;
							isTime_Actice = false;
							isLogo_Three_Active = false;
							timeViewImage = 0f;

							End ();
						}
					}
				}		
			}
		}
	}

	void End () {
		// Shows the first child of UI child 3, then requests sign-in; completion comes back
		// through SignIn_Activate.
		UI.transform.GetChild (3).gameObject.transform.GetChild (0).gameObject.SetActive (true);
		lib_PlayGames.SignIn ();
	}

	void SignIn_Activate () {
		isChangeLevel = true;
	}

	IEnumerator LoadLevel (string mapName) {
		progress = SceneManager.LoadSceneAsync (mapName);
		progress.allowSceneActivation = false;
		yield return progress;
	}
}
