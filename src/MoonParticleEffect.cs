/*
 * Shows a particle effect, optionally pinned to followTarget's position, and hides itself once it
 * and its children stop emitting, so the same object can be shown again through VirtualCreate.
 */
using UnityEngine;

public class MoonParticleEffect : MonoBehaviour {

    public EffectManager.EFFECT_TYPE effectType;

    public GameObject followTarget;

    void Start()
    {
        // Starts hidden and cleared until VirtualCreate is called.
        VirtualDestroy();
    }

	// Update is called once per frame
	void Update () {
        if(followTarget)
        {
            transform.position = followTarget.transform.position;
        }


        // IsAlive(true) also checks child systems, so it hides only after all of them finish.
        if (particleSystem.IsAlive(true) == false)
        {
            VirtualDestroy();
        }
	}

    public void VirtualCreate()
    {
        gameObject.SetActiveRecursively(true);
        particleSystem.Play(true);
        for(int i = 0 ; i < transform.childCount ; ++i)
        {
            transform.GetChild(i).particleSystem.Play();
        }
    }

    public void VirtualDestroy()
    {
        gameObject.SetActiveRecursively(false);
        particleSystem.Clear();
        for (int i = 0; i < transform.childCount; ++i)
        {
            transform.GetChild(i).particleSystem.Clear();
        }

    }
}
