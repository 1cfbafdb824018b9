using UnityEngine;

/// <summary>
/// A gauge that floats over a world object (a monster's HP, the hero's mana), on the prefab's
/// UISlider.
/// </summary>
public class FloatingGaugeBar : FloatingElement
{
	private UISlider slider;

	protected override void OnAwake()
	{
		slider = GetComponent<UISlider>();
	}

	public override void VirtualCreate()
	{
		base.VirtualCreate();

		// A reused gauge starts full.
		slider.sliderValue = 1f;
	}

	public Color ForegroundColor
	{
		get { return slider.foreground.GetComponent<UIWidget>().color; }
		set { slider.foreground.GetComponent<UIWidget>().color = value; }
	}

	public float SliderValue
	{
		get { return slider.sliderValue; }
		set { slider.sliderValue = value; }
	}
}
