// Stand-in for PolyNav (a small working replacement): the agent walks straight to its
// destination at maxSpeed, with no path-finding around obstacles, and reports its arrival.
using UnityEngine;

public class PolyNav2D : MonoBehaviour
{
	public static PolyNav2D current;
	public static PolyNav2D Second;
}

public class PolyNavAgent : MonoBehaviour
{
	public float maxSpeed = 3.5f;
	bool moving;
	Vector2 goal;
	System.Action<bool> callback;

	public bool SetDestination(Vector2 goal, System.Action<bool> callback = null)
	{
		this.goal = goal;
		this.callback = callback;
		moving = true;
		return true;
	}

	void Update()
	{
		if (!moving) return;
		Vector3 target = new Vector3(goal.x, goal.y, transform.position.z);
		transform.position = Vector3.MoveTowards(transform.position, target, maxSpeed * Time.deltaTime);
		if (transform.position != target) return;
		moving = false;
		if (callback != null) callback(true);
	}
}
