/*
 * Tapping a placed tower marks it selected for PVPState and moves the TowerInfo menu onto it. Each
 * menu entry then gets this tower's Attack, and the menu's open tween replays from scale zero.
 */
using UnityEngine;

public class Tower : MonoBehaviour {

	[HideInInspector]
	public GameObject flag;

	void OnMouseUp () {
		PVPState.selectedObj = gameObject;

		// move the tower menu onto this tower
		GameObject info = GameObject.Find("TowerInfo(Clone)");
		info.transform.position = transform.position;
		foreach (TowerMenu menu in info.GetComponentsInChildren<TowerMenu>()) {
			menu.Init(GetComponent<Attack>());
		}

		// open
		TweenScale tween = info.GetComponent<TweenScale>();
		tween.ResetToBeginning();
		tween.PlayForward();
	}
}
