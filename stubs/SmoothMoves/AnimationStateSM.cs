// Stand-in for SmoothMoves' AnimationStateSM: one named clip of a BoneAnimation with its length, loop
// flag, user triggers, and the fps and speed the scripts read and write. Not SmoothMoves' code; written from the callers.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SmoothMoves
{
	[Serializable]
	public class AnimationStateSM
	{
		public string name;
		public float length;
		public bool loop;

		/// <summary>Kept for the scripts; the clip's timing does not use it (see BoneAnimation).</summary>
		public float fps = 30f;

		/// <summary>Time scale of the clip: each frame advances it by Time.deltaTime * speed.</summary>
		public float speed = 1f;

		/// <summary>The clip's user triggers, in time order.</summary>
		[SerializeField] internal List<UserTriggerSM> userTriggers = new List<UserTriggerSM>();

		[NonSerialized] internal float time;
	}

	/// <summary>A user trigger of a clip: at a time, on a bone.</summary>
	[Serializable]
	internal class UserTriggerSM
	{
		public float time;
		public string boneName;
	}
}
