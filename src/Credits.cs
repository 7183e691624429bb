/*
 * Shows and hides a credits panel when Scoreboard_Event.openCredits fires. It subscribes in Start
 * and unsubscribes in OnDestroy. Opening shows the UI and eases the table down to y 0 and the
 * button to y -290. CreditsClick reverses the direction, easing both back to 720 and -593; after
 * that it clears ActiveCredits, raises Credits_Event.OpenScoreboard and hides the UI. Neither
 * movement runs while ActiveScoreboard is set. Meanwhile the button's scale pulses while it is
 * active.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Credits : MonoBehaviour {
	public GameObject UI;
	public float speedMovement;
	public float speedScaling;
	//-----------------------------------------------------
	// Vedlejsi promenne
	//-----------------------------------------------------
	private bool isMovement;
	private bool isScaling_Click;
	private GameObject tableGameObject;
	private GameObject buttonGameObject;
	//-----------------------------------------------------
	// Knihovny
	//-----------------------------------------------------
	lib_InfoGame libInfoGame;

	void Start () {
		Funkce_VedlejsiSestava ();
	}

	void Update () {
		Funkce_Movement ();
		Funkce_Scaling ();
	}

	void OnDestroy () {
		Scoreboard_Event.openCredits -= new Event_OpenCredits (OpenCredits);
	}

	void Funkce_VedlejsiSestava () {
		Scoreboard_Event.openCredits += new Event_OpenCredits (OpenCredits);
		libInfoGame = new lib_InfoGame ();
		// UI must hold the table as child 0 and the button as child 1.
		tableGameObject = UI.transform.GetChild (0).gameObject;
		buttonGameObject = UI.transform.GetChild (1).gameObject;
	}

	void OpenCredits () {
		ObjectActive (true);
		isMovement = true;
	}

	void ObjectActive (bool value) {
		UI.SetActive (value);
	}

	void Funkce_Movement () {
		if (!libInfoGame.ActiveScoreboard) {
			// isMovement picks the direction: true slides in, and false, set by CreditsClick,
			// slides out.
			if (isMovement) {
				if (tableGameObject.transform.localPosition.y > 0f) {
					if (buttonGameObject.transform.localPosition.y < -290f) {
						// Each frame covers a share of the remaining distance, scaled by the
						// frame's time, and never reaches the target, so values within 0.1 snap
						// to the target.
						tableGameObject.transform.localPosition = Vector2.Lerp (tableGameObject.transform.localPosition, new Vector2 (tableGameObject.transform.localPosition.x, 0f), Time.deltaTime * speedMovement);
						buttonGameObject.transform.localPosition = Vector2.Lerp (buttonGameObject.transform.localPosition, new Vector2 (buttonGameObject.transform.localPosition.x, -290f), Time.deltaTime * speedMovement);

						if (tableGameObject.transform.localPosition.y <= 0.1f) {
							if (buttonGameObject.transform.localPosition.y >= -289.9f) {
								tableGameObject.transform.localPosition = new Vector2 (tableGameObject.transform.localPosition.x, 0f);
								buttonGameObject.transform.localPosition = new Vector2 (buttonGameObject.transform.localPosition.x, -290f);
								libInfoGame.ActiveCredits = true;
							}
						}
					}
				}
			} else {
				if (tableGameObject.transform.localPosition.y < 720f) {
					if (buttonGameObject.transform.localPosition.y > -593f) {
						// With speedMovement 5 at 60 fps the factor is about 0.083. Each frame
						// therefore covers about 8% of the remaining gap, so a table at 0 moves to
						// about 60 on the first frame.
						tableGameObject.transform.localPosition = Vector2.Lerp (tableGameObject.transform.localPosition, new Vector2 (tableGameObject.transform.localPosition.x, 720f), Time.deltaTime * speedMovement);
						buttonGameObject.transform.localPosition = Vector2.Lerp (buttonGameObject.transform.localPosition, new Vector2 (buttonGameObject.transform.localPosition.x, -593f), Time.deltaTime * speedMovement);

						// The slide-out finishes only when both objects are within 0.1 of their
						// targets. At that point they snap into place, the scoreboard is reopened
						// and the credits UI is hidden.
						if (tableGameObject.transform.localPosition.y >= 719.9f) {
							if (buttonGameObject.transform.localPosition.y <= -592.9f) {
								tableGameObject.transform.localPosition = new Vector2 (tableGameObject.transform.localPosition.x, 720f);
								buttonGameObject.transform.localPosition = new Vector2 (buttonGameObject.transform.localPosition.x, -593f);
								libInfoGame.ActiveCredits = false;
								Credits_Event.OpenScoreboard ();
								ObjectActive (false);
							}
						}
					}
				}
			}
		}
	}

	void Funkce_Scaling () {
		if (buttonGameObject.activeInHierarchy) {
			// The targets 0.9 and 1.3 lie beyond the switch points 1 and 1.25, because easing
			// never reaches its target. As a result the scale swings between about 1 and 1.25.
			if (isScaling_Click) {
				buttonGameObject.transform.localScale = Vector2.Lerp (buttonGameObject.transform.localScale, new Vector2 (0.9f, 0.9f), Time.deltaTime * speedScaling);
				if (buttonGameObject.transform.localScale.x <= 1f) {
					isScaling_Click = false;
				}
			} else {
				buttonGameObject.transform.localScale = Vector2.Lerp (buttonGameObject.transform.localScale, new Vector2 (1.3f, 1.3f), Time.deltaTime * speedScaling);
				if (buttonGameObject.transform.localScale.x >= 1.25f) {
					isScaling_Click = true;
				}
			}
		}
	}

	/// <summary>
	/// Button handler; the slide-out starts on the next Update.
	/// </summary>
	public void CreditsClick () {
		isMovement = false;
	}
}
