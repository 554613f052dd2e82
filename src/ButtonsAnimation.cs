/*
 * Keeps the last woken instance in a static field and plays MoveOut on its Animator.
 */
using UnityEngine;

public class ButtonsAnimation : MonoBehaviour {

	public static ButtonsAnimation instance;

	void Awake () {
		instance = this;
	}

	public void MoveOut () {
		GetComponent<Animator>().Play("MoveOut");
	}
}
