// Stand-in for NGUI's ActiveAnimation: sits on an animated object, plays a clip forward or in reverse
// for UIButtonPlayAnimation and, once the clip has stopped, deactivates the object if the play asked
// for it. Not NGUI's code; written from the callers.
using System;
using AnimationOrTween;
using UnityEngine;

public class ActiveAnimation : MonoBehaviour
{
	[NonSerialized] Animation mAnimation;
	[NonSerialized] string mClip;
	[NonSerialized] Direction mDirection = Direction.Reverse;
	[NonSerialized] DisableCondition mDisable;
	[NonSerialized] bool mWatching;

	/// <summary>
	/// Forward plays from time 0 at speed 1, Reverse from the clip's length at speed -1, Toggle the
	/// other way from this object's last play (forward the first time). A missing clip counts as
	/// finished at once.
	/// </summary>
	internal void Play(Animation anim, string clipName, Direction direction, DisableCondition disable)
	{
		if (direction == Direction.Toggle) direction = mDirection == Direction.Forward ? Direction.Reverse : Direction.Forward;
		AnimationState state = anim[clipName];
		if (state != null)
		{
			state.speed = (float)direction;
			state.time = direction == Direction.Forward ? 0f : state.length;
			anim.Play(clipName);
		}
		mAnimation = anim;
		mClip = clipName;
		mDirection = direction;
		mDisable = disable;
		mWatching = true;
		enabled = true;
	}

	void Update()
	{
		if (!mWatching) return;
		if (mAnimation != null && mAnimation.IsPlaying(mClip)) return;
		mWatching = false;
		if (mDisable != DisableCondition.DoNotDisable && (int)mDisable == (int)mDirection) gameObject.SetActive(false);
	}

	/// <summary>A play the object is deactivated in the middle of is given up.</summary>
	void OnDisable()
	{
		mWatching = false;
	}
}
