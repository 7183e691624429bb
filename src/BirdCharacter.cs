/*
 * Drives the player bird. Input, or an autopilot before the start, sets a flap flag in Update, and
 * Move uses it in FixedUpdate to push the Rigidbody2D up and tilt the sprite by vertical speed.
 * Before the start, collisions only bounce the bird. After the start, any collision marks it dead
 * unless godMode is on. While dead, Dead plays the die animation and sound once, waits out a
 * half-second cooldown, then raises BirdCharacter_Event.ScoreBoard once.
 */
using UnityEngine;

public class BirdCharacter : MonoBehaviour {
	//-----------------------------------------------------
	// Promenne
	//-----------------------------------------------------
	[Header ("Settings")]
	public float flapSpeed = 100f;
	public float forwardSpeed = 1f;
	public float depthImpactAI = -0.2f;
	public float turbo = 0.1f;
	[Header ("Other")]
	public bool godMode = false;
	//-----------------------------------------------------
	// Vedlejsi promenne
	//-----------------------------------------------------
	private float deathCooldown;
	/// <summary>
	/// Bridges Update and FixedUpdate, so several presses before one physics step still give a
	/// single flap.
	/// </summary>
	private bool didFlap;
	private bool timeOff_Die;
	private bool depthImpactAI_Active;
	private bool oneActiveFlap;
	private bool oneActiveDieSound;
	//-----------------------------------------------------
	// Knihovny
	//-----------------------------------------------------
	lib_InfoGame libInfoGame;
	lib_Sounds libSounds;

	void Start () {
		Funkce_VedlejsiSestava ();
	}

	void Update () {
		if (!libInfoGame.CharacterDie) {
			// Holds x fixed while alive, so only physics on y moves the bird.
			transform.localPosition = new Vector2 (-0.2f, transform.localPosition.y);
		}

		if (libInfoGame.CharacterDie) {
			Dead ();
		} else {
			InputBird ();
		}

		if (!libInfoGame.StartGame) {
			Bird_AI ();
		}
	}

	void FixedUpdate () {
		Move ();
	}

	void OnCollisionEnter2D (Collision2D collision){
		if (libInfoGame.StartGame) {
			if (godMode) {
				return;
			}

			libInfoGame.CharacterDie = true;
		} else {
			// Before the start, touching anything except the sky collider gives a quarter-strength
			// push up.
			if (collision.gameObject.tag != "Up Collider Sky") {
				GetComponent<Rigidbody2D> ().AddForce (Vector2.up * flapSpeed / 4f);
			}
		}
	}

	void Funkce_VedlejsiSestava () {
		libInfoGame = new lib_InfoGame ();
		libSounds = new lib_Sounds ();
		deathCooldown = 500f * 0.001f;
		libInfoGame.Turbo = turbo;
	}

	void InputBird () {
		if(!libInfoGame.DontClick){
			if (Input.GetKeyDown (KeyCode.Space) || Input.GetMouseButtonDown (0)) {
				if (!libInfoGame.StartGame) {
					libInfoGame.StartGame = true;
				}
				didFlap = true;
			}
		}
	}

	void Move () {
		if (libInfoGame.CharacterDie) return;

		if (didFlap) {
			libSounds.ChangeSound_Click ();
			libSounds.Get_Click.Play ();

			// Only the first flap after the start is tuned: full force if y is at most 0.1 and
			// vertical speed is at most 0.1, otherwise half force; every later flap uses full
			// force.
			if (libInfoGame.StartGame && !oneActiveFlap) {
				if (GetComponent<Rigidbody2D> ().velocity.y <= 0.1f) {
					if (gameObject.transform.localPosition.y <= 0.1f) {
						GetComponent<Rigidbody2D> ().AddForce (Vector2.up * flapSpeed);
					} else {
						GetComponent<Rigidbody2D> ().AddForce (Vector2.up * flapSpeed / 2f);
					}
				} else {
					GetComponent<Rigidbody2D> ().AddForce (Vector2.up * flapSpeed / 2f);
				}
				oneActiveFlap = true;
			} else {
				GetComponent<Rigidbody2D> ().AddForce (Vector2.up * flapSpeed);
			}
			didFlap = false;
		}

		float verticalVelocity = GetComponent<Rigidbody2D> ().velocity.y;
		if (verticalVelocity > 0) {
			transform.rotation = Quaternion.Euler (0, 0, 0);
		} else {
			// Mathf.Lerp clamps its factor, so a vertical speed of -1.5 gives -45 degrees and any
			// speed of -3 or below gives -90 degrees.
			float rotation = Mathf.Lerp (0, -90, -verticalVelocity / 3);
			transform.rotation = Quaternion.Euler (0, 0, rotation);
		}
	}

	void Dead () {
		if (deathCooldown <= 0) {
			if (!timeOff_Die) {
				timeOff_Die = true;
				BirdCharacter_Event.ScoreBoard ();
			}
		} else {
			deathCooldown -= Time.deltaTime;

			if (!oneActiveDieSound) {
				Animator animator = gameObject.GetComponent<Animator> ();
				animator.SetBool ("dieActive", true);
				libSounds.Get_Die.Play ();
				oneActiveDieSound = true;
			}
		}
	}

	void Bird_AI () {
		// Flaps once per dip to depthImpactAI; the bird must rise back above it before the next
		// automatic flap.
		if (transform.localPosition.y <= depthImpactAI) {
			if (!depthImpactAI_Active) {
				didFlap = true;
				depthImpactAI_Active = true;
			}
		} else {
			if (depthImpactAI_Active)
				depthImpactAI_Active = false;
		}
	}
}
