/*
 * An enemy walks its lane toward the matching exit, slows down on glue, shoots live heroes in
 * range and pays gold when killed. Every live enemy sits in the static enemies list, added in
 * Awake and removed in OnDestroy; towers scan this list for targets.
 */
using UnityEngine;
using System.Collections.Generic;

public class Enemy : MonoBehaviour {

	public static List<Enemy> enemies = new List<Enemy>();

	public float health;
	public float damage;
	public float range;
	public float fireRate;
	public float speed;
	public int gold;
	public bool isAir;
	public GameObject projectile;
	public float slow;

	[HideInInspector]
	public string level;

	private float fireTimer;
	private bool isDead;

	void Awake () {
		enemies.Add(this);
	}

	void Start () {
		// walk to the exit of this lane
		PolyNavAgent agent = GetComponent<PolyNavAgent>();
		agent.maxSpeed = speed;
		agent.SetDestination(GameObject.Find("Exit" + level).transform.position, OnExit);
	}

	void Update () {
		// a ground enemy on a glue walks at speed times slow
		float factor = 1;
		foreach (Glue glue in FindObjectsOfType<Glue>()) {
			// The glue radius is half the glue sprite's width times its x scale. Air enemies are
			// never slowed.
			if (!isAir && Vector3.Distance(glue.transform.position, transform.position) <= glue.GetComponent<SpriteRenderer>().sprite.bounds.size.x * glue.transform.localScale.x / 2) factor = slow;
		}
		GetComponent<PolyNavAgent>().maxSpeed = speed * factor;

		if (fireTimer > Time.timeSinceLevelLoad) return;

		// shoot the first live hero in range
		foreach (HeroController hero in FindObjectsOfType<HeroController>()) {
			if (hero.isDead || Vector3.Distance(hero.transform.position, transform.position) > range) continue;
			fireTimer = Time.timeSinceLevelLoad + fireRate;
			Ammo ammo = ((GameObject)Instantiate(projectile, transform.position, Quaternion.identity)).GetComponent<Ammo>();
			ammo.hero = hero;
			ammo.damage = damage;
			return;
		}
	}

	void OnExit (bool reached) {
		// Reaching the exit costs one life and removes the enemy without paying gold.
		WorldController.lives -= 1;
		Destroy(gameObject);
	}

	public void Hit (float damage) {
		// isDead stops a second hit before the deferred Destroy from paying gold again.
		if (isDead) return;
		health -= damage;

		// dead
		if (health <= 0) {
			isDead = true;
			WorldController.gold += gold;
			Destroy(gameObject);
		}
	}

	void OnDestroy () {
		enemies.Remove(this);
	}
}
