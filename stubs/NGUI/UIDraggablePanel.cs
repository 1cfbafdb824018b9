// Stand-in for NGUI's UIDraggablePanel and UICenterOnChild. Nothing is clipped in the console, so the
// content never needs scrolling: MoveAbsolute moves the panel, ResetPosition puts it back where it was
// when it woke, and dragging to an amount or recentring has nothing to do. Not NGUI's code; written from the callers.
using System;
using UnityEngine;

public class UIDraggablePanel : MonoBehaviour
{
	[NonSerialized] Vector3 mStart;
	[NonSerialized] bool mStartKnown;

	public bool shouldMoveVertically { get { return false; } }

	void Awake() { Remember(); }

	void Remember()
	{
		if (mStartKnown) return;
		mStart = transform.localPosition;
		mStartKnown = true;
	}

	public void MoveAbsolute(Vector3 absolute)
	{
		Remember();
		transform.position = transform.position + absolute;
	}

	public void ResetPosition()
	{
		Remember();
		transform.localPosition = mStart;
	}

	public void SetDragAmount(float x, float y, bool updateScrollbars) { }
}

public class UICenterOnChild : MonoBehaviour
{
	public void Recenter() { }
}
