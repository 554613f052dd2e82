/*
 * A splash projectile. After reaching its position, it damages every live enemy in the static
 * enemies list that passes InRange, then destroys itself.
 */
using UnityEngine;

public class Tower4 : Ammo {

	private float speed = 8;
	
	private void Update () {
		transform.position = Vector3.MoveTowards(transform.position, position, Time.deltaTime*speed);
		
		// turn in target
		Vector3 diff = position - transform.position;
		float rot_z = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
		transform.rotation = Quaternion.AngleAxis(rot_z, Vector3.forward);
		
		// in position
		if (transform.position == position) {					
			// damage area
			for (int i=0; i<Enemy.enemies.Count; i++) {
				// dead
				if (Enemy.enemies[i] == null) continue;
							
				// see
				if (InRange(Enemy.enemies[i])) {
					Enemy.enemies[i].Hit(damage);				
				}
			}
			
			// destroy
			Destroy(gameObject);
		}
		
	}
	
	/// <summary>
	/// Counts an enemy only if it shares this object's layer, lies within 1 unit and is not an air
	/// unit.
	/// </summary>
	public bool InRange (Enemy target) {
		// layer
		if (target.gameObject.layer != gameObject.layer) return false;
		
		// distance
		if (Vector3.Distance(target.transform.position, transform.position) > 1 || target.isAir) return false;
		
		// ok
		return true;
	}
}
