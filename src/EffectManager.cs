/*
 * Keeps a fixed pool of particle effect objects so effects are shown by reusing hidden instances
 * instead of creating and destroying them. Awake creates the empty list and registers with
 * GameManager, and Start fills the pool, so PlayEffect finds nothing before Start has run.
 * PlayEffect takes the first inactive instance of the requested type, moves it and turns it on.
 * When every instance of that type is busy, the request is dropped. The level-up label is a single
 * instance outside the pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class EffectManager : MonoBehaviour
{
	// 기본값 15개, 이 값 역시 필요에 의해 변경되도 좋다.
	const int MAX_PARTICLE_COUNT = 15;
		
	public enum EFFECT_TYPE
	{
		HIT_DEFAULT_MISSILE = 0,
		HIT_SPECIAL_MISSILE = 1,
		BOX_SMOKE = 2,
		HIT_PLAYER= 3,
		SMOKE_ALT = 4,
		SMOKE_ALT_BIG = 5,
		THUNDER_BOLT = 6,
	};
	
	// 이펙트 종류가 추가될 때마다 추가해주면 된다.
	public GameObject[] effectPerfabs;

	private List<GameObject> effectList;
	
	public GameObject LevelUpLabelEffectPerfabs;		// 레벨업 이펙트
	public GameObject LevelUpAuraEffectPerfabs;			// 레벨업 오라 이펙트
	private GameObject LevelUpLabelEffect;
	private GameObject LevelUpBoomEffect;
	private GameObject LevelUpAuraEffect;
	
	private void InitializeEffect()
	{
		this.LevelUpLabelEffect = Instantiate(this.LevelUpLabelEffectPerfabs) as GameObject;
		this.LevelUpAuraEffect = Instantiate(this.LevelUpAuraEffectPerfabs) as GameObject;
		// Each prefab gets 15 copies by default, 3 for the big smoke, box smoke and player-hit
		// effects, and 5 for the thunder bolt.
		for(int i = 0; i < effectPerfabs.Length; ++i)
		{
			int createCount = MAX_PARTICLE_COUNT;
			// Each effect prefab must carry a MoonParticleEffect, or this line throws.
			EFFECT_TYPE type = this.effectPerfabs[i].GetComponent<MoonParticleEffect>().effectType;
			if(type == EFFECT_TYPE.SMOKE_ALT_BIG || type == EFFECT_TYPE.BOX_SMOKE || type == EFFECT_TYPE.HIT_PLAYER)
			{
				createCount = 3;
			}
			
			if(type == EFFECT_TYPE.THUNDER_BOLT)
			{
				createCount = 5;
			}
			
		
			for(int j = 0; j < createCount; ++j)
			{
				GameObject instance = Instantiate(this.effectPerfabs[i]) as GameObject;
				this.effectList.Add (instance);
			}
		}
	}
	
	void Awake()
	{
		this.effectList = new List<GameObject>();
		GameManager.Instance.SetEffectManager(this);
	}
	
	// Use this for initialization
	void Start ()
	{
		InitializeEffect();
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	// effect 타입이 같고 현재 이펙트가 On인 상태가 아닐경우
	// 해당하는 Effect를 지정한 위치에서 On합니다.
	public void PlayEffect(EFFECT_TYPE type, Vector3 pos)
	{
		foreach(GameObject go in this.effectList)
		{
			MoonParticleEffect effect = go.GetComponent<MoonParticleEffect>();
			if((effect.effectType == type) && (go.active==false))
			{
				go.transform.position = pos;
				effect.VirtualCreate();
				return;
			}
		}
		
		
	}
	
	public void LevelUpEffect(GameObject target) {
		
		// There is only one label instance, so every level-up reuses it rather than taking one
		// from the pool.
		this.LevelUpLabelEffect.GetComponent<MoonParticleEffect>().VirtualCreate();
		Vector3 pos = target.transform.position;
		pos.z = -10.0f;
		pos.y += 25;
		this.LevelUpLabelEffect.transform.position = pos;
		
	}
}
