// Stand-in for SmoothMoves' trigger events and delegates: the user triggers a clip passes and the
// trigger overlaps on a BoneAnimation's object. Not SmoothMoves' code; written from the callers.
using UnityEngine;

namespace SmoothMoves
{
	public delegate void UserTriggerDelegate(UserTriggerEvent triggerEvent);

	public delegate void ColliderTriggerDelegate(ColliderTriggerEvent triggerEvent);

	public class UserTriggerEvent
	{
		public string animationName;
		public string boneName;

		/// <summary>The descendant named like the bone, else the animation's own transform.</summary>
		public Transform boneTransform;
	}

	public class ColliderTriggerEvent
	{
		/// <summary>Only ENTER happens here: overlaps arrive as Unity's OnTriggerEnter.</summary>
		public enum TRIGGER_TYPE { ENTER }

		public TRIGGER_TYPE triggerType;
		public Collider otherCollider;

		/// <summary>The other collider's world position (transform.position).</summary>
		public Vector3 otherColliderClosestPointToBone;
	}
}
