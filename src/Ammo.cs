/*
 * Start sets the aim point once: the target, one unit up if airborne, else the hero; lacking both
 * a target and a living hero, it destroys itself.
 */
using UnityEngine;

public class Ammo : MonoBehaviour {
	[HideInInspector]
	public Enemy target;
	
	[HideInInspector]
	public HeroController hero;

	[HideInInspector]
	public float damage;
	
	[HideInInspector]
	public Vector3 position;
	
	void Start () {
		if (target == null) {
			if (hero == null || hero.isDead) {
                Destroy (gameObject);
                return;
            }
		}
		position = target == null ? hero.transform.position : target.isAir ? target.transform.position + Vector3.up : target.transform.position;
	}
}
