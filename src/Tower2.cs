/*
 * Flies like the other projectiles, at 8 units per second toward its position. On arrival it
 * damages the target if it still exists, leaves a copy of the glue prefab at the impact point, and
 * destroys itself.
 */
using UnityEngine;

public class Tower2 : Ammo {
	
	public GameObject glue;
	
	private float speed = 8;
	
	private void Update () {
		transform.position = Vector3.MoveTowards(transform.position, position, Time.deltaTime*speed);
		
		// turn in target
		Vector3 diff = position - transform.position;
		float rot_z = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
		transform.rotation = Quaternion.AngleAxis(rot_z, Vector3.forward);
		
		// in position
		if (transform.position == position) {
			// target
			if (target != null) {
				target.Hit(damage);						
			}
			// glue
			Instantiate(glue, transform.position, Quaternion.identity);
			// destroy
			Destroy(gameObject);
		}
		
	}
}
