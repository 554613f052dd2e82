/*
 * Shrinks to zero between 80% and 90% of time, then self-destroys.
 */
using UnityEngine;

public class Glue : MonoBehaviour {

	public float time;

	private void Start () {
		TweenScale.Begin (gameObject, time*0.1f, Vector3.zero).delay = time*0.8f;
		Destroy (gameObject, time);
	}
}
