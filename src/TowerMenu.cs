/*
 * Handles one button of a tower's popup menu, either upgrade or sell depending on isUpgrade. Init
 * must run first to bind the tower and decide whether the button is available. A click then
 * charges or refunds gold and changes the tower. In online PVP it mirrors the change to the
 * opponent. Finally it resets the tower info popup's scale tween.
 */
using UnityEngine;

public class TowerMenu : MonoBehaviour {

	public bool isUpgrade;
	
	public SpriteRenderer button;
	public TextMesh costLabel;

	public Sprite upgradeSprite;
	public Sprite lockSprite;
	
	public Attack tower;
	private bool isAvailable;

	public GameObject CoinsError;

	private bool touch = false;

	// init
	public void Init (Attack tower) {
		// tower
		this.tower = tower;
		
		// available
		if (isUpgrade) {
			// Upgrades are capped by the unlocked level saved for this tower id. For example, a
			// tower at level 1 with a saved 2 can upgrade, but with a saved 1 it is locked.
			isAvailable = tower.level < PlayerPrefs.GetInt("Tower"+tower.id);
			
			// display
			button.sprite = isAvailable ? upgradeSprite : lockSprite;
			costLabel.text = isAvailable ? "Upgrade " + tower.cost[tower.level+1] : string.Empty;
		} else {
			isAvailable = true;
			costLabel.text = "Sell " + tower.spended;
		}
	}

	void OnMouseUp(){
		Debug.Log("Clicking Button in Tower Script");
		// Clicks that land on a UI element are ignored. On mobile the check uses the first touch's
		// finger id.
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			touch = UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject (Input.GetTouch (0).fingerId);
		} else {
			touch = UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject ();
		}
		
		if (touch) {
			Debug.Log ("TouchinG SomethinG in Tower Menu");
			return;
		}

		// can't (upgrade)
		if (!isAvailable) return;
		
		//Sound
		GameSoundController.instance.PlayButton();
		
		// upgrade
		if (isUpgrade) {
		
			// can't up (price)
			if (WorldController.gold < tower.cost[tower.level+1]) 
			{
				// Deactivating first lets the error object restart each time it is shown.
				CoinsError.active = false;
				CoinsError.active = true;
				return;
			}
			
			// price
			WorldController.gold -= tower.cost[tower.level+1];
			// Half of each upgrade price is added to spended, which is the amount a sale refunds.
			tower.spended += (tower.cost[tower.level+1]/2);
			
			// upgrade
			tower.levels[tower.level].SetActive(false);
			tower.level += 1;
			tower.levels[tower.level].SetActive(true);

			// send update to opponent
			if (WorldController.isPVP && WorldController.isOnline)
			{
				// The opponent identifies the tower by its first instantiation data entry, the
				// same key UpdateTower and DeleteTower search for.
				PVPState.instance.SendUpgradeToOpponent(PVPState.selectedObj.GetComponent<PhotonView>().instantiationData[0] + "");
			}
		}
		
        // destroy
		else {
			Debug.Log("Im in else");
			
			WorldController.gold += tower.spended;
			tower.GetComponent<Tower>().flag.SetActive(true);

			// send update to opponent
			if (WorldController.isPVP && WorldController.isOnline)
			{
				//Pack
				PVPState.instance.SendDeleteToOpponent(PVPState.selectedObj.GetComponent<PhotonView>().instantiationData[0] + "");
			}
			
			Destroy(tower.gameObject);
		}
		
		//deleting the tower info
		GameObject.Find("TowerInfo(Clone)").GetComponent<TweenScale>().ResetToBeginning();
	}
}
