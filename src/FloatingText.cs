using UnityEngine;

/// <summary>
/// A label that floats over a world object (a monster's level, the hero's level), on the prefab's
/// UILabel.
/// </summary>
public class FloatingText : FloatingElement
{
	private UILabel label;

	protected override void OnAwake()
	{
		label = GetComponent<UILabel>();
	}

	public string Text
	{
		get { return label.text; }
		set { label.text = value; }
	}

	/// <summary>
	/// The object the label follows from now on.
	/// </summary>
	public GameObject Target
	{
		get { return target; }
		set
		{
			target = value;
			_followTarget = true;
			UpdatePosition();
		}
	}
}
