/*
 * A tower's firing loop. Each frame, once the cooldown has passed, it picks the first enemy on its
 * own layer within range from Enemy.enemies, restarts the cooldown and runs Shoot. Shoot faces the
 * target and launches a copy of the ammo prefab carrying the damage for the current upgrade level.
 */
using UnityEngine;
using System.Collections;

public class Attack : MonoBehaviour {

	public int id;
	public int level;
	public GameObject[] levels;
	public int[] cost;
	public float[] damage;
	public float range;
	public float fireRate;
	public GameObject ammo;

	[HideInInspector]
	public int spended;

	private float fireTimer;

	void Update () {
		// fireTimer holds the earliest time of the next shot, and fireRate is the number of
		// seconds between shots.
		if (fireTimer > Time.timeSinceLevelLoad) return;

		// first enemy of this layer in range
		foreach (Enemy enemy in Enemy.enemies) {
			if (enemy == null || enemy.gameObject.layer != gameObject.layer) continue;
			if (Vector3.Distance(enemy.transform.position, transform.position) > range) continue;
			fireTimer = Time.timeSinceLevelLoad + fireRate;
			StartCoroutine(Shoot(enemy));
			return;
		}
	}

	public void RotateToTarget (Enemy target) {
		if (target.transform.position.x > transform.position.x) {
			transform.localScale = new Vector3(1f, 1f, 1f);
		} else {
			transform.localScale = new Vector3(-1f, 1f, 1f);
		}
	}

	// shoot
	public virtual IEnumerator Shoot (Enemy target) {
		RotateToTarget(target);
		Ammo shot = ((GameObject)Instantiate(ammo, transform.position, Quaternion.identity)).GetComponent<Ammo>();
		shot.target = target;
		// level indexes the damage array, so it must stay between 0 and 3 for the four-entry
		// arrays that Scenes builds.
		shot.damage = damage[level];
		yield break;
	}
}
