/*
 * Drags the main camera up and down the map with the pointer. Awake fits the camera to the screen
 * width before computing the vertical bounds, because those bounds read the resized camera. While
 * the button is held, each frame adds the offset between the pressed and current map points to
 * pos, and Move clamps it and applies it.
 */
using UnityEngine;

public class MapInput : MonoBehaviour 
{
	private float minY;
	private float maxY;
	private Vector3 startPosition = Vector3.zero;
	private Vector3 pos = Vector3.zero;
	private float iTouchStateFlag;
	private TweenScale towerBuilder;
	private TweenScale towerInfo;
	
	
	void Awake()
	{
		// Both objects must already exist when Awake runs, or GetComponent is called on null.
		towerBuilder = GameObject.Find("TowerBuilder(Clone)").GetComponent<TweenScale>();
		towerInfo = GameObject.Find("TowerInfo(Clone)").GetComponent<TweenScale>();

		ResizeSpriteToScreen();
		Calculate();
	}
	
	void Update() 
	{
		if (UIPause.isPause)
			return;
		
		if(iTouchStateFlag == 0 && Input.GetMouseButtonDown(0) && Time.timeScale ==1)
		{
			iTouchStateFlag = 1;
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit; 
			Physics.Raycast (ray, out hit, 300, 1);
			startPosition = hit.point;
		}
		
		if(iTouchStateFlag == 1)
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			Physics.Raycast (ray, out hit, 300, 1);
			Vector3 p = hit.point;
			
			
			// startPosition stays fixed for the whole drag, so the full offset is added again on
			// every frame the pointer stays away from it.
			pos += startPosition - p;
			Move();
		}
		
		if(Input.GetMouseButtonUp(0))
		{
			iTouchStateFlag = 0;
		}
	}
	
	void Calculate()
	{
		Vector3 p = Camera.main.transform.position;
		Camera.main.transform.position = Vector3.zero;
		float cameraHeight = Camera.main.orthographicSize;
		float height = 10;
    	// With orthographicSize 3 this gives minY -2 and maxY 2, which keeps the view inside a
    	// 10-unit tall band.
    	minY = cameraHeight - height / 2.0f;
    	maxY = height / 2.0f - cameraHeight;
    	Camera.main.transform.position = p;
	}
	
	void Move()
	{
		pos.z = Camera.main.transform.position.z;
		pos.x = 0;    	
		pos.y = Mathf.Clamp(pos.y, minY, maxY);
		Camera.main.transform.position = pos;
	}
	
	void OnMouseUp()
	{
		towerBuilder.ResetToBeginning();
		towerInfo.ResetToBeginning();
	}
	
	void ResizeSpriteToScreen() 
	{
		var sr = GetComponent<SpriteRenderer>();
		
		if (sr == null) 
		  return;

		var width = 20.48f;

		transform.localScale = Vector3.one * 0.65f;

		var worldScreenHeight = Camera.main.orthographicSize * 2f;
		var worldScreenWidth = worldScreenHeight / Screen.height * Screen.width;

		var scale = 0.65f / (worldScreenWidth / width);

        Camera.main.orthographicSize = (4.992f * scale);
	}
}
