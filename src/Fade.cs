/*
 * Adds a full-screen GUITexture that starts opaque black, and sets DontClick on its lib_InfoGame.
 * While the static isActive is false, it eases the alpha to 0, snaps at 0.01 and clears DontClick.
 * Once isActive is set through lib_Fade.IsActive, it eases back to black, snaps at 0.99 and raises
 * lib_FadeEvent.FadeEnd, after which the alpha stays at 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Fade : MonoBehaviour {
	public static bool isActive { get; set; }
	[Header ("Settings")]
	public Texture texture;
	public float fadeSpeed;
	private GUITexture newGuiTexture;
	lib_InfoGame libInfoGame;

	void Start () {
		Funkce_VedlejsiSestava ();
	}

	void Update () {
		ChangeAlfa ();
	}

	void OnDestroy () {
		// Clears the static flag, so the next Fade instance starts by fading out.
		isActive = false;
	}

	void Funkce_VedlejsiSestava () {
		libInfoGame = new lib_InfoGame ();
		Assembly ();
	}

	void Assembly () {
		newGuiTexture = gameObject.AddComponent<GUITexture> ();
		newGuiTexture.pixelInset = new Rect (0, 0, Screen.width, Screen.height);
		newGuiTexture.texture = texture;
		newGuiTexture.color = Color.black;
		libInfoGame.DontClick = true;
	}
		
	void ChangeAlfa () {
		if (isActive) {
			if (newGuiTexture.color.a < 1f) {
				newGuiTexture.color = Color.Lerp (newGuiTexture.color, Color.black, Time.deltaTime * fadeSpeed);
				if (newGuiTexture.color.a >= 0.99f) {
					newGuiTexture.color = Color.black;
					lib_FadeEvent.FadeEnd ();
				}
			}
		} else {
			if (newGuiTexture.color.a > 0f) {
				newGuiTexture.color = Color.Lerp (newGuiTexture.color, new Color (0, 0, 0, 0), Time.deltaTime * fadeSpeed);
				if (newGuiTexture.color.a <= 0.01f) {
					newGuiTexture.color = new Color (0, 0, 0, 0);
					libInfoGame.DontClick = false;
				}
			}
		}
	}
}
