/*
 * A tower whose shot is a particle burst rather than a projectile. It also has network handlers
 * that replay an opponent's upgrade or sale. Each handler finds the tower whose first
 * instantiation data entry matches the name and acts on the first match only.
 */
using UnityEngine;
using System.Collections;

public class Tower3 : Attack {

	// shoot
	public override IEnumerator Shoot (Enemy target) {
		// rotation
		RotateToTarget(target);
		
		// particles
		ammo.SetActive(false);
		// Turning the effect off and on restarts it for each shot. The damage lands 0.5 s later,
		// and only if the target still exists.
		ammo.SetActive(true);
		
		// wait
		yield return new WaitForSeconds(0.5f);
				
		// particles
		ammo.SetActive(false);
		
		// damage target
		if (target != null) {
			target.Hit(damage[level]);
		}
	}

	// update tower
	[PunRPC] void UpdateTower (string towerName, PhotonMessageInfo info) {
		// all towers
		PhotonView[] towers = FindObjectsOfType<PhotonView>();
		
		foreach (PhotonView obj in towers) {			
			if (towerName == obj.instantiationData[0] + "") {
				// get tower
				Attack tower = obj.GetComponent<Attack>();
				
				// price
				tower.spended += (tower.cost[tower.level+1]/2);
				
				// upgrade
				tower.levels[tower.level].SetActive(false);
				// An upgrade hides the current level object and shows the next one, just as a
				// local upgrade does.
				tower.level += 1;
				tower.levels[tower.level].SetActive(true);
				break;
			}
		}
	}
	
	// destroy tower
	[PunRPC] void DeleteTower (string towerName, PhotonMessageInfo info) {
		// all towers
		PhotonView[] towers = FindObjectsOfType<PhotonView>();
		
		foreach (PhotonView obj in towers) {			
			if (towerName == obj.instantiationData[0] + "") {
				// delete
				Destroy(obj.gameObject);
				break;
			}
		}
	}
}
