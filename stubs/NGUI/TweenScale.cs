// Stand-in for NGUI's TweenScale (a small working replacement): while enabled, after delay,
// the scale moves from from to to over duration, then the tween disables itself.
using UnityEngine;

public class TweenScale : MonoBehaviour
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;
	public float duration = 1;
	public float delay;
	float time;

	void Update()
	{
		time += Time.deltaTime;
		if (time < delay) return;
		float f = duration > 0 ? Mathf.Min(1, (time - delay) / duration) : 1;
		transform.localScale = from + (to - from) * f;
		if (f >= 1) enabled = false;
	}

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale tween = go.GetComponent<TweenScale>();
		if (tween == null) tween = go.AddComponent<TweenScale>();
		tween.from = go.transform.localScale;
		tween.to = scale;
		tween.duration = duration;
		tween.delay = 0;
		tween.time = 0;
		tween.enabled = true;
		return tween;
	}

	public void ResetToBeginning()
	{
		time = 0;
		transform.localScale = from;
	}

	public void PlayForward() { enabled = true; }
}
