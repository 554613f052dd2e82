/*
 * A pause menu that freezes play by setting the time scale to 0 and restores it when resuming or
 * leaving. It also stores the sound toggle. It charges energy for replaying the level, using an
 * energy value read once in Start.
 */
using UnityEngine;
using UnityEngine.UI;


public class UIPause : MonoBehaviour {

	public Toggle toggle;
	
	public GameObject panel;

	private int energy;
	public static bool isPause;
	public GameObject exitPanel;

	void Awake () {
		fromPause = false;
		isPause = true;
		
		// sound
		toggle.isOn = PlayerPrefs.GetInt("isSound", 0) == 0 ? false : true;
	}

	void Start () {
		energy = EnergyController.instance.GetEnergy();
	}
	
	// public
	public void LoadHome () {
		fromPause = true;
		GameSoundController.instance.PlayButton();
		// Time scale survives scene loads, so it is reset to 1 before scene 0 loads, or the menu
		// would start frozen.
		Time.timeScale = 1;
		Resources.UnloadUnusedAssets();
		Application.LoadLevel(0);
	}
	
	public void Back () {
		Debug.Log("Back Button is called !!");
		GameSoundController.instance.PlayButton();
		gameObject.SetActive(false);
		
		// active
		isPause = false;
		Time.timeScale = 1;
	}

	public void OnMute (bool isSound) {
		// sets
		PlayerPrefs.SetInt("isSound", isSound ? 1 : 0);
		// A saved 1 means silent, matching the volume rule UIResources applies at startup.
		AudioListener.volume = isSound ? 0 : 1;
	}

	public void Open () {
		GameSoundController.instance.PlayButton();
		// In PVP the game is not paused; only the exit panel opens.
		if (WorldController.isPVP) {
			exitPanel.SetActive(true);
			return;
		}
		gameObject.SetActive(true);
		
		// active
		isPause = true;
		Time.timeScale = 0;
	}
	
	public void Restart(){
		Debug.Log("Restart is Calling");
	}

	public static bool fromPause = false;

	public void LoadReplay () {
		// level cost
		int price = 10 + (WorldInput.level + 1);
		GameSoundController.instance.PlayButton();
		
		// error
		if (energy < price) {
			panel.SetActive(true);
			return;
		}
		
		// sub
		Debug.Log("Mana Before : " + UIResources.instance.Mana);
		Debug.Log("Energy Before : " + energy);
		EnergyController.instance.SubtractEnergy(price);
		energy -= price;
		Debug.Log("Energy Before : " + energy);
		
		// next
		gameObject.SetActive(false);
		isPause = false;
		Application.LoadLevel(1);
	}
}
