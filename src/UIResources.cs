/*
 * Holds the player's gold, mana and crystals behind properties that save each change to
 * PlayerPrefs and refresh the matching label. Awake sets the static instance, applies the saved
 * sound setting and loads saved values with defaults of 150, 25 and 75. It also starts the
 * first-run tutorial coroutine.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections;

public class UIResources : MonoBehaviour {
	
	// instance
	public static UIResources instance;
	
	// variables
	private int gold;
	private int mana;
	private int crystal;
	
	// display
	public Text goldLabel;
	public Text manaLabel;
	public Text crystalLabel;
	public GameObject shop;
	public GameObject Tutorials;
	
	// properties
	public int Gold {
		get { return gold; }
		set { 
			// correct value
			if (value < 0) {
				return;
			}
			
			// set
			gold = value;
						
			// display
			PlayerPrefs.SetInt("Gold", gold);
			goldLabel.text = gold + "";
		}
	}
	
	public int Mana {
		get { return mana; }
		set { 
			// correct value
			if (value < 0) {
				// Unaffordable mana opens the shop and keeps the old value.
				shop.SetActive(true);
				return;
			}
			
			// set
			mana = value;
			
			// display
			PlayerPrefs.SetInt("Mana", mana);
			manaLabel.text = mana + "";
		}
	}
	
	public int Crystal {
		get { return crystal; }
		set { 
			// correct value
			if (value < 0) {
				return;
			}
			
			// set
			crystal = value;
			
			// display
			PlayerPrefs.SetInt("Crystal", crystal);
			crystalLabel.text = crystal + "";
		}
	}

	void Awake () {
		// instance
		instance = this;
		
		// sound
		AudioListener.volume = PlayerPrefs.GetInt("isSound", 0) == 0 ? 1 : 0;
		
		// resources
		Gold = PlayerPrefs.GetInt("Gold", 150);
		Crystal = PlayerPrefs.GetInt("Crystal", 25);
		Mana = PlayerPrefs.GetInt("Mana", 75);

		StartCoroutine ("Tutorial");

	}

	IEnumerator Tutorial () {
		int tut = PlayerPrefs.GetInt ("ManTutorial", 0);
		// The tutorial appears only on the first run, 5 s after load. The flag is saved so it
		// never shows again.
		if (tut == 0) {
			yield return new WaitForSeconds (5);
			Tutorials.SetActive (true);
			PlayerPrefs.SetInt("ManTutorial", 1);
		}
	}
}
