/*
 * Drives a boss that glides in screen space between random points in the upper part of the screen
 * and, on arriving, starts an attack animation. Animation user triggers call MonsterTriggerEvent.
 * Depending on the trigger, it fires a missile, picks a new destination, or queues a delayed
 * lightning strike at the player with a warning sprite and a darkened screen. OnUpdateEnd moves
 * the boss and ages the queued strikes, firing each once its warning time has passed. It also
 * moves the boss on when no animation is playing. VirtualCreate and VirtualDestroy reset this
 * state for pooled reuse.
 */
using UnityEngine;
using SmoothMoves;
using System.Collections.Generic;
public class Richking : MonsterBase
{
    private float curTime;
    private Vector3 targetPosition;
    /// <summary>
    /// Unit travel direction in screen space; Vector3.zero means the boss has arrived and holds
    /// position while an attack plays.
    /// </summary>
    private Vector3 targetDirectionDelta;
    /// <summary>
    /// Boss position in screen pixels with z kept at 0; movement is integrated here and converted
    /// back to world space each frame.
    /// </summary>
    private Vector3 screenPosition;
    public MissileManager.ENEMY_MISSILE_TYPE missileType;
    private float targetWaitTime = 1.0f;
    public GameObject warringPrefabs;
    /// <summary>
    /// Seconds between queuing a lightning strike and its landing; the warning sprite is given 0.1
    /// s longer.
    /// </summary>
    private float WARNING_TIME = 1.5f;
    public AudioClip audioAttack;
    public AudioClip audioMagicAttack;
    public AudioClip audioDeath;
    private List<GameObject> flashSpriteList;
    /// <summary>
    /// One queued lightning strike: seconds since it was queued and the world point it aims at.
    /// </summary>
    public struct AttackData
    {
        public float curTime;
        public Vector3 pos;
    }
    /// <summary>
    /// Set when a Magic_Long trigger queues a strike, so the next Magic_Long trigger is skipped and
    /// clears it.
    /// </summary>
    private bool bMagicShot;
    /// <summary>
    /// Seconds in a row that the monster animation has not been playing; past 0.15 s a new
    /// destination is chosen.
    /// </summary>
    private float bugFixTime;
    private List<AttackData> magicAttackList;
    #region Unity_Callback
    protected override void OnAwake()
    {
        base.OnAwake();
        flashSpriteList = new List<GameObject>();
    }
    protected override void OnStart()
    {
        screenPosition = GameManager.Instance.GetMainCamera().WorldToScreenPoint(myTransform.position);
        screenPosition.z = 0;
        // Random destination in the upper band of the screen; the direction is normalized so speed
        // doesn't depend on distance.
        targetPosition = new Vector3(Random.Range(Screen.width * 0.05f, Screen.width * 0.95f), Random.Range(Screen.height * 0.85f, Screen.height * 0.75f), 0);

        targetDirectionDelta = targetPosition - screenPosition;
        targetDirectionDelta.Normalize();
        

        magicAttackList = new List<AttackData>();

        // Animation user triggers drive missiles, strikes and destination changes through
        // MonsterTriggerEvent.
        monster.RegisterUserTriggerDelegate(MonsterTriggerEvent);
        InitWarningSprite();
    }
    private void InitWarningSprite()
    {
        // Pool of 10 warning sprites, all started hidden. If more than 10 strikes are pending at
        // once, ShowWarning finds no free sprite and that strike gets no warning.
        for(int i = 0 ; i < 10 ; ++i)
        {
            GameObject flashSprite = Instantiate(warringPrefabs) as GameObject;
            flashSprite.GetComponent<FlashSprite>().VirtualDestroy();
            flashSpriteList.Add(flashSprite);
        }
    }
    private void ShowWarning(Vector3 pos  )
    {
        // Uses the first hidden sprite only. pos is a copy of the caller's vector, so shifting its
        // z by -10 here leaves the caller's point unchanged.
        foreach(GameObject obj in flashSpriteList)
        {
            if(obj.active == false )
            {
                obj.GetComponent<FlashSprite>().LifeTime = WARNING_TIME + 0.1f;
                pos.z -= 10f;
                obj.GetComponent<FlashSprite>().VirtualCreate(GameManager.Instance.GetMainCamera().WorldToScreenPoint(pos));
                break;
            }
        }
    }
    private void MonsterTriggerEvent(UserTriggerEvent triggerEvent)
    {
        Debug.Log("triggerEvent");
        // A trigger on the head bone ends the current action by picking a new destination. A
        // trigger from the Attack animation fires a missile from the triggering bone, and every
        // other trigger queues a lightning strike.
        if(triggerEvent.boneName == "head")
        {
            NextTargetPosition();
        }
        else if(triggerEvent.animationName == "Attack")
        {
            ShootMissile(triggerEvent.boneTransform.position);
            GameManager.Instance.GetSoundManager().audioSource.PlayOneShot(audioAttack);
        }
        else
        {
            //마법 어택
            if(triggerEvent.animationName == "Magic_Long")
            {
                if(bMagicShot == false )
                {
                    // Range(0, 3) gives 0, 1 or 2. With the flag clear, a Magic_Long trigger skips
                    // when the roll is 1, one time in three. Otherwise it strikes and sets the
                    // flag, so the following Magic_Long trigger is skipped and clears it. Two
                    // consecutive Magic_Long triggers never both strike.
                    int nShotTurn = Random.Range(0,3);
                    if(nShotTurn == 1)
                        return;

                    bMagicShot = true;
                }
                else
                {
                    bMagicShot = false;
                    return;
                }
            }

            AttackData data;
            data = new AttackData();

            data.curTime = 0f;
            // The strike targets where the player stands now, and its warning shows there at once.
            data.pos = GameManager.Instance.GetPlayerPosition();

            ShowWarning(data.pos);

            magicAttackList.Add(data);
            // Each queued strike asks for the black screen; OnUpdateEnd dismisses it only once the
            // queue is empty.
            GameManager.Instance.GetBlackScreenUI().ShowBlackScreen();
        }
    }
    private Vector3 GetScreenToWorldPoint(Vector3 pos)
    {
        Vector3 result = GameManager.Instance.GetMainCamera().ScreenToWorldPoint(pos);
        // The world z is forced to 0, whatever depth the conversion gave.
        result.z = 0;
        return result;
    }

