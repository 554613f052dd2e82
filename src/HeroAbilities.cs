/*
 * Holds only a static flag, isPowerAttack.
 */
using UnityEngine;

public class HeroAbilities : MonoBehaviour {

	public static bool isPowerAttack;
}
