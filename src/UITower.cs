/*
 * Shows a tower's saved upgrade level, stored in PlayerPrefs under "Tower" plus id, by activating
 * that entry of levels. It also locks some towers until a stage key is set, and lets Upgrade spend
 * gold to raise and save the level.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITower : MonoBehaviour {

	public int id;
	public GameObject[] levels;
	public Text priceLabel;
	public Button upgrade;
	public Image back;
	public Sprite lockBack;
	public GameObject panel;
	public GameObject panelTower;

	/// <summary>
	/// Ranges from 0 to 3, so levels needs at least four entries.
	/// </summary>
	private int level;

	void OnEnable(){
		level = PlayerPrefs.GetInt ("Tower"+id, 0);
		levels[level].SetActive(true);

		// Each key is one below the stage number in its message, as with "Level2" for Level 3; a
		// missing key reads 0 and keeps the tower locked.
		if (id == 1 && PlayerPrefs.GetInt("Level2") == 0) {
			back.sprite = lockBack;
			upgrade.interactable = false;
			priceLabel.text = "Unlock at Level 3";
		}
		else
		if (id == 2 && PlayerPrefs.GetInt("Level4") == 0) {
			back.sprite = lockBack;
			upgrade.interactable = false;
			priceLabel.text = "Unlock at Level 5";
		}
		else
		if (id == 3 && PlayerPrefs.GetInt("Level9") == 0) {
			back.sprite = lockBack;
			upgrade.interactable = false;
			priceLabel.text = "Unlock at Level 10";
		}
		else
		if (id == 5 && PlayerPrefs.GetInt("Level12") == 0) {
			back.sprite = lockBack;
			upgrade.interactable = false;
			priceLabel.text = "Unlock at Level 13";
		}
		else{
		upgrade.interactable = level < 3;
		// The price is 200 × (level + 2): 400 at level 0, 600 at 1, 800 at 2; at level 3 the
		// button is off and the label shows MAX.
		priceLabel.text = upgrade.interactable ? "" + (200 * (level + 2)) : "MAX";
		}
		upgrade.transform.GetChild(1).GetComponent<Image>().enabled = upgrade.interactable;
	}
	
	public void Upgrade(){
		// When gold is short, swaps the tower panel for panel and leaves the level unchanged.
		if(UIResources.instance.Gold < 200 * (level + 2)){
			panelTower.SetActive(false);
			panel.SetActive(true);
			return;
		}
		UIResources.instance.Gold -= 200 * (level + 2);
		levels[level].SetActive(false);
		level++;
		PlayerPrefs.SetInt ("Tower"+id, level);
		levels[level].SetActive(true);
		upgrade.interactable = level < 3;
		priceLabel.text = upgrade.interactable ? "" + (200 * (level + 2)) : "MAX";
		upgrade.transform.GetChild(1).GetComponent<Image>().enabled = upgrade.interactable;
	}
}
