using UnityEngine;

/// <summary>
/// A pooled HUD element handled by UISpawnManager. It sits under the UI panel and is shown at the
/// screen position of a world point: either a target it follows or a fixed world position. The
/// pool treats it as free while its object is inactive.
/// </summary>
public class FloatingElement : MonoBehaviour
{
	public UISpawnManager.UI_TYPE ui_type;

	public bool _followTarget = false;						// follow target, else stay at worldPosition

	protected GameObject target;
	protected Vector3 worldPosition;
	protected Vector3 localOffset = Vector3.zero;			// added in the panel's space after placing
	protected Vector3 originalScale;

	private Camera uiCamera;

	void Awake()
	{
		originalScale = transform.localScale;
		OnAwake();
	}

	protected virtual void OnAwake()
	{
	}

	// Update is called once per frame
	void Update()
	{
		UpdatePosition();
		OnUpdate();
	}

	protected virtual void OnUpdate()
	{
	}

	/// <summary>
	/// 가상 생성자
	/// </summary>
	public virtual void VirtualCreate()
	{
		gameObject.SetActiveRecursively(true);
		localOffset = Vector3.zero;
	}

	/// <summary>
	/// 가상 소멸자
	/// </summary>
	public virtual void VirtualDestroy()
	{
		gameObject.SetActiveRecursively(false);
		target = null;
	}

	/// <summary>
	/// Shown on target (following it when bFollow), under the panel parent.
	/// </summary>
	public void SpawnAt(GameObject target, Transform parent, bool bFollow)
	{
		this.target = target;
		_followTarget = bFollow;
		worldPosition = target.transform.position;

		AttachTo(parent);
		UpdatePosition();
	}

	/// <summary>
	/// Shown at the world position pos, under the panel parent; anchor is the spawner.
	/// </summary>
	public void SpawnAt(GameObject anchor, Vector3 pos, Transform parent, bool bFollow)
	{
		target = anchor;
		_followTarget = bFollow;
		worldPosition = pos;

		AttachTo(parent);
		UpdatePosition();
	}

	void AttachTo(Transform parent)
	{
		transform.parent = parent;
		transform.localScale = originalScale;
	}

	/// <summary>
	/// World point -> screen (game camera) -> UI world (UI camera).
	/// </summary>
	protected void UpdatePosition()
	{
		// Not placed yet (a scene element waiting for its Target).
		if(target == null)
			return;

		if(_followTarget)
		{
			worldPosition = target.transform.position;
		}

		if(uiCamera == null)
		{
			uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
		}

		Vector3 screenPos = GameManager.Instance.GetMainCamera().WorldToScreenPoint(worldPosition);
		screenPos.z = 0f;

		Vector3 uiPos = uiCamera.ScreenToWorldPoint(screenPos);
		uiPos.z = 0f;

		transform.position = uiPos;
		transform.localPosition += localOffset;
	}
}
