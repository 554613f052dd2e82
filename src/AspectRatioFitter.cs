/*
 * On start, scales the object to 0.65 and sets the main camera's orthographic size from the
 * sprite's width and the screen's aspect ratio.
 */
using UnityEngine;

public class AspectRatioFitter : MonoBehaviour {

	// Use this for initialization
	void Start () {
		ResizeSpriteToScreen();
	}

	void ResizeSpriteToScreen()
	{
		var sr = GetComponent<SpriteRenderer>();
		if (sr == null)
			return;

		transform.localScale = Vector3.one * .65f;

		var width = sr.sprite.bounds.size.x;
		var worldScreenHeight = Camera.main.orthographicSize * 2f;
		var worldScreenWidth = worldScreenHeight / Screen.height * Screen.width;

		var targetWidth = .65f;
		// Equals 0.65 × sprite width ÷ visible world width; a sprite 10 wide in a 20-unit view
		// gives 0.325, so the camera size becomes 1.625.
		var widthScale = targetWidth / (worldScreenWidth / width);

		Camera.main.orthographicSize = (5) * widthScale;
	}
}