    protected override void OnUpdateEnd()
    {
        if (bKnockback == true)
            return;
        
        //주인공 롸온안에서 공격준비한 후에 맵이동해버리면 MonsterTriggerEvent함수가 불리지않는 버그가됨. 
        //버그치료를 위해서 특수로직
        if(monster.isPlaying == false)
        {
            Debug.Log("not play");
            // Counts only consecutive frames without a playing animation; any playing frame resets
            // it in the else branch.
            bugFixTime += Time.deltaTime;
            if(bugFixTime > 0.15f)
            {
                bugFixTime = 0f;
                NextTargetPosition();
            }
        }
        else
        {
            bugFixTime = 0f;
        }
        

        // Screen movement scales with 1% of screen height: on a 720-pixel screen with moveSpeed 10
        // the boss travels 10 * 7.2 = 72 pixels per second.
        float screenSpeedWeight = Screen.height * 0.01f;
        if (targetDirectionDelta == Vector3.zero)
        {
            // While holding position the boss rises in world space at the camera scroll speed. Its
            // screen position is re-read so the next move starts from where it is drawn.
            myTransform.position = myTransform.position + Vector3.up * Time.deltaTime * GameManager.Instance.GetMainCameraObject().GetscrollSpeed();
            screenPosition = GameManager.Instance.GetMainCamera().WorldToScreenPoint(myTransform.position);
            screenPosition.z = 0;
            curTime += Time.deltaTime;
            if (monster.IsPlaying("Attack") == false &&
                monster.IsPlaying("Magic") == false &&
                monster.IsPlaying("Magic_Long") == false)
            {
                // Once no attack animation is playing, a held boss picks its next destination.
                NextTargetPosition();
            }
        }
        else
        {
            Vector3 newMyScreenPos = screenPosition + targetDirectionDelta * moveSpeed * Time.deltaTime * screenSpeedWeight;
            Vector3 dir = targetPosition - newMyScreenPos;
            dir.Normalize();
            // Arrival test: the boss steps to a new point, then compares the direction from that
            // point to the target with the travel direction. If the angle exceeds 30 degrees, the
            // step has reached or passed the target. The boss then snaps onto the target, stops,
            // and chooses an attack.
            if(Vector3.Angle(dir, targetDirectionDelta) > 30f)
            {
                targetDirectionDelta = Vector3.zero;
                myTransform.position = GetScreenToWorldPoint(targetPosition);
                NextPattern();
                Debug.Log("NextPattern End");
            }
            else
            {
                screenPosition = newMyScreenPos;
                myTransform.position = GetScreenToWorldPoint(screenPosition);
            }
        }
        if(monster.IsPlaying("Attack") == false &&
        monster.IsPlaying("Magic") == false &&
        monster.IsPlaying("Magic_Long") == false)
        {
            monster.CrossFade("Idle");
            Debug.Log("Idle ing");
        }

        //마법 공격
        if (magicAttackList.Count > 0 )
        {
            // Entries are struct copies, so each aged timer is written back into the list before
            // it is tested.
            for(int i = 0 ; i < magicAttackList.Count ; ++i)
            {
                AttackData data = magicAttackList[i];
                data.curTime += Time.deltaTime;
                magicAttackList[i] = data;
                //공격순간
                if (magicAttackList[i].curTime > WARNING_TIME)
                {
                    // The strike keeps its queued x but lands at the player's current y.
                    data.pos.y = GameManager.Instance.GetPlayerPosition().y;
                    GameManager.Instance.GetEffectManager().PlayEffect(EffectManager.EFFECT_TYPE.THUNDER_BOLT, data.pos);
                    magicAttackList.RemoveAt(i);
                    GameManager.Instance.GetSoundManager().PlaySFX(SoundManager.SOUND_EFFECT.THUNDER);
                }
            }

            // The black screen is dismissed once no strikes remain queued.
            if(magicAttackList.Count == 0)
                GameManager.Instance.GetBlackScreenUI().DisappearBlackScreen();
        }
    }
    #endregion
    #region Custom_Callback
    private void NextPattern()
    {
        float yValue = 0.5f;
        // Below half the screen height the boss moves again instead of attacking, so attacks only
        // start from the upper half.
        if (GameManager.Instance.GetMainCamera().WorldToScreenPoint(myTransform.position).y < Screen.height * yValue)
        {
            NextTargetPosition();
            return;
        }

        // 0 starts a magic animation and 1 the missile Attack animation. Within magic, Range(0, 3)
        // picks Magic_Long on 0, one time in three, and Magic otherwise.
        int nAttackType = Random.Range(0, 2); //0일경우 마법공격, 1일경우 바로
        switch (nAttackType)
        {
            case 0:
                //마법공격
                int nTurn = Random.Range(0,3);
                if( nTurn == 0)
                {
                    monster.CrossFade("Magic_Long");
                }
                else
                {
                    monster.CrossFade("Magic");
                }
                GameManager.Instance.GetSoundManager().audioSource.PlayOneShot(audioMagicAttack);
                Debug.Log("magic");
                break;
            case 1:
                //투사체 공격
                monster.CrossFade("Attack");
                Debug.Log("attack");
                break;
        }

    }

