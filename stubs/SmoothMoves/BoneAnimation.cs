// Stand-in for SmoothMoves' BoneAnimation: plays one named clip at a time (set up by the host with
// AddClip and AddUserTrigger), calls the user trigger delegates as the clip passes its triggers, and
// hands the trigger overlaps on its object to the collider trigger delegates as ENTER events. Clip time
// advances by Time.deltaTime * speed each frame; fps is kept for the scripts but not used for timing.
// Nothing is drawn. Not SmoothMoves' code; written from the callers.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SmoothMoves
{
	public class BoneAnimation : MonoBehaviour
	{
		public Color mMeshColor = Color.white;

		/// <summary>The transform the animation moves; its own transform unless set (Awake).</summary>
		public Transform mLocalTransform;

		/// <summary>Which replacement each bone's texture got through ReplaceBoneTexture, by bone name.</summary>
		[NonSerialized] public readonly Dictionary<string, TextureSearchReplace> replacedBoneTextures = new Dictionary<string, TextureSearchReplace>();

		[SerializeField] List<AnimationStateSM> mClips = new List<AnimationStateSM>();

		[NonSerialized] AnimationStateSM mCurrent;
		[NonSerialized] bool mPlaying;
		[NonSerialized] int mPlayCount;
		[NonSerialized] UserTriggerDelegate mUserTriggerDelegate;
		[NonSerialized] ColliderTriggerDelegate mColliderTriggerDelegate;

		/// <summary>Scene setup (host): adds a clip of that length in seconds.</summary>
		public AnimationStateSM AddClip(string clipName, float length, bool loop)
		{
			AnimationStateSM state = new AnimationStateSM { name = clipName, length = length, loop = loop };
			mClips.Add(state);
			return state;
		}

		/// <summary>Scene setup (host): adds a user trigger at a time of a clip, on a bone.</summary>
		public void AddUserTrigger(string clipName, float time, string boneName)
		{
			AnimationStateSM state = this[clipName];
			if (state == null) throw new ArgumentException("no clip " + clipName);
			int index = state.userTriggers.FindIndex(t => t.time > time);
			UserTriggerSM trigger = new UserTriggerSM { time = time, boneName = boneName };
			if (index < 0) state.userTriggers.Add(trigger);
			else state.userTriggers.Insert(index, trigger);
		}

		public AnimationStateSM this[string animationName]
		{
			get { return mClips.Find(c => c.name == animationName); }
		}

		public bool isPlaying { get { return mPlaying; } }

		public bool IsPlaying(string animationName)
		{
			return mPlaying && mCurrent != null && mCurrent.name == animationName;
		}

		/// <summary>Switches to the clip from its start (an unknown name changes nothing).</summary>
		public void Play(string animationName)
		{
			AnimationStateSM state = this[animationName];
			if (state == null) return;
			mCurrent = state;
			state.time = 0f;
			mPlaying = true;
			mPlayCount++;
		}

		/// <summary>As Play, except that the clip already playing goes on.</summary>
		public void CrossFade(string animationName)
		{
			if (!IsPlaying(animationName)) Play(animationName);
		}

		/// <summary>As CrossFade: no blending here, the clip takes over.</summary>
		public void Blend(string animationName)
		{
			CrossFade(animationName);
		}

		public void Stop()
		{
			mPlaying = false;
		}

		public void SetMeshColor(Color color)
		{
			mMeshColor = color;
		}

		public void ReplaceBoneTexture(string boneName, TextureSearchReplace searchReplace)
		{
			replacedBoneTextures[boneName] = searchReplace;
		}

		public void RegisterUserTriggerDelegate(UserTriggerDelegate userTriggerDelegate)
		{
			mUserTriggerDelegate += userTriggerDelegate;
		}

		public void RegisterColliderTriggerDelegate(ColliderTriggerDelegate colliderTriggerDelegate)
		{
			mColliderTriggerDelegate += colliderTriggerDelegate;
		}

		void Awake()
		{
			if (mLocalTransform == null) mLocalTransform = transform;
		}

		/// <summary>Advances the clip; a looping clip wraps, another stops at its end.</summary>
		void Update()
		{
			AnimationStateSM state = mCurrent;
			if (!mPlaying || state == null) return;
			int play = mPlayCount;
			float from = state.time;
			float to = from + Time.deltaTime * state.speed;
			if (to < state.length)
			{
				state.time = to;
				Fire(state, from, to, false, play);
				return;
			}
			if (!state.loop || state.length <= 0f)
			{
				state.time = state.length;
				mPlaying = false;
				Fire(state, from, state.length, true, play);
				return;
			}
			float wrapped = to - state.length * (float)Math.Floor(to / state.length);
			state.time = wrapped;
			if (Fire(state, from, state.length, true, play)) Fire(state, 0f, wrapped, false, play);
		}

		/// <summary>
		/// Calls the user delegates for the triggers from 'from' (included) to 'to' (included only at a
		/// clip's end). Stops, returning false, once a delegate has started another play.
		/// </summary>
		bool Fire(AnimationStateSM state, float from, float to, bool includeEnd, int play)
		{
			foreach (UserTriggerSM trigger in state.userTriggers.ToArray())
			{
				if (trigger.time < from || trigger.time > to || (!includeEnd && trigger.time == to)) continue;
				if (mUserTriggerDelegate != null)
				{
					UserTriggerEvent e = new UserTriggerEvent { animationName = state.name, boneName = trigger.boneName, boneTransform = FindBone(transform, trigger.boneName) ?? transform };
					mUserTriggerDelegate(e);
				}
				if (play != mPlayCount) return false;
			}
			return true;
		}

		static Transform FindBone(Transform parent, string boneName)
		{
			foreach (Transform child in parent)
			{
				if (child.name == boneName) return child;
				Transform found = FindBone(child, boneName);
				if (found != null) return found;
			}
			return null;
		}

		/// <summary>Unity's trigger message for this object, handed to the collider delegates.</summary>
		void OnTriggerEnter(Collider other)
		{
			if (mColliderTriggerDelegate == null) return;
			ColliderTriggerEvent e = new ColliderTriggerEvent
			{
				triggerType = ColliderTriggerEvent.TRIGGER_TYPE.ENTER,
				otherCollider = other,
				otherColliderClosestPointToBone = other.transform.position
			};
			mColliderTriggerDelegate(e);
		}
	}
}
