/*
 * At stage start, pauses the game and shows the picture, text and title listed for the current
 * stage; OK resumes play and hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIUnlock : MonoBehaviour {
#region Public Properies
	public Text text;
	public Text header;
	public Image image;
	public Sprite[] images;
	public string[] texts;
	public string[] names;
	public int[] levels;
	#endregion 
	#region Public Methods

	void Start(){
		if (WorldController.isPVP) {
			GameObject.Find("Pause").SetActive(false);
		}
		// Duels and stages not listed close the panel at once and never pause the game.
		if (WorldController.isPVP || !Extensions.Contains(levels, WorldInput.level)) {
			gameObject.SetActive(false);
			return;}

		Time.timeScale = 0;

		// images, texts and names run parallel to levels, and the first index holding the stage
		// picks the entry in all three.
		image.sprite = images [System.Array.IndexOf (levels, WorldInput.level)];
		text.text = texts[System.Array.IndexOf (levels, WorldInput.level)];
		header.text = names[System.Array.IndexOf (levels, WorldInput.level)];

		image.SetNativeSize ();

		// Sprites without "preview" in their name are drawn at 1.5 times native size.
		if (image.sprite.name.Contains ("preview") == false)
						image.transform.localScale = Vector3.one * 1.5f;
	}

	public void OK(){
		GameSoundController.instance.PlayButton ();

		Time.timeScale = 1;
		this.gameObject.SetActive (false);
	}

	#endregion
}
