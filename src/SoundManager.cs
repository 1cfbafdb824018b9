/*
 * Plays the game's audio through two AudioSources, one for one-shot effects and one for background
 * music. Start registers this instance with GameManager and applies the music and effect on/off
 * settings stored in DataManager. PlayLobbyMusic and PlayGameMusic queue a clip and raise a flag.
 * Update then fades the music out, swaps in the queued clip and plays it. The two PlaySFX
 * overloads map a monster index or a SOUND_EFFECT value to a clip.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	/// <summary>
	/// Plays every one-shot effect; its volume, set by SetSFX, scales all of them at once.
	/// </summary>
	public AudioSource audioSource;
	/// <summary>
	/// Carries background music; Update fades it out before each queued clip change.
	/// </summary>
	public AudioSource musicSource;

	public AudioClip CoinSound;
	public AudioClip playerFireColSound;
	public AudioClip levelUpSound;
	public AudioClip explosionSound;
	public AudioClip getRedCrystal;
	public AudioClip getDoubleShot;
	public AudioClip getExpBook;		//경혐치 습득

	public AudioClip getMagnet;

	public AudioClip sword;
	public AudioClip swordSlash;

	public AudioClip fireBall;
	public AudioClip dragon_die;
	public AudioClip wolf_die;
	public AudioClip richking_die;

	public AudioClip thunder;

	public AudioClip zombi_die;		//좀비
	public AudioClip bird_die;		//엔젤버드
	public AudioClip goblin_die;	//미니고블린
	public AudioClip elf_die;		//엘프
	public AudioClip gargoyle_die;		//가고일
	public AudioClip mini_dragon_die;		//미니드래곤
	public AudioClip skeleton_die;		//해골몬스터

	public AudioClip arrow_shot;		//아쳐 미사일
	public AudioClip arrow_shot_hit;
	public AudioClip magicBall;
	public AudioClip magicBall_hit;
	public AudioClip enemy_missile_destroy;

	public AudioClip critical_hit;

	public AudioClip game_music;
	public AudioClip lobby_music;

	public AudioClip buySound;

	/// <summary>
	/// Set by PlayLobbyMusic or PlayGameMusic and cleared by Update when the fade reaches zero,
	/// which is when nextMusicClip is swapped in.
	/// </summary>
	bool bMusicChange = false;
	float oldVolume;
	AudioClip nextMusicClip;

	public enum SOUND_EFFECT
	{
		GET_MAGNET,
		GET_COIN,
		GET_COIN_RARE,
		GET_DOUBLE_SHOT,

		PLAYER_LEVEL_UP,
		COIN_LEVEL_UP,
		GET_EXP_BOOK,

		SWORD_SHOT,
		SWORD_SHOT_HIT,

		FIRE_BALL,
		THUNDER,

		ARROW_SHOT,
		ARROW_SHOT_HIT,

		MAGIC_BALL,
		MAGIC_BALL_HIT,

		MISSILE_COLLISION,
		CRITICAL_MISSILE_COLLISION,
		ENEMY_MISSILE_DESTROY,

		BUY_SOUND,
	}
	// Use this for initialization
	void Start () {
		// Registers this instance so other code reaches it through GameManager, then applies the
		// stored settings, so music starts here if it is enabled.
		GameManager.Instance.SetSoundManager(this);
		SetMusic (DataManager.Instance.GetMusic());
		SetSFX (DataManager.Instance.GetSFX ());
	}
	
	// Update is called once per frame
	void Update () {
		if (bMusicChange == true) {
			// Volume drops by one unit per second of frame time: from 1.0 at 60 fps (deltaTime
			// about 0.0167) it reaches zero after about 60 frames.
			musicSource.volume -= Time.deltaTime;
			
			if (musicSource.volume <= 0.0f) {
				bMusicChange = false;
				musicSource.Stop ();
				musicSource.clip = nextMusicClip;
				// When music is disabled the volume stays at zero, so the new clip plays silently
				// until SetMusic(true) raises it.
				if (DataManager.Instance.GetMusic () == true) {
					musicSource.volume = 1.0f;
				}
				
				musicSource.Play ();
			}
		}
	}

	public void PlayGameMusic()
	{
		// With the volume already at zero there is no fade: the clip is swapped at once and the
		// source is left stopped, so a later SetMusic(true) starts it because isPlaying is false.
		if (musicSource.volume <= 0.0f) {
			musicSource.Stop ();
			musicSource.clip = game_music;
		} else {
			nextMusicClip = game_music;
			bMusicChange = true;
			oldVolume = musicSource.volume;
		}
	}
	public void PlayLobbyMusic()
	{

		// Fades even when the volume is already zero; Update then swaps on its next frame, because
		// its check is less-than-or-equal.
		nextMusicClip = lobby_music;
		bMusicChange = true;
		oldVolume = musicSource.volume;
	}
	public void SetSFX(bool _enable)
	{
		if(_enable)
		{
			audioSource.volume = 1.0f;
		}
		else
		{
			audioSource.volume = 0.0f;
		}
	}

	public void SetMusic(bool _enable)
	{
		if(_enable)
		{
			musicSource.volume = 1.0f;
			if(musicSource.isPlaying == false)
				musicSource.Play ();
		}
		else
		{
			musicSource.volume = 0.0f;
		}
	}

	public void SetMusicVolume(float volume)
	{
		musicSource.volume = volume;
	}

	public float GetMusicVolume()
	{
		return musicSource.volume;
	}

	/// <summary>
	/// Plays a death clip for each monster kind; all six skeleton variants share skeleton_die, and
	/// indices not listed play nothing.
	/// </summary>
	public void PlaySFX(MonsterBase.MonsterIndex index)
	{
		switch (index) {
		case MonsterBase.MonsterIndex.ANGRY_BIRD:
			audioSource.PlayOneShot(bird_die);
			break;
		case MonsterBase.MonsterIndex.ZOMBI:
			audioSource.PlayOneShot(zombi_die);
			break;
		case MonsterBase.MonsterIndex.GOBLIN:
			audioSource.PlayOneShot(goblin_die);
			break;
		case MonsterBase.MonsterIndex.DRAGON:
			audioSource.PlayOneShot(dragon_die);
			break;
		case MonsterBase.MonsterIndex.MINI_DRAGON:
			audioSource.PlayOneShot(mini_dragon_die);
			break;
		case MonsterBase.MonsterIndex.RICHKING:
			audioSource.PlayOneShot(richking_die);
			break;
		case MonsterBase.MonsterIndex.ELF:
			audioSource.PlayOneShot(elf_die);
			break;
		case MonsterBase.MonsterIndex.GARGOYLE:
			audioSource.PlayOneShot(gargoyle_die);
			break;
		case MonsterBase.MonsterIndex.SKELETON:
		case MonsterBase.MonsterIndex.SKELETON_CHANG:
		case MonsterBase.MonsterIndex.SKELETON_ARCHER:
		case MonsterBase.MonsterIndex.LEVEL_SKELETON:
		case MonsterBase.MonsterIndex.LEVEL_SKELETON_CHANG:
		case MonsterBase.MonsterIndex.LEVEL_SKELETON_ARCHER:
			audioSource.PlayOneShot(skeleton_die);
			break;
		case MonsterBase.MonsterIndex.WOLF:
			audioSource.PlayOneShot(wolf_die);
			break;
		}
	}

	/// <summary>
	/// Values with no matching case play nothing, and several effects share a clip, such as both
	/// level-up values using levelUpSound.
	/// </summary>
	public void PlaySFX(SOUND_EFFECT index)
	{
		switch (index) {
		case SOUND_EFFECT.FIRE_BALL:
			audioSource.PlayOneShot(fireBall);
			break;

		case SOUND_EFFECT.THUNDER:
			audioSource.PlayOneShot(thunder);
			break;
		case SOUND_EFFECT.ARROW_SHOT:
			audioSource.PlayOneShot(fireBall);
			break;
		case SOUND_EFFECT.ARROW_SHOT_HIT:
			audioSource.PlayOneShot(thunder);
			break;


		case SOUND_EFFECT.GET_COIN:
			audioSource.PlayOneShot(CoinSound);
			break;

		case SOUND_EFFECT.GET_COIN_RARE:
			audioSource.PlayOneShot(getRedCrystal);
			break;

		case SOUND_EFFECT.GET_DOUBLE_SHOT:
			audioSource.PlayOneShot(getDoubleShot);
			break;
		case SOUND_EFFECT.GET_EXP_BOOK:
			audioSource.PlayOneShot(getExpBook);
			break;

		case SOUND_EFFECT.GET_MAGNET:
			audioSource.PlayOneShot(getMagnet);
			break;

		case SOUND_EFFECT.PLAYER_LEVEL_UP:
			audioSource.PlayOneShot(levelUpSound);
			break;
		case SOUND_EFFECT.COIN_LEVEL_UP:
			audioSource.PlayOneShot(levelUpSound);
			break;
		case SOUND_EFFECT.MAGIC_BALL:
			audioSource.PlayOneShot(fireBall);
			break;
		case SOUND_EFFECT.MAGIC_BALL_HIT:
			audioSource.PlayOneShot(thunder);
			break;
		case SOUND_EFFECT.SWORD_SHOT:
			audioSource.PlayOneShot(sword);
			break;
		case SOUND_EFFECT.SWORD_SHOT_HIT:
			audioSource.PlayOneShot(swordSlash);
			break;
		case SOUND_EFFECT.MISSILE_COLLISION:
			audioSource.PlayOneShot(playerFireColSound);
			break;
		case SOUND_EFFECT.ENEMY_MISSILE_DESTROY:
			audioSource.PlayOneShot(enemy_missile_destroy);
			break;
		case SOUND_EFFECT.CRITICAL_MISSILE_COLLISION:
			audioSource.PlayOneShot(critical_hit);
			break;
		case SOUND_EFFECT.BUY_SOUND:
			audioSource.PlayOneShot(buySound);
			break;
		}
	}
}
