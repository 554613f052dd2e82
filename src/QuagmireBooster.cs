using UnityEngine;

public class QuagmireBooster : MonoBehaviour {

	/// <summary>
	/// isSelected is static; Start clears it, so each battle starts not aiming.
	/// </summary>
	public static bool isSelected = false;

	public UnityEngine.UI.Button button;
	public UnityEngine.UI.Text countText;
	public TweenScale twAlpha;
	
    public GameObject prefab;

	bool touch;
	int count = 0;

	// Use this for initialization
	void Start () {
		isSelected = false;
		if (WorldController.isPVP) {
			gameObject.SetActive(false);
		}
		count = PlayerPrefs.GetInt("Quagmire", 0);
        countText.text = count + "";
	}
	
	// Update is called once per frame
	void Update () {
        button.interactable = count > 0;
		if (!isSelected) {
			return;
		}
		// Touch 0 is read only while a finger is down; else the mouse pointer (-1) is checked.
		touch = UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject(Input.touchCount > 0 ? Input.GetTouch(0).fingerId : -1);
		
		if (!touch) {
			if (Input.GetMouseButtonDown(0)) {
				
				RaycastHit2D hit;
				
				hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero, Mathf.Infinity, 1<<4);
				if (hit.transform == null)
					return;
				
				// Unlike the meteor, a hit on the mudboard is accepted here, and the prefab spawns
				// at the exact hit point.
				Instantiate(prefab, hit.point, Quaternion.identity);
				isSelected = false;
				twAlpha.ResetToBeginning();
				twAlpha.enabled = false;

				GameObject.Find("@PolyNav2D").GetComponent<PolygonCollider2D>().enabled = false;
				count--;
                countText.text = count + "";
				// The decremented count is saved immediately, so a used quagmire is gone even if
				// the round is lost.
				PlayerPrefs.SetInt("Quagmire", count);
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
