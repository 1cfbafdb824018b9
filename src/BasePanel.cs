using UnityEngine;

public class BasePanel : MonoBehaviour {

	public virtual void ShowPanel()
	{}

	// Use this for initialization
	void Start () {
	    // Subclasses hook into OnStart and OnUpdate rather than overriding the Unity messages.
	    OnStart();
	}
	
    protected virtual void OnUpdate()
    {

    }

    protected virtual void OnStart()
    {

    }

	// Update is called once per frame
	void Update () {
        OnUpdate();
	}
}
