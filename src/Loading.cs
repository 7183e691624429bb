/*
 * Animates a loading screen: child 0 is an image and child 1 is a text. While the image is active,
 * both fade in. The image then alternates between two phases. In the fall phase, velocity grows by
 * gravity each frame and the image eases toward its y minus velocity until it drops to -25. In the
 * rise phase, it eases toward 52.5 until it reaches 50. The tilt follows the current velocity.
 */
using UnityEngine;
using UnityEngine.UI;

public class Loading : MonoBehaviour {
	[Header ("Settings")]
	public float speedAlfa;
	public float gravity;
	public float stroke;
	private GameObject loadingImage;
	private bool isGravity;
	private float velocity;

	void Start () {
		Funkce_VedlejsiSestava ();
	}

	void Update () {
		Movement ();
	}

	void Funkce_VedlejsiSestava () {
		loadingImage = gameObject.transform.GetChild (0).gameObject;
		isGravity = true;
	}

	void Movement () {
		if (loadingImage.activeInHierarchy) {
			Image image = loadingImage.GetComponent<Image> ();
			Text text = gameObject.transform.GetChild (1).gameObject.GetComponent<Text> ();

			if (image.color.a < 1f) {
				if (text.color.a < 1f) {
					// Aiming at alpha 1.1 lets the eased value actually pass 1, so the fade-in
					// stops.
					image.color = Color.Lerp (image.color, new Color (1, 1, 1, 1.1f), Time.deltaTime * speedAlfa);
					text.color = Color.Lerp (text.color, new Color (1, 1, 1, 1.1f), Time.deltaTime * speedAlfa);
				}
			}

			if (isGravity) {
				// gravity is both the per-frame velocity increase and the easing speed.
				velocity += gravity;
				float gravityMovement = loadingImage.transform.localPosition.y;
				gravityMovement -= velocity;

				loadingImage.transform.localPosition = Vector2.Lerp (loadingImage.transform.localPosition, new Vector2 (loadingImage.transform.localPosition.x, gravityMovement), Time.deltaTime * gravity);

				if (loadingImage.transform.localPosition.y <= - 25f) {
					velocity = 0;
					isGravity = false;
				}
			} else {
				loadingImage.transform.localPosition = Vector2.Lerp (loadingImage.transform.localPosition, new Vector2 (loadingImage.transform.localPosition.x, 52.5f), Time.deltaTime * stroke);

				if (loadingImage.transform.localPosition.y >= 50f) {
					isGravity = true;
				}
			}

			// The tilt grows with speed in either direction: a velocity of 150 gives a factor of
			// 0.5 and -45 degrees, and 300 or more gives -90 degrees. The rise phase has velocity
			// 0, so the image is level.
			float verticalVelocity = - Mathf.Abs(velocity) / 100f;
			if (verticalVelocity > 0) {
				loadingImage.transform.localRotation = Quaternion.Euler (0, 0, 0);
			} else {
				float rotation = Mathf.Lerp (0, -90, -verticalVelocity / 3f);
				loadingImage.transform.localRotation = Quaternion.Euler (0, 0, rotation);
			}
		}
	}
}
