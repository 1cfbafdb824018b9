// Stand-in for NGUI's UIButtonPlayAnimation: on a click (if enabled) enables the target's object when
// ifDisabledOnPlay says so, plays clipName on the target Animation in playDirection, and has the
// target's ActiveAnimation disable the object at the end of the play when disableWhenFinished says so.
// Not NGUI's code; written from the callers.
using AnimationOrTween;
using UnityEngine;

public class UIButtonPlayAnimation : MonoBehaviour
{
	public Animation target;
	public string clipName;
	public Direction playDirection = Direction.Forward;
	public EnableCondition ifDisabledOnPlay = EnableCondition.DoNothing;
	public DisableCondition disableWhenFinished = DisableCondition.DoNotDisable;

	void OnClick()
	{
		if (!enabled || target == null) return;
		GameObject go = target.gameObject;
		if (!go.activeInHierarchy)
		{
			if (ifDisabledOnPlay == EnableCondition.EnableThenPlay) NGUITools.Activate(go);
			else if (ifDisabledOnPlay != EnableCondition.IgnoreDisabledState) return;
		}
		ActiveAnimation active = go.GetComponent<ActiveAnimation>();
		if (active == null) active = go.AddComponent<ActiveAnimation>();
		active.Play(target, clipName, playDirection, disableWhenFinished);
	}
}
