/*
 * Closes the menu tutorial on tap. It scales UIResources' tutorial down to zero over 0.2 seconds,
 * then deactivates it after the same delay, which clears Tutorials.isTutOpen.
 */
using UnityEngine;
using System.Collections;

public class MenuAnimationScript : MonoBehaviour {

	public static MenuAnimationScript instance;

	void Awake () {
		instance = this;
	}

	// a tap while the tutorial is open closes it
	public void TutClick () {
		if (!Tutorials.isTutOpen) return;
		TweenScale.Begin(UIResources.instance.Tutorials, 0.2f, Vector3.zero);
		StartCoroutine(HideTutorial());
	}

	IEnumerator HideTutorial () {
		yield return new WaitForSeconds(0.2f);
		UIResources.instance.Tutorials.SetActive(false);
	}
}
