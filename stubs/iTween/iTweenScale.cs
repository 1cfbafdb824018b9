// Stand-in for iTween's per-object tween (not an iTween API of its own): one ScaleTo on its GameObject,
// advanced each frame in scaled time. Not iTween's code; written from the callers.
using UnityEngine;

internal sealed class iTweenScale : MonoBehaviour
{
	[SerializeField] internal Vector3 to;
	[SerializeField] internal float time;
	[SerializeField] internal float delay;
	[SerializeField] internal bool pingPong;
	[SerializeField] Vector3 from;
	[SerializeField] float elapsed;
	[SerializeField] bool running;

	void Update()
	{
		elapsed += Time.deltaTime;
		if (!running)
		{
			if (elapsed < delay) return;
			elapsed -= delay;
			from = transform.localScale;
			running = true;
		}
		float t = time <= 0f ? 1f : Mathf.Clamp01(elapsed / time);
		transform.localScale = Vector3.Lerp(from, to, t);
		if (t < 1f) return;
		if (!pingPong)
		{
			End();
			return;
		}
		Vector3 start = from;
		from = to;
		to = start;
		elapsed = time <= 0f ? 0f : elapsed - time;
	}

	internal void End()
	{
		enabled = false;
		Destroy(this);
	}
}
