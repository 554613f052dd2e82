/*
 * Each instance is one level button on the map scene. Awake hides the button unless its level is
 * unlocked in PlayerPrefs, marks the highest reached level red, and raises the static maxLevel. A
 * tap that is not over UI checks energy, starts the menu animations, and after 1.5 seconds calls
 * LoadLevel. LoadLevel rechecks open panels and energy, spends the cost, and 5 seconds later loads
 * scene 1 with the static level already set.
 */
using UnityEngine;
using System.Collections;

public class WorldInput : MonoBehaviour {

	public static bool onScreen = false;
	public static int maxLevel = 0;
	public int _level = 0;

	public static int level = 0;

	public GameObject white;
	public GameObject red;

	bool isOpen = false;

	public GameObject panel;
	public GameObject preloader;
	public GameObject loader;
	public GameObject lockPanel;

	int manaCount;


	public Camera mainCamera;
	TextMesh secondText;

	bool pending = false;

	void Awake () {
		pending = false;
		onScreen = true;
		if (_level == 0) {
			// Level 0 counts as unlocked by default; every other level needs its Level<n> key to
			// be 1 or more.
			isOpen = PlayerPrefs.GetInt ("Level" + _level, 1) >= 1 ? true : false;
		} else {			
			isOpen = PlayerPrefs.GetInt ("Level" + _level, 0) >= 1 ? true : false;
		}
		if (!isOpen) {
			gameObject.SetActive (false);
			return;
		}
		int max = PlayerPrefs.GetInt ("maxLevel", 0);
		// The button matching the saved maxLevel shows red and the others show white. An open
		// button above the saved value raises it.
		if (max == _level) {
			red.SetActive (true);
		} else {
			white.SetActive (true);
			if (_level > max) {
				PlayerPrefs.SetInt ("maxLevel", _level);
			}
		}
		if (_level > maxLevel) {
			maxLevel = _level;
		}
	}

	void OnMouseUp () {

		bool isTouchedUI = false;


		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			isTouchedUI = UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject (Input.GetTouch (0).fingerId);
		} else {
			isTouchedUI = UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject ();
		}

        Debug.Log ("TouchinGGGG");

		// onScreen is static and shared by every button, so once one starts loading, taps on all
		// the others are ignored.
		if (isTouchedUI || !onScreen) {
			return;
		}

		if (!pending) {
			if (!isOpen) {
				lockPanel.SetActive (true);
				return;
			}
			level = _level;
			// The cost is 11 plus the level index: index 0 costs 11 and index 5 costs 16.
			manaCount = 10 + level + 1;
			if (UIResources.instance.Mana < manaCount) {
				panel.SetActive (true);
				return;
			}
			ButtonsAnimation.instance.MoveOut ();
			MenuAnimationScript.instance.TutClick ();
			onScreen = false;
			StartCoroutine ("LoadNewLevel");
			pending = true;
		} else {
			Debug.Log ("Already Loading Level");
		}
	}


    IEnumerator LoadNewLevel()
    {
        yield return new WaitForSeconds(1.5f);
        LoadLevel();
    }

	/// <summary>
	/// Energy is checked again here because it may have changed during the 1.5-second wait; it is
	/// spent only on this path.
	/// </summary>
	void LoadLevel () {
		if (isOpen) {
			var pendingObjs = GameObject.FindGameObjectsWithTag ("Panel");
			// An active object tagged "Panel" aborts the load with no energy spent; the button is
			// left ready for a new tap.
			if (pendingObjs.Length > 0) {
				pending = false;
				onScreen = true;
				return;
			}
			level = _level;
			manaCount = 10 + level + 1;
			if (UIResources.instance.Mana < manaCount) {
				panel.SetActive (true);
				pending = false;
				onScreen = true;
				return;
			}
			loader.SetActive (true);
			FindObjectOfType<EnergyController> ().SubtractEnergy (manaCount);
			StartCoroutine (PlayGame ());
		} else if (onScreen) {
			lockPanel.SetActive (true);
		} else {
			Debug.Log ("Not On Screen");
		}
	}

	IEnumerator PlayGame () {

		yield return new WaitForSeconds (5f);
		Resources.UnloadUnusedAssets ();
		Application.LoadLevel (1);
		yield return new WaitForSeconds (0.5f);
		loader.SetActive (false);
		Debug.Log ("I am in World");

	}
}