    protected override void KnockBackStart(Collider collider, float knockbackTime)
    {
        base.KnockBackStart(collider, knockbackTime);
        // A zero direction stops movement during the knockback.
        targetDirectionDelta = Vector3.zero;
        monster.Play("Idle");
    }

    protected override void KnockBackEnd()
    {
        base.KnockBackEnd();
        targetWaitTime = 2f;
        // The screen position is re-read from where the knockback left the boss, so the new
        // destination's direction starts from there.
        screenPosition = GameManager.Instance.GetMainCamera().WorldToScreenPoint(myTransform.position);
        screenPosition.z = 0;
        targetPosition = screenPosition;
        moveSpeed = originalMoveSpeed;
        NextTargetPosition();
        curTime = 0f;

    }

    public override void VirtualDestroy()
    {
        base.VirtualDestroy();
        targetPosition = Vector3.zero;
        targetDirectionDelta = Vector3.zero;
        curTime = 0;
        targetWaitTime = 2f;
        moveSpeed = originalMoveSpeed;
        // All warning sprites are hidden and the black screen dismissed; queued strikes are
        // cleared in VirtualCreate.
        foreach(GameObject obj in flashSpriteList)
        {
            obj.GetComponent<FlashSprite>().VirtualDestroy();
        }

        GameManager.Instance.GetBlackScreenUI().DisappearBlackScreen();
    }
    public override void VirtualCreate(Vector3 pos)
    {
        base.VirtualCreate(pos);
        
        screenPosition = GameManager.Instance.GetMainCamera().WorldToScreenPoint(myTransform.position);
        screenPosition.z = 0;
        targetPosition = new Vector3(Random.Range(Screen.width * 0.1f, Screen.width * 0.9f), Random.Range(Screen.height * 0.65f, Screen.height * 0.75f), 0);

        targetDirectionDelta = targetPosition - screenPosition;
        targetDirectionDelta.Normalize();

        // magicAttackList is created in OnStart, so it is still null if VirtualCreate runs before
        // that.
        if(magicAttackList != null)
            magicAttackList.Clear();

        monster.Stop();
        monster.Play("Idle");
    }
    private void ShootMissile(Vector3 pos)
    {
        pos.z -= 0.1f;
        int nCount = 1;
        // Spreads nCount missiles 25 units apart around pos. With nCount 1, nParity is 1 and nHalf
        // 0, so i 0 equals nHalf and the single missile leaves at pos. With nCount 2, nHalf is 1:
        // i 0 moves 25 - 12.5 = 12.5 left and i 1 moves 25 * 1 - 12.5 = 12.5 right.
        for (int i = 0; i < nCount; ++i)
        {
            int nParity = nCount % 2;
            Vector3 newPos = pos;
            int nHalf = (int)(nCount *0.5);
            if (nParity == 0)
            {
                if(nHalf > i)
                {
                    newPos.x -= 25f * (i + 1) - 12.5f;
                }
                else
                {
                    newPos.x += 25f * ((i + 1) - nHalf) - 12.5f;
                }
            }
            else
            {
                if(nHalf > i)
                    newPos.x -= 25f * (i + 1);
                else if(nHalf == i)
                {
                    //Do Nothing
                }
                else
                    newPos.x += 25f * ((i) - nHalf);
            }
            
            
            GameObject missile = GameManager.Instance.GetMissileManager().PickupEnemyMissile(missileType);
            // When the pool has no free missile, that missile is skipped.
            if (missile == null)
                continue;
            missile.transform.position = newPos;
            missile.GetComponent<EnemyMissile>().targetDirection = Vector3.down;
            GameManager.Instance.GetSoundManager().PlaySFX(SoundManager.SOUND_EFFECT.FIRE_BALL);
        }
    }

    private void NextTargetPosition()
    {
        // New destination between 10% and 90% of the width, in the 65% to 75% height band. The
        // direction is taken from screenPosition, so that must be current when this runs.
        targetPosition = new Vector3(Random.Range(Screen.width * 0.1f, Screen.width * 0.9f), Random.Range(Screen.height * 0.75f, Screen.height * 0.65f), 0);

        targetDirectionDelta = targetPosition - screenPosition;
        targetDirectionDelta.Normalize();
        monster.CrossFade("Idle");
        Debug.Log("NextTargetPosition");
    }
    #endregion
}
