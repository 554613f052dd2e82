/*
 * Fills the end-of-round panel in Awake from WorldController state: the result banner, gold and
 * crystal rewards added to UIResources, stars from remaining lives, and the selected hero's
 * picture. The buttons then go to the next stage, replay, or back to PvP matchmaking, and for
 * normal stages each one checks mana first.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIVictory : MonoBehaviour {
	public Image[] stars;
	public Text coins;
	public Text crystals;
	public Image hero;

	public GameObject isLose;
	public GameObject isWin;

	public Sprite[] heroes;
	public FindMatch pvp;
	public GameObject panel;
	public GameObject buttonsArea;
	public GameObject next;

	private int winCrystals;
	private int winGold;
	private bool winStatus;

	public void Awake () {
		// A panel opened from the pause menu clears both pause flags and closes without rewards.
		if(UIPause.fromPause){
			UIPause.fromPause = false;
			UIPause.isPause = false;
			Close();
			return;}
		if(WorldController.isLose || WorldInput.level == 29 || WorldController.isPVP){
			next.SetActive(false);
			buttonsArea.transform.localPosition = new Vector3(150f,-444,0);
		}
		else{			
			buttonsArea.transform.localPosition = new Vector3(0,-444,0);
		}
		// Zero lives without the loss flag closes the panel with no rewards.
		if(WorldController.lives == 0 && !WorldController.isLose){
			WorldController.isPVP = false;
			Close();
			return;}



		// For example, 15 lives on level 4 gives (15 + 5) / 3 = 6 crystals by integer division,
		// and 15 × (10 + 5) = 225 gold.
		winCrystals = WorldController.lives + (WorldInput.level + 1);
		winCrystals = winCrystals/3;

		winGold = WorldController.lives * (10 + WorldInput.level + 1);

		Debug.Log ("Win Status : " + WorldController.isLose);

		if(WorldController.isLose){
			isLose.SetActive(true);
		} else {
			isWin.SetActive(true);
		}

		// A loss gives 0 and a win gives the computed amount; PvP picks the same values either
		// way.
		coins.text = WorldController.isLose? WorldController.isPVP?"0":"0" : WorldController.isPVP? winGold + "" : winGold + "";
		crystals.text = WorldController.isLose? WorldController.isPVP?"0":"0" : WorldController.isPVP? winCrystals + "" : winCrystals + "";

		UIResources.instance.Gold += WorldController.isLose? WorldController.isPVP?0:0 : WorldController.isPVP? winGold  : winGold ;
		UIResources.instance.Crystal += WorldController.isLose? WorldController.isPVP?0:0 : WorldController.isPVP? winCrystals : winCrystals;

		// One star above 0 lives, two above 10, three only at exactly 20.
		stars[0].enabled = WorldController.lives > 0;
		stars[1].enabled = WorldController.lives > 10;
		stars[2].enabled = WorldController.lives == 20;

		hero.sprite = heroes[HeroUI.selectedHero];
		hero.SetNativeSize();
		hero.transform.localScale = Vector3.one * .5f;

		// Keeps the result for LoadNext, because isLose is cleared next for the following round.
		winStatus = WorldController.isLose;

		WorldController.isLose = false;
	}

	public void LoadNext(){
		if(winStatus){
			WorldController.isPVP = false;
			GameSoundController.instance.PlayButton ();
			this.gameObject.SetActive (false);
			return;}
		// Costs 10 + level + 1 mana, so 15 on level 4; the cost is checked against
		// UIResources.Mana and taken through EnergyController.
		int mana = 10 + WorldInput.level + 1;
		if(WorldController.isPVP){
			WorldController.isPVP = false;
			pvp.OpenPvP();
			this.gameObject.SetActive(false);
			return;
		}
		GameSoundController.instance.PlayButton ();
		if(UIResources.instance.Mana < mana){
			panel.SetActive(true);
			Close();
			return;
		}
		// WorldInput.level is static, so the raised value remains when scene 1 loads.
		WorldInput.level++;
		EnergyController.instance.SubtractEnergy(mana);

		Application.LoadLevel (1);
	}

	public void LoadReplay() {
		int mana = 10 + WorldInput.level + 1;
		if(WorldController.isPVP){
			WorldController.isPVP = false;
			pvp.OpenPvP();
			this.gameObject.SetActive(false);
			return;
		}
		GameSoundController.instance.PlayButton ();
		if(UIResources.instance.Mana < mana){
			panel.SetActive(true);
			Close();
			return;
		}
		EnergyController.instance.SubtractEnergy(mana);
		Resources.UnloadUnusedAssets ();
		Application.LoadLevel (1);
	}

	public void Close(){
		WorldController.isPVP = false;
		GameSoundController.instance.PlayButton ();
		this.gameObject.SetActive (false);
	}
}
