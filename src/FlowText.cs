using UnityEngine;

/// <summary>
/// A floating number or message (damage, EXP, multi-hit) on the prefab's UILabel. It rises, fades
/// out over the second half of lifeTime, then goes back to the pool.
/// </summary>
public class FlowText : FloatingElement
{
	private const float EFFECT_SCALE_TIME = 0.2f;			// length of the EffectScale pop
	private const float EFFECT_SCALE_RATE = 2f;				// size at the start of the pop

	public float lifeTime = 1f;								// seconds shown
	public float riseSpeed = 60f;							// rising speed, panel units a second

	private UILabel label;
	private float curTime;

	private Vector3 size;
	private bool bEffectScale;
	private float effectScaleCurTime;

	private int originalDepth;
	private UILabel.Effect originalEffectStyle;
	private Color originalEffectColor;

	protected override void OnAwake()
	{
		label = GetComponent<UILabel>();

		size = originalScale;
		originalDepth = label.depth;
		originalEffectStyle = label.effectStyle;
		originalEffectColor = label.effectColor;
	}

	protected override void OnUpdate()
	{
		curTime += Time.deltaTime;

		localOffset.y += riseSpeed * Time.deltaTime;

		if(bEffectScale)
		{
			effectScaleCurTime += Time.deltaTime;
			if(effectScaleCurTime >= EFFECT_SCALE_TIME)
			{
				bEffectScale = false;
				transform.localScale = size;
			}
			else
			{
				// From EFFECT_SCALE_RATE times the size down to the size.
				transform.localScale = size * (EFFECT_SCALE_RATE - (EFFECT_SCALE_RATE - 1f) * effectScaleCurTime / EFFECT_SCALE_TIME);
			}
		}

		// Fades over the second half of its life.
		float halfLife = lifeTime * 0.5f;
		if(curTime > halfLife)
		{
			label.alpha = Mathf.Clamp01((lifeTime - curTime) / halfLife);
		}

		if(curTime >= lifeTime)
		{
			VirtualDestroy();
		}
	}

	public override void VirtualCreate()
	{
		base.VirtualCreate();

		curTime = 0f;
		bEffectScale = false;
		effectScaleCurTime = 0f;

		size = originalScale;
		transform.localScale = size;

		label.alpha = 1f;
		label.depth = originalDepth;
		label.effectStyle = originalEffectStyle;
		label.effectColor = originalEffectColor;
	}

	public string Text
	{
		get { return label.text; }
		set { label.text = value; }
	}

	public Color TextColor
	{
		get { return label.color; }
		set { label.color = value; }
	}

	/// <summary>
	/// The label's scale.
	/// </summary>
	public Vector3 Size
	{
		get { return size; }
		set
		{
			size = value;
			transform.localScale = size;
		}
	}

	public int GetDepth()
	{
		return label.depth;
	}

	public void SetDepth(int depth)
	{
		label.depth = depth;
	}

	/// <summary>
	/// A pop: the label starts larger and shrinks back to its size.
	/// </summary>
	public void EffectScale()
	{
		bEffectScale = true;
		effectScaleCurTime = 0f;
		transform.localScale = size * EFFECT_SCALE_RATE;
	}

	public void SetEffectText(UILabel.Effect effect)
	{
		label.effectStyle = effect;
	}

	public void SetEffectText(UILabel.Effect effect, Color effectColor)
	{
		label.effectStyle = effect;
		label.effectColor = effectColor;
	}
}
