/*
 * Fades a dimming overlay up to 0.6 alpha or back down to zero, by a fixed amount per second. It
 * works on whichever of an NGUI sprite or a SmoothMoves sprite is on the same object. It registers
 * itself with GameManager at start, and the show and hide methods only flip a flag that Update
 * reads every frame.
 */
using UnityEngine;
using SmoothMoves;

public class BlackScreenUI : MonoBehaviour {

    const float MAX_ALPHA = 0.6f;

    SmoothMoves.Sprite _smoothSprite;
    UISprite _sprite;
	// Use this for initialization

	float curTime;
	bool bShow;
	/// <summary>
	/// Alpha units per second, so fading from 0 to the 0.6 cap takes about one second.
	/// </summary>
	float speed = 0.6f;
	void Start () {
		GameManager.Instance.SetBlackScreenUI(this);
		_sprite = GetComponent<UISprite>();
		_smoothSprite = GetComponent<SmoothMoves.Sprite>();
	}
	
	// Update is called once per frame
	void Update () {
		if(bShow)
		{
			if(_sprite)
			{
				_sprite.alpha += Time.deltaTime * speed;
				if(_sprite.alpha > MAX_ALPHA)
				{
					_sprite.alpha = MAX_ALPHA;
				}
			}
			if(_smoothSprite)
			{
				// The colour is changed in place and then passed to SetColor, which applies it.
				_smoothSprite.color.a += Time.deltaTime * speed;
				if(_smoothSprite.color.a > MAX_ALPHA)
				{
					_smoothSprite.color.a = MAX_ALPHA;
				}
				_smoothSprite.SetColor(_smoothSprite.color);
			}
		}
		else
		{
			if(_sprite)
			{
				_sprite.alpha -= Time.deltaTime * speed;
				if(_sprite.alpha <= 0.0f)
				{
					_sprite.alpha = 0.0f;
				}
			}
			if(_smoothSprite)
			{
				_smoothSprite.color.a -= Time.deltaTime * speed;
				if(_smoothSprite.color.a <= 0.0f)
				{
					_smoothSprite.color.a = 0.0f;
				}
				_smoothSprite.SetColor(_smoothSprite.color);
			}
		}
	}

	public void ShowBlackScreen()
    {
		bShow = true;

    }

	public void DisappearBlackScreen()
    {
		bShow = false;
    }
}
