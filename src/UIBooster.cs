/*
 * A shop panel selling meteor and quagmire boosters for gold, at 400 and 200 each. Owned counts
 * live in PlayerPrefs and are shown again whenever the panel is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBooster : MonoBehaviour {
		
	public Text meteorCount;
	public Text quagmireCount;
	public GameObject panel;
	public GameObject mainStore;
	
	private void OnEnable () {
		meteorCount.text = PlayerPrefs.GetInt("Meteor", 0) + "";
		quagmireCount.text = PlayerPrefs.GetInt("Quagmire", 0) + "";
	}
	
	public void BuyMeteor () {
		// resources
		if (UIResources.instance.Gold < 400) {
			mainStore.SetActive(false);
			panel.SetActive(true);
			return;	
		}
		
		// price
		UIResources.instance.Gold -= 400;
		
		// give
		int count = PlayerPrefs.GetInt("Meteor", 0);
		count += 1;
		PlayerPrefs.SetInt("Meteor", count);
		meteorCount.text = count + "";
	}

	public void BuyQuagmire () {
		// resources
		if (UIResources.instance.Gold < 200) {
			mainStore.SetActive(false);
			panel.SetActive(true);
			return;	
		}

		// price
		UIResources.instance.Gold -= 200;
		
		// give
		int count = PlayerPrefs.GetInt("Quagmire", 0);
		count += 1;
		PlayerPrefs.SetInt("Quagmire", count);
		quagmireCount.text = count + "";
	}
}
