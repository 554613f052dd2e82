/*
 * Gives other code one shared instance whose energy reads and changes act directly on
 * UIResources.instance.Mana.
 */
using UnityEngine;

/// <summary>
/// Energy is the mana of UIResources.
/// </summary>
public class EnergyController : MonoBehaviour {

	public static EnergyController instance;

	void Awake () {
		// The most recently awakened EnergyController replaces any earlier one here.
		instance = this;
	}

	public int GetEnergy () {
		return UIResources.instance.Mana;
	}

	public void SubtractEnergy (int count) {
		UIResources.instance.Mana -= count;
	}

	public void RestoreEnergy (int count) {
		UIResources.instance.Mana += count;
	}
}
