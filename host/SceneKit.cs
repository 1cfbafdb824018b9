using System;
using AnimationOrTween;
using UnityEngine;

/// <summary>
/// Small helpers for building the scene in code, as the editor's inspector would have set it up.
/// </summary>
public static class SceneKit
{
	/// <summary>A new object under parent (or a root), at local position zero, with these components.</summary>
	public static GameObject Obj(string name, GameObject parent, params Type[] components)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.parent = parent.transform;
			go.transform.localPosition = Vector3.zero;
			go.layer = parent.layer;
		}
		foreach (Type type in components) go.AddComponent(type);
		return go;
	}

	/// <summary>A template object: only Instantiate copies it, as with a prefab in the project.</summary>
	public static GameObject Prefab(string name, params Type[] components)
	{
		return Engine.MakePrefab(Obj(name, null, components));
	}

	public static T Get<T>(GameObject go) where T : Component
	{
		return go.GetComponent<T>();
	}

	/// <summary>A child with a label showing text.</summary>
	public static UILabel Label(GameObject parent, string name, string text)
	{
		UILabel label = Obj(name, parent, typeof(UILabel)).GetComponent<UILabel>();
		label.text = text;
		return label;
	}

	/// <summary>A child with a sprite of that name.</summary>
	public static UISprite Sprite(GameObject parent, string name, string spriteName)
	{
		UISprite sprite = Obj(name, parent, typeof(UISprite)).GetComponent<UISprite>();
		sprite.spriteName = spriteName;
		return sprite;
	}

	/// <summary>A clickable child: a box collider, so taps reach it, and these scripts.</summary>
	public static GameObject Button(GameObject parent, string name, params Type[] scripts)
	{
		GameObject go = Obj(name, parent, typeof(BoxCollider));
		foreach (Type type in scripts) go.AddComponent(type);
		return go;
	}

	/// <summary>A trigger box of that size (world units) on go.</summary>
	public static BoxCollider Box(GameObject go, float width, float height)
	{
		BoxCollider box = go.GetComponent<BoxCollider>() ?? go.AddComponent<BoxCollider>();
		box.size = new Vector3(width, height, 1f);
		return box;
	}

	/// <summary>Legacy animation clips of these names, each lasting length seconds.</summary>
	public static Animation Clips(GameObject go, float length, params string[] names)
	{
		Animation animation = go.GetComponent<Animation>() ?? go.AddComponent<Animation>();
		foreach (string name in names) animation.AddClip(name, length);
		return animation;
	}

	/// <summary>A UIButtonPlayAnimation on button: forward enables the target first, reverse disables it after.</summary>
	public static UIButtonPlayAnimation Play(GameObject button, GameObject target, string clip, Direction direction)
	{
		UIButtonPlayAnimation play = button.AddComponent<UIButtonPlayAnimation>();
		play.target = target.GetComponent<Animation>();
		play.clipName = clip;
		play.playDirection = direction;
		if (direction == Direction.Forward) play.ifDisabledOnPlay = EnableCondition.EnableThenPlay;
		else play.disableWhenFinished = DisableCondition.DisableAfterReverse;
		return play;
	}

	public static AudioClip Sound(string name)
	{
		return new AudioClip(name);
	}
}
