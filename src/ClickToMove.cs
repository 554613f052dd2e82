/*
 * Moves the hero to a tapped point on the battlefield and, in an online duel, sends that point to
 * the opponent. PVPMove also serves moves that come from elsewhere. isHeroMove stays true from the
 * start of a move until arrival or destruction.
 */
using UnityEngine;

public class ClickToMove : MonoBehaviour {

	public static bool isHeroMove;
	Transform towerBuilder;
	Transform towerInfo;
	bool menuOpen;

	void Awake () {
		// Both menus must already exist, because Find returns null when they are missing and
		// reading transform would then throw.
		towerBuilder = GameObject.Find("TowerBuilder(Clone)").transform;
		towerInfo = GameObject.Find("TowerInfo(Clone)").transform;
	}

	void Update () {
		// a tap that a tower builder or tower menu serves does not move the hero
		bool wasMenuOpen = menuOpen;
		menuOpen = towerBuilder.localScale != Vector3.zero || towerInfo.localScale != Vector3.zero;
		HeroController hero = GetComponent<HeroController>();
		// wasMenuOpen uses the previous frame's scales, so a tap made while a menu was open does
		// not move the hero.
		if (hero != HeroController.instance || hero.isDead || !Input.GetMouseButtonDown(0) || wasMenuOpen) return;
		if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject(Input.touchCount > 0 ? Input.GetTouch(0).fingerId : -1)) return;

		// a tap on the battlefield
		RaycastHit hit;
		// Layer mask 1 hits only layer 0, and only a hit on a collider with MapInput counts.
		if (!Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 300, 1) || hit.collider.GetComponent<MapInput>() == null) return;
		PVPMove(hit.point);
		if (WorldController.isPVP && WorldController.isOnline) {
			PVPState.instance.SendMoveToOpponent(hit.point);
		}
	}

	public void PVPMove (Vector3 position) {
		isHeroMove = true;
		GetComponent<HeroController>().Move();
		GetComponent<PolyNavAgent>().SetDestination(position, OnArrived);
	}

	void OnArrived (bool reached) {
		isHeroMove = false;
		GetComponent<HeroController>().Idle();
	}

	void OnDestroy () {
		isHeroMove = false;
	}
}
