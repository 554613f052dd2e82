/*
 * Mirrors its own enabled state in a static flag; the most recent enable or disable wins.
 */
using UnityEngine;

public class Tutorials : MonoBehaviour {

	public static bool isTutOpen;

	void OnEnable () {
		isTutOpen = true;
	}

	void OnDisable () {
		isTutOpen = false;
	}
}
