/*
 * The in-app purchase window. Its buttons start a store purchase whose product id is a resource
 * prefix plus an amount. The result arrives through an event that is subscribed in Awake and
 * removed in OnDestroy. Successful ids are turned into gold, crystals or restored energy.
 */
using UnityEngine;

public class UIInnApp : MonoBehaviour {

	void Awake () {
		// event
		UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFlowFinishedAction;
	}

	void OnDestroy () {
		UM_InAppPurchaseManager.Client.OnPurchaseFinished -= OnPurchaseFlowFinishedAction;
	}

	public void Open () {
		MenuAnimationScript.instance.TutClick();
		// While a tutorial is open, the window stays closed and no button sound plays.
		if (Tutorials.isTutOpen == true) 
		{
			return;
		}
		GameSoundController.instance.PlayButton();
		gameObject.SetActive(true);
	}

	public void Close () {
		GameSoundController.instance.PlayButton();
		gameObject.SetActive(false);
	}	

	public void BuyGold (int count) {
		GameSoundController.instance.PlayButton();
		// For example, BuyGold(1540) requests gold1540. Only ids listed in the result switch grant
		// anything.
		UM_InAppPurchaseManager.Client.Purchase("gold" + count);
	}

	public void BuyMana (int count) {
		GameSoundController.instance.PlayButton();
		UM_InAppPurchaseManager.Client.Purchase("mana" + count);
	}

	public void BuyCrystal (int count) {
		GameSoundController.instance.PlayButton();
		UM_InAppPurchaseManager.Client.Purchase("crystal" + count);
	}
	
	// flow
	private void OnPurchaseFlowFinishedAction(UM_PurchaseResult result) {
		if (result.isSuccess) {
			// Unknown product ids fall through the switch and grant nothing. Mana is added through
			// the scene's EnergyController rather than the Mana property.
			switch (result.product.id) {
				// gold
				case "gold1540": UIResources.instance.Gold += 1540; break;
				case "gold3390": UIResources.instance.Gold += 3390; break;
				case "gold5550": UIResources.instance.Gold += 5550; break;
				case "gold8010": UIResources.instance.Gold += 8010; break;
				case "gold10780": UIResources.instance.Gold += 10780; break;
				
				// mana
				case "mana250": FindObjectOfType<EnergyController>().RestoreEnergy(250); break;
				case "mana500": FindObjectOfType<EnergyController>().RestoreEnergy(500); break;
				
				// crystal
				case "crystal25": UIResources.instance.Crystal += 25; break;
				case "crystal50": UIResources.instance.Crystal += 50; break;
			}
		} else {
			Debug.Log("Product " + result.product.id +" purchase Failed");
		}
	}
}
