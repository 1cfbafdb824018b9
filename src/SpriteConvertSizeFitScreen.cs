using UnityEngine;

public class SpriteConvertSizeFitScreen : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// This is the screen aspect relative to a 640x960 reference. At 768x1024 it is 0.75 /
		// 0.667 = 1.125, which widens X by 12.5%.
		float correctScreenRatio	= 	((float)Screen.width / (float)Screen.height) / (640.0f / 960.0f);
		
		// In case of fitting its size with perspective camera.		
		transform.localScale = new Vector3(transform.localScale.x * correctScreenRatio, transform.localScale.y, transform.localScale.z);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
