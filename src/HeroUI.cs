/*
 * Runs the hero selection panel, where heroes are bought with crystals and chosen, and their owned
 * and selected state is kept in PlayerPrefs. Each button is named by its hero index, and that
 * index keys both PlayerPrefs ("Hero<n>" set to 1 means owned) and the prices array. Children 0, 1
 * and 2 of a button show the available, selected and locked looks. Open rebuilds every button's
 * look from the saved state, and SelectHero changes the state and updates only the affected
 * buttons.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class HeroUI : MonoBehaviour
{
	/// <summary>
	/// Index of the chosen hero, shared statically and saved as SelectedHero.
	/// </summary>
	public static int selectedHero;
	public static int pvpHero;
	public GameObject[] buttons;
	public int[] prices;
	public GameObject panel;

	public void SelectHero(GameObject button)
	{
		// Owned heroes are selected without cost. A button name that is not a number makes
		// int.Parse throw.
		if (PlayerPrefs.GetInt("Hero" + button.name) == 1)
		{
			GameSoundController.instance.PlayButton();
			selectedHero = int.Parse(button.name);

			// The old selection is read before SelectedHero is overwritten, so this loop turns the
			// previously selected button back to available.
			foreach (GameObject b in buttons)
			{
				if (PlayerPrefs.GetInt("SelectedHero") == int.Parse(b.name))
				{
					b.transform.GetChild(0).gameObject.SetActive(true); /*AVAILABLE*/
					b.transform.GetChild(1).gameObject.SetActive(false); /*SELECTED*/
					b.transform.GetChild(2).gameObject.SetActive(false); /*LOCKED*/
				}
			}
			PlayerPrefs.SetInt("SelectedHero", selectedHero);
			Debug.Log ("Hero Seleted is : " + selectedHero);
			button.transform.GetChild(0).gameObject.SetActive(false);
			button.transform.GetChild(1).gameObject.SetActive(true);
			button.transform.GetChild(2).gameObject.SetActive(false);
		}
		else if (UIResources.instance.Crystal >= prices[int.Parse(button.name)])
		{
				// The purchase both buys and selects the hero in one click.
				UIResources.instance.Crystal -= prices[int.Parse(button.name)];
				PlayerPrefs.SetInt("Hero" + button.name, 1);

				button.transform.GetChild(0).gameObject.SetActive(false);
				button.transform.GetChild(1).gameObject.SetActive(true);
				button.transform.GetChild(2).gameObject.SetActive(false);
				GameSoundController.instance.PlayButton();
				selectedHero = int.Parse(button.name);
				Debug.Log(button.name + " purchased for " + prices[int.Parse(button.name)]);
				foreach (GameObject b in buttons)
				{
					if (PlayerPrefs.GetInt("SelectedHero") == int.Parse(b.name))
					{
						b.transform.GetChild(0).gameObject.SetActive(true); /*AVAILABLE*/
						b.transform.GetChild(1).gameObject.SetActive(false); /*SELECTED*/
						b.transform.GetChild(2).gameObject.SetActive(false); /*LOCKED*/
					}
				} 
				PlayerPrefs.SetInt("SelectedHero", selectedHero);
		} else
		{
			// With too few crystals, this panel is hidden and the other panel is shown.
			panel.SetActive(true);
				this.gameObject.SetActive(false);
		}
	}

		/// <summary>
		/// Closes the panel after a 0.3 second delay.
		/// </summary>
		private IEnumerator wait()
		{
			yield return new WaitForSeconds(0.3f);
			Close();
		}

	public void Open()
	{
		MenuAnimationScript.instance.TutClick ();
		if (Tutorials.isTutOpen) return;
		GameSoundController.instance.PlayButton();
		this.gameObject.SetActive(true);
		// Hero 0 is always marked owned. A missing SelectedHero reads as 0, so on a first open
		// hero 0 shows as selected.
		PlayerPrefs.SetInt("Hero0", 1);
		foreach (GameObject b in buttons)
		{
			if (PlayerPrefs.GetInt("Hero" + b.name) == 1)
			{
				if (PlayerPrefs.GetInt("SelectedHero") == int.Parse(b.name))
				{
					b.transform.GetChild(0).gameObject.SetActive(false); /*AVAILABLE*/
					b.transform.GetChild(1).gameObject.SetActive(true); /*SELECTED*/
					b.transform.GetChild(2).gameObject.SetActive(false); /*LOCKED*/
				}
				else
				{
					b.transform.GetChild(0).gameObject.SetActive(true); /*AVAILABLE*/
					b.transform.GetChild(1).gameObject.SetActive(false); /*SELECTED*/
					b.transform.GetChild(2).gameObject.SetActive(false); /*LOCKED*/
				}
			}
			else
			{
				b.transform.GetChild(0).gameObject.SetActive(false); /*AVAILABLE*/
				b.transform.GetChild(1).gameObject.SetActive(false); /*SELECTED*/
				b.transform.GetChild(2).gameObject.SetActive(true);  /*LOCKED*/

				// Locked buttons show their price from the prices array at the button's index.
				b.transform.GetChild(2).gameObject.GetComponentInChildren<Text>().text = "" + prices[int.Parse(b.name)];
			}
		}

		Debug.Log ("I am in Open");
	}

	public void Close()
	{
		GameSoundController.instance.PlayButton();
		this.gameObject.SetActive(false);
	}
}
