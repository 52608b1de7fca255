// Stand-in for the tween library: moves or scales an object over the seconds given.
using UnityEngine;

public class iTween : MonoBehaviour
{
	private Vector3 from, to;
	private float duration, elapsed;
	private bool scale;

	public static void MoveBy(GameObject target, Vector3 amount, float time) { Add(target, false, target.transform.localPosition + amount, time); }
	public static void ScaleTo(GameObject target, Vector3 scale, float time) { Add(target, true, scale, time); }

	static void Add(GameObject target, bool scale, Vector3 to, float time)
	{
		var tween = target.AddComponent<iTween>();
		tween.scale = scale;
		tween.from = scale ? target.transform.localScale : target.transform.localPosition;
		tween.to = to;
		tween.duration = time;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		// Linear in time here, while iTween eases out by default.
		Vector3 now = from + (to - from) * System.Math.Min(1f, elapsed / duration);
		if (scale)
			transform.localScale = now;
		else
			transform.localPosition = now;
		if (elapsed >= duration)
			Destroy(this);
	}
}
