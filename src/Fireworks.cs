/*
 * Plays a fireworks particle system when Score_Event.fireworkActive fires, and sets
 * FireworksActive. A shatter sound starts at once and is stopped after 0.4 seconds. An explosion
 * sound plays on each frame whose particle count is lower than the frame before. The run ends when
 * the system's time reaches its duration. The inspector value activeFiroworksMaxScore is handed to
 * lib_Fireworks.
 */
using UnityEngine;

public class Fireworks : MonoBehaviour {
	public int activeFiroworksMaxScore;
	public static int activeFiroworksMaxScore_Static;
	//-----------------------------------------------------
	// Vedlejsi promenne
	//-----------------------------------------------------
	private ParticleSystem fireworksParticleSystem;
	private bool activeFireworksStop;
	private bool isStart;
	private int numberParticlesFireworks;
	private float timeShatterStop;
	//-----------------------------------------------------
	// Knihovny
	//-----------------------------------------------------
	lib_InfoGame libInfoGame;
	lib_Sounds libSounds;
	lib_Fireworks libFireworks;

	void Start () {
		Funkce_VedlejsiSestava ();
	}

	void OnDestroy () {
		// isStart is set only after subscribing, so unsubscribing and Restart run only for an
		// instance whose setup ran.
		if (isStart) {
			Score_Event.fireworkActive -= new Event_FireworkActive (Fireworks_Active);
			libFireworks.Restart ();
			isStart = false;
		}
	}

	void Update () {
		Fireworks_Update ();
	}

	void Funkce_VedlejsiSestava () {
		libInfoGame = new lib_InfoGame ();
		libSounds = new lib_Sounds ();
		libFireworks = new lib_Fireworks ();
		fireworksParticleSystem = gameObject.GetComponent<ParticleSystem> ();
		Score_Event.fireworkActive += new Event_FireworkActive (Fireworks_Active);
		libFireworks.ActiveFireworksMaxScore = activeFiroworksMaxScore;
		isStart = true;
	}

	void Fireworks_Active () {
		libInfoGame.FireworksActive = true;
		fireworksParticleSystem.Play ();
		libSounds.Fireworks_ShatterPlay (true);
	}

	void Fireworks_Update () {
		if (libInfoGame.FireworksActive) {
			if (!activeFireworksStop) {
				timeShatterStop += Time.deltaTime;
				if (timeShatterStop >= 0.4f) {
					
					libSounds.Fireworks_ShatterPlay (false);
					timeShatterStop = 0f;
					// Keeps the timer from running again until this activation ends; the flag is
					// reset at 406.
					activeFireworksStop = true;
				}
			}

			int particlsCount = fireworksParticleSystem.particleCount;
			// A drop since the last frame, for example from 40 to 12 particles, plays an
			// explosion. The stored count starts at 0, so the first frame never plays one.
			if (particlsCount < numberParticlesFireworks) {
				libSounds.Fireworks_ExplodesionPlay ();
			}
			numberParticlesFireworks = particlsCount;

			if (fireworksParticleSystem.time >= fireworksParticleSystem.duration) {
				libInfoGame.FireworksActive = false;
				activeFireworksStop = false;
			}
		}
	}
}
