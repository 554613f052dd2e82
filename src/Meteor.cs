/*
 * Drops a meteor 5 units straight down, then explodes and deals 1000 damage to each enemy within 3
 * units.
 */
using UnityEngine;

public class Meteor : MonoBehaviour 
{
	public GameObject explosion;

	private Vector3 position;

	private void Awake()
	{
		position = transform.position - Vector3.up * 5;
	}

	private void Update()
	{
		transform.position = Vector3.MoveTowards(transform.position, position, Time.deltaTime * 10);
		// MoveTowards lands exactly on the target, so this test succeeds. At 10 units per second,
		// the fall takes 0.5 seconds.
		if (transform.position == position)
		{
			Instantiate(explosion, transform.position, Quaternion.identity);
			for (int i = 0; i < Enemy.enemies.Count; i++)
			{
				if (Enemy.enemies[i] == null)
					continue;
				if (Vector3.Distance(Enemy.enemies[i].transform.position, transform.position) > 3)
					continue;
				Enemy.enemies[i].Hit(1000);
			}
			Destroy(gameObject);
		}
	}
}
