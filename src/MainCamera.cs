/*
 * Scrolls the camera upward at a speed that rises over time and tracks a vertical band of world
 * space around the visible screen. Awake records the starting speed and the band. Update moves
 * both together, raises the speed in steps and reports each new speed to GameManager.
 */
using UnityEngine;

public class MainCamera : MonoBehaviour {

	/*
	 * Camera Commons.
	 */
	public bool bCameraScroll = true;
	public float scrollSpeed = 10.0f;
	public float MoveSpeedUpInterval = 30.0f;
	public float MaxMoveSpeed = 40.0f;
	private bool bIncreaseSpeed = true;
	private float originalScrollSpeed = 0.0f;

	private float MoveSpeedUpCurTime = 0.0f;

	public float screenMinHeightY = 0.0f;
	public float screenMaxHeightY = 0.0f;
	private Camera m_camera;

	// Use this for initialization
	void Awake ()
	{
		GameManager.Instance.SetMainCamera (this);
		originalScrollSpeed = scrollSpeed;

		m_camera = gameObject.GetComponent<Camera>();
		// The bottom and top screen edges become world y values, widened by 10 units each way.
		Vector3 position = m_camera.ScreenToWorldPoint(new Vector3(0.0f,0.0f,0.0f));
		screenMinHeightY = position.y - 10.0f;
		position = m_camera.ScreenToWorldPoint(new Vector3(0.0f,Screen.height, 0.0f));
		screenMaxHeightY = position.y + 10.0f;
	}
	
	void Start()
	{
	
	}

	public void Reset()
	{
		bCameraScroll = true;
		// Restores the speed and timer but leaves the height bounds where scrolling moved them.
		scrollSpeed = originalScrollSpeed;
		MoveSpeedUpCurTime = 0.0f;
	}

	public void EnableSpeedUpProcess(bool enable)
	{
		bIncreaseSpeed = enable;
	}

	void Update() 
	{
		if(bCameraScroll)
		{
			Vector3 position = transform.position;
			float movement = Time.deltaTime * scrollSpeed;
			position.y += movement;
			// Both bounds move by the same amount as the camera, so the band stays aligned with
			// the view.
			screenMaxHeightY += movement;
			screenMinHeightY += movement;
			transform.position = position;

			if(bIncreaseSpeed)
			{
				MoveSpeedUpCurTime += Time.deltaTime;
				if(MoveSpeedUpCurTime > MoveSpeedUpInterval)
				{
					// The timer restarts at zero and drops any time past the interval. With the
					// defaults, the speed goes 10, 15 and so on up to 40, about every 30 seconds.
					// It then stays at 40, while GameManager is still told at each interval.
					MoveSpeedUpCurTime = 0.0f;
					scrollSpeed += 5.0f;
					if (scrollSpeed >= MaxMoveSpeed)
					{
						scrollSpeed = MaxMoveSpeed;
					}

					GameManager.Instance.MoveSpeedUp(scrollSpeed);
				}
			}
		}
	}

	public void Quake()
	{

	}
	
	public void SetCameraScroll(bool enable)
	{
		bCameraScroll = enable;
	}

	public bool GetCameraScroll()
	{
		return bCameraScroll;
	}

	public void StopScroll()
	{
		SetCameraScroll(false);
	}

	public void StartScroll()
	{
		SetCameraScroll(true);
	}

	public void SetScrollSpeed(float speed)
	{
		scrollSpeed = speed;
	}

	public float GetscrollSpeed()
	{
		// Returns zero while scrolling is stopped, though the stored speed is kept.
		if(bCameraScroll == false)
			return 0.0f;
		else
      		return scrollSpeed;
	}
}
