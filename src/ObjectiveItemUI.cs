/*
 * Fills one objective row's title and description and plays its scale animation; the icon shows
 * white when the objective is cleared and a dim, mostly transparent grey otherwise.
 */
using UnityEngine;

public class ObjectiveItemUI : MonoBehaviour
{

    void Start()
    {
    }

    void Update()
    {
    }

    public void Init(string title, string desc, bool bClear)
    {
        this.transform.FindChild("desc").GetComponent<UILabel>().text = desc;
        this.transform.FindChild("title").GetComponent<UILabel>().text = title;
        this.animation.Play("scaleUpAndDown");
        if (bClear)
            this.transform.FindChild("sprite").GetComponent<UISprite>().color = Color.white;
        else
            this.transform.FindChild("sprite").GetComponent<UISprite>().color = new Color(0.5f, 0.5f, 0.5f, 0.2f);
    }
}
