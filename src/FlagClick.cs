/*
 * Opens the tower build menu around a flag the player clicks, and keeps the menu's buttons on
 * screen when the flag is near a screen edge. OnMouseUp first drops clicks that land on UI
 * elements or that happen while time is stopped. It then records the clicked flag in the shared
 * static currentFlag, moves the menu to the flag and replays its scale tween. Finally it picks one
 * of nine fixed layouts from where the flag falls on screen and writes the local position of each
 * menu child.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class FlagClick : MonoBehaviour {

	/// <summary>
	/// Scale tween on the build menu. Its transform is moved onto each clicked flag, and its
	/// children are the buttons placed around it.
	/// </summary>
	private TweenScale towerBuilder;
	/// <summary>
	/// The last flag clicked. It stays set after the menu opens, so other code can see which flag
	/// the build is for.
	/// </summary>
	public static GameObject currentFlag;

	/// <summary>
	/// Radius of the inner ring of buttons in world units. The outer ring uses range * 1.8, which
	/// is 2.16.
	/// </summary>
	private float range = 1.2f;
	private bool  touch;
	private void Awake()
	{
		// An object named exactly TowerBuilder(Clone) must already exist when this component
		// wakes. Otherwise Find returns null and GetComponent throws.
		towerBuilder = GameObject.Find("TowerBuilder(Clone)").GetComponent<TweenScale>();
	}

	private void OnMouseUp()
	{
		// On Android and iOS the UI test needs the first touch's fingerId. Other platforms test
		// the mouse pointer.
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer){
			touch = EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId);
		}else{
			touch = EventSystem.current.IsPointerOverGameObject();
		}
		
		// A release over a UI element belongs to that element, so the flag ignores it.
		if(touch){
			Debug.Log("TouchinG SomethinG !!!");
			return;
		}

		// A timeScale of 0 means the game is stopped, and the menu must not open.
		if(Time.timeScale==0)return;
		
		GameSoundController.instance.PlayButton();

		// The z of -1 is written once and kept by every layout below. Only x and y are changed per
		// button.
		Vector3 pos = new Vector3(0 ,0, -1f);
		currentFlag = gameObject;
		towerBuilder.transform.position =	transform.position;
		// Resetting before playing forward restarts the tween from its start, even if the menu was
		// already open on another flag.
		towerBuilder.ResetToBeginning();
		towerBuilder.PlayForward();

		// The flag's screen position picks the layout. A 20% margin counts as an edge: on a
		// 1000x800 screen, a flag at (900, 700) has 700 > 640 and 900 > 800, so it takes the
		// right-up branch.
		Vector3 touchedPos = Camera.main.WorldToScreenPoint(transform.position);
		// Each edge branch sets children 0 to 5 by index, so the menu needs at least six children.
		// Angles run clockwise from up, because x uses sin and y uses cos.
		if (touchedPos.y > Screen.height * 0.8f && touchedPos.x > Screen.width * 0.8f) // right up
		{
			// Traced example: at 270 degrees, sin is -1 and cos is 0, so child 0 sits at (-1.2, 0,
			// -1), straight left of the flag. In this corner every button points left or down,
			// away from the corner.
			pos.x = range * Mathf.Sin(270 * Mathf.Deg2Rad);
			pos.y = range * Mathf.Cos(270 * Mathf.Deg2Rad);
			towerBuilder.transform.GetChild(0).localPosition = pos;

			pos.x = range * Mathf.Sin(225 * Mathf.Deg2Rad);
			pos.y = range * Mathf.Cos(225 * Mathf.Deg2Rad);
			towerBuilder.transform.GetChild(1).localPosition = pos;

			pos.x = range * Mathf.Sin(180 * Mathf.Deg2Rad);
			pos.y = range * Mathf.Cos(180 * Mathf.Deg2Rad);
			towerBuilder.transform.GetChild(2).localPosition = pos;

			// Children 3 to 5 form the outer ring at radius 2.16. They sit 15 or 30 degrees apart
			// from the inner angles, so the two rings fan out.
			pos.x = range * 1.8f * Mathf.Sin(255 * Mathf.Deg2Rad);
			pos.y = range * 1.8f * Mathf.Cos(255 * Mathf.Deg2Rad);
			towerBuilder.transform.GetChild(3).localPosition = pos;

			pos.x = range * 1.8f * Mathf.Sin(225 * Mathf.Deg2Rad);
			pos.y = range * 1.8f * Mathf.Cos(225 * Mathf.Deg2Rad);
			towerBuilder.transform.GetChild(4).localPosition = pos;

			pos.x = range * 1.8f * Mathf.Sin(195 * Mathf.Deg2Rad);
			pos.y = range * 1.8f * Mathf.Cos(195 * Mathf.Deg2Rad);
			towerBuilder.transform.GetChild(5).localPosition = pos;
		}
		else if (touchedPos.y > Screen.height * 0.8f && touchedPos.x < Screen.width * 0.2f) // left up
		{
			// Top-left corner: the buttons span 90 to 180 degrees, which is right through down.
			pos.x = range * Mathf.Sin(90 * Mathf.Deg2Rad);
			pos.y = range * Mathf.Cos(90 * Mathf.Deg2Rad);
			towerBuilder.transform.GetChild(0).localPosition = pos;
			
			pos.x = range * Mathf.Sin(135 * Mathf.Deg2Rad);
			pos.y = range * Mathf.Cos(135 * Mathf.Deg2Rad);
			towerBuilder.transform.GetChild(1).localPosition = pos;
			
			pos.x = range * Mathf.Sin(180 * Mathf.Deg2Rad);
			pos.y = range * Mathf.Cos(180 * Mathf.Deg2Rad);
			towerBuilder.transform.GetChild(2).localPosition = pos;

			pos.x = range * 1.8f * Mathf.Sin(105 * Mathf.Deg2Rad);
			pos.y = range * 1.8f * Mathf.Cos(105 * Mathf.Deg2Rad);
			towerBuilder.transform.GetChild(3).localPosition = pos;
			
			pos.x = range * 1.8f * Mathf.Sin(135 * Mathf.Deg2Rad);
			pos.y = range * 1.8f * Mathf.Cos(135 * Mathf.Deg2Rad);
			towerBuilder.transform.GetChild(4).localPosition = pos;
			
			pos.x = range * 1.8f * Mathf.Sin(165 * Mathf.Deg2Rad);
			pos.y = range * 1.8f * Mathf.Cos(165 * Mathf.Deg2Rad);
			towerBuilder.transform.GetChild(5).localPosition = pos;
		}
		else if (touchedPos.y > Screen.height * 0.8f)  // up
		{
			// This branch is reached only when the flag is in the top margin but not in a corner.
			// The buttons fan around 180 degrees, pointing down.
			pos.x = range * Mathf.Sin(240 * Mathf.Deg2Rad);
			pos.y = range * Mathf.Cos(240 * Mathf.Deg2Rad);
			towerBuilder.transform.GetChild(0).localPosition = pos;
			
			pos.x = range * Mathf.Sin(180 * Mathf.Deg2Rad);
			pos.y = range * Mathf.Cos(180 * Mathf.Deg2Rad);
			towerBuilder.transform.GetChild(1).localPosition = pos;
			
			pos.x = range * Mathf.Sin(120 * Mathf.Deg2Rad);
			pos.y = range * Mathf.Cos(120 * Mathf.Deg2Rad);
			towerBuilder.transform.GetChild(2).localPosition = pos;

			pos.x = range * 1.8f * Mathf.Sin(210 * Mathf.Deg2Rad);
			pos.y = range * 1.8f * Mathf.Cos(210 * Mathf.Deg2Rad);
			towerBuilder.transform.GetChild(3).localPosition = pos;
			
			pos.x = range * 1.8f * Mathf.Sin(180 * Mathf.Deg2Rad);
			pos.y = range * 1.8f * Mathf.Cos(180 * Mathf.Deg2Rad);
			towerBuilder.transform.GetChild(4).localPosition = pos;
			
			pos.x = range * 1.8f * Mathf.Sin(150 * Mathf.Deg2Rad);
			pos.y = range * 1.8f * Mathf.Cos(150 * Mathf.Deg2Rad);
			towerBuilder.transform.GetChild(5).localPosition = pos;
		}
		else if (touchedPos.y < Screen.height * 0.2f && touchedPos.x > Screen.width * 0.8f)  // right down
		{
			// Bottom-right corner: the buttons use 270 through 360 degrees, pointing left and up.
			pos.x = range * Mathf.Sin(0 * Mathf.Deg2Rad);
			pos.y = range * Mathf.Cos(0 * Mathf.Deg2Rad);
			towerBuilder.transform.GetChild(0).localPosition = pos;

			pos.x = range * Mathf.Sin(315 * Mathf.Deg2Rad);
			pos.y = range * Mathf.Cos(315 * Mathf.Deg2Rad);
			towerBuilder.transform.GetChild(1).localPosition = pos;
			
			pos.x = range * Mathf.Sin(270 * Mathf.Deg2Rad);
			pos.y = range * Mathf.Cos(270 * Mathf.Deg2Rad);
			towerBuilder.transform.GetChild(2).localPosition = pos;

			pos.x = range * 1.8f * Mathf.Sin(345 * Mathf.Deg2Rad);
			pos.y = range * 1.8f * Mathf.Cos(345 * Mathf.Deg2Rad);
			towerBuilder.transform.GetChild(3).localPosition = pos;
			
			pos.x = range * 1.8f * Mathf.Sin(315 * Mathf.Deg2Rad);
			pos.y = range * 1.8f * Mathf.Cos(315 * Mathf.Deg2Rad);
			towerBuilder.transform.GetChild(4).localPosition = pos;
			
			pos.x = range * 1.8f * Mathf.Sin(285 * Mathf.Deg2Rad);
			pos.y = range * 1.8f * Mathf.Cos(285 * Mathf.Deg2Rad);
			towerBuilder.transform.GetChild(5).localPosition = pos;
		}
		else if (touchedPos.y < Screen.height * 0.2f && touchedPos.x < Screen.width * 0.2f)  // left down
		{
			// Bottom-left corner: the buttons use 0 through 90 degrees, pointing up and right.
			pos.x = range * Mathf.Sin(0 * Mathf.Deg2Rad);
			pos.y = range * Mathf.Cos(0 * Mathf.Deg2Rad);
			towerBuilder.transform.GetChild(0).localPosition = pos;
			
			pos.x = range * Mathf.Sin(45 * Mathf.Deg2Rad);
			pos.y = range * Mathf.Cos(45 * Mathf.Deg2Rad);
			towerBuilder.transform.GetChild(1).localPosition = pos;
			
			pos.x = range * Mathf.Sin(90 * Mathf.Deg2Rad);
			pos.y = range * Mathf.Cos(90 * Mathf.Deg2Rad);
			towerBuilder.transform.GetChild(2).localPosition = pos;
			
			pos.x = range * 1.8f * Mathf.Sin(15 * Mathf.Deg2Rad);
			pos.y = range * 1.8f * Mathf.Cos(15 * Mathf.Deg2Rad);
			towerBuilder.transform.GetChild(3).localPosition = pos;
			
			pos.x = range * 1.8f * Mathf.Sin(45 * Mathf.Deg2Rad);
			pos.y = range * 1.8f * Mathf.Cos(45 * Mathf.Deg2Rad);
			towerBuilder.transform.GetChild(4).localPosition = pos;
			
			pos.x = range * 1.8f * Mathf.Sin(75 * Mathf.Deg2Rad);
			pos.y = range * 1.8f * Mathf.Cos(75 * Mathf.Deg2Rad);
			towerBuilder.transform.GetChild(5).localPosition = pos;
		}
		else if (touchedPos.y < Screen.height * 0.2f) // down
		{
			// Bottom edge outside the corners: the buttons center on 0 degrees, pointing up.
			pos.x = range * Mathf.Sin(300 * Mathf.Deg2Rad);
			pos.y = range * Mathf.Cos(300 * Mathf.Deg2Rad);
			towerBuilder.transform.GetChild(0).localPosition = pos;
			
			pos.x = range * Mathf.Sin(0 * Mathf.Deg2Rad);
			pos.y = range * Mathf.Cos(0 * Mathf.Deg2Rad);
			towerBuilder.transform.GetChild(1).localPosition = pos;
			
			pos.x = range * Mathf.Sin(60 * Mathf.Deg2Rad);
			pos.y = range * Mathf.Cos(60 * Mathf.Deg2Rad);
			towerBuilder.transform.GetChild(2).localPosition = pos;
			
			pos.x = range * 1.8f * Mathf.Sin(330 * Mathf.Deg2Rad);
			pos.y = range * 1.8f * Mathf.Cos(330 * Mathf.Deg2Rad);
			towerBuilder.transform.GetChild(3).localPosition = pos;
			
			pos.x = range * 1.8f * Mathf.Sin(0 * Mathf.Deg2Rad);
			pos.y = range * 1.8f * Mathf.Cos(0 * Mathf.Deg2Rad);
			towerBuilder.transform.GetChild(4).localPosition = pos;
			
			pos.x = range * 1.8f * Mathf.Sin(30 * Mathf.Deg2Rad);
			pos.y = range * 1.8f * Mathf.Cos(30 * Mathf.Deg2Rad);
			towerBuilder.transform.GetChild(5).localPosition = pos;
		}
		else if (touchedPos.x < Screen.width * 0.2f) // left
		{
			// Left edge, reached only when the flag is in neither the top nor the bottom margin.
			// The buttons span 0 to 120 degrees, toward the right.
			pos.x = range * Mathf.Sin(0 * Mathf.Deg2Rad);
			pos.y = range * Mathf.Cos(0 * Mathf.Deg2Rad);
			towerBuilder.transform.GetChild(0).localPosition = pos;

			pos.x = range * Mathf.Sin(60 * Mathf.Deg2Rad);
			pos.y = range * Mathf.Cos(60 * Mathf.Deg2Rad);
			towerBuilder.transform.GetChild(1).localPosition = pos;

			pos.x = range * Mathf.Sin(120 * Mathf.Deg2Rad);
			pos.y = range * Mathf.Cos(120 * Mathf.Deg2Rad);
			towerBuilder.transform.GetChild(2).localPosition = pos;

			pos.x = range * 1.8f * Mathf.Sin(30 * Mathf.Deg2Rad);
			pos.y = range * 1.8f * Mathf.Cos(30 * Mathf.Deg2Rad);
			towerBuilder.transform.GetChild(3).localPosition = pos;
			
			pos.x = range * 1.8f * Mathf.Sin(60 * Mathf.Deg2Rad);
			pos.y = range * 1.8f * Mathf.Cos(60 * Mathf.Deg2Rad);
			towerBuilder.transform.GetChild(4).localPosition = pos;
			
			pos.x = range * 1.8f * Mathf.Sin(90 * Mathf.Deg2Rad);
			pos.y = range * 1.8f * Mathf.Cos(90 * Mathf.Deg2Rad);
			towerBuilder.transform.GetChild(5).localPosition = pos;
		}
		else if (touchedPos.x > Screen.width * 0.8f) // right
		{
			// Right edge: the buttons span 240 to 360 degrees, toward the left.
			pos.x = range * Mathf.Sin(0 * Mathf.Deg2Rad);
			pos.y = range * Mathf.Cos(0 * Mathf.Deg2Rad);
			towerBuilder.transform.GetChild(0).localPosition = pos;
			
			pos.x = range * Mathf.Sin(300 * Mathf.Deg2Rad);
			pos.y = range * Mathf.Cos(300 * Mathf.Deg2Rad);
			towerBuilder.transform.GetChild(1).localPosition = pos;
			
			pos.x = range * Mathf.Sin(240 * Mathf.Deg2Rad);
			pos.y = range * Mathf.Cos(240 * Mathf.Deg2Rad);
			towerBuilder.transform.GetChild(2).localPosition = pos;
			
			pos.x = range * 1.8f * Mathf.Sin(330 * Mathf.Deg2Rad);
			pos.y = range * 1.8f * Mathf.Cos(330 * Mathf.Deg2Rad);
			towerBuilder.transform.GetChild(3).localPosition = pos;
			
			pos.x = range * 1.8f * Mathf.Sin(300 * Mathf.Deg2Rad);
			pos.y = range * 1.8f * Mathf.Cos(300 * Mathf.Deg2Rad);
			towerBuilder.transform.GetChild(4).localPosition = pos;
			
			pos.x = range * 1.8f * Mathf.Sin(270 * Mathf.Deg2Rad);
			pos.y = range * 1.8f * Mathf.Cos(270 * Mathf.Deg2Rad);
			towerBuilder.transform.GetChild(5).localPosition = pos;
		}
		else
		{
			// Away from the edges, each child goes on the inner radius at i * 60 degrees. Six
			// children close a full circle. A seventh child would land at 360 degrees, on top of
			// child 0.
			for (int i = 0; i < towerBuilder.transform.childCount; i++)
			{
				pos.x = range * Mathf.Sin(i * 60 * Mathf.Deg2Rad);
				pos.y = range * Mathf.Cos(i * 60 * Mathf.Deg2Rad);
				towerBuilder.transform.GetChild(i).localPosition = pos;
			}
		}
	}
}
