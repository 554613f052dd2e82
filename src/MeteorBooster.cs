/*
 * A counted, saved meteor power-up that the player arms with Click and then fires by tapping the
 * map. Click toggles aiming: it restarts or stops the twAlpha tween and switches the @PolyNav2D
 * polygon collider on or off. While armed, Update waits for a click that is not over UI and
 * raycasts layer 4 at that point. Unless the hit is tagged mudboard, it spawns the prefab five
 * units above the hit, disarms, spends one charge and saves the count under the "Meteor" key. In
 * PVP the object hides itself.
 */
using UnityEngine;

public class MeteorBooster : MonoBehaviour {

    bool isSelected = false;

    public UnityEngine.UI.Button button;
    public TweenScale twAlpha;

    public GameObject prefab;

    public UnityEngine.UI.Text countText;

    int count = 0;

    bool touch;

	// Use this for initialization
	void Start () {
		if (WorldController.isPVP) {
			gameObject.SetActive(false);
		}
		count = PlayerPrefs.GetInt("Meteor", 0);
        countText.text = count + "";
	}
	
	// Update is called once per frame
	void Update () {
        // The button stays non-interactable while no charges remain.
        button.interactable = count > 0;
		if (!isSelected) {
			return;
		}
		// Touch 0 is read only while a finger is down; else the mouse pointer (-1) is checked.
		touch = UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject (Input.touchCount > 0 ? Input.GetTouch (0).fingerId : -1);
		
		if (!touch) {
			if (Input.GetMouseButtonDown (0)) {

				RaycastHit2D hit;
				// A ray with zero direction only tests the point under the cursor, and the mask
				// limits it to layer 4.
				hit = Physics2D.Raycast (Camera.main.ScreenToWorldPoint (Input.mousePosition), Vector2.zero, Mathf.Infinity, 1<<4);
				if (hit.transform == null)
					return;
				if (hit.collider.gameObject.tag == "mudboard") {
					Debug.Log ("Mudboard is");
					return;
				}
				Instantiate (prefab, hit.point + Vector2.up * 5, Quaternion.identity);
				isSelected = false;
				twAlpha.ResetToBeginning();
				twAlpha.enabled = false;
				GameObject.Find("@PolyNav2D").GetComponent<PolygonCollider2D>().enabled = false;
				count--;
                countText.text = count + "";
				PlayerPrefs.SetInt("Meteor",count);
				Debug.Log ("Blaaaaaast");
			}
		}
	}

	public void Click () {
		if (!isSelected) {
			isSelected = true;
			twAlpha.ResetToBeginning();
			twAlpha.PlayForward();
			GameObject.Find("@PolyNav2D").GetComponent<PolygonCollider2D>().enabled = true;
		} else {
			isSelected = false;
			twAlpha.ResetToBeginning();
			twAlpha.enabled = false;
			GameObject.Find("@PolyNav2D").GetComponent<PolygonCollider2D>().enabled = false;
		}
	}
}
