/*
 * Moves a zombie down the screen in a walk-and-pause cycle. Once it nears the player's height, it
 * switches to a charge along a direction fixed at that moment. A hit slows it to a tenth of its
 * speed for 0.08 seconds. Level raises its walk speed, and knockback cancels a charge and ends in
 * a pause. VirtualDestroy resets the state for pooled reuse.
 */
using UnityEngine;
using SmoothMoves;

public class ZombiMonster : MonsterBase
{
    public float RunToPlayerDistanceRate = 0.1f;
    public float MinStopTime = 1f;
    public float MaxStopTime = 2f;
    public float MoveStopInterval = 3f;
    /// <summary>
    /// Length of the current pause, rolled between MinStopTime and MaxStopTime each time a pause
    /// starts.
    /// </summary>
    private float MoveStopTime = 1f;
    private Vector3 targetDirectionDelta;
    private bool bRuntoPlayer;
    /// <summary>
    /// Timer shared by the walk and pause phases; reset at each switch between them.
    /// </summary>
    private float CurTime;
    private bool bMoveStop;
    private float slowMoveCurTime;
    private float slowMoveTargetTime = 0.08f;
    private bool bSlow;
    private float OriginalWalkFps;

    #region Unity_Callback
    protected override void OnAwake()
    {
        base.OnAwake();

    }
    protected override void OnStart()
    {
        OriginalWalkFps = monster["Walk"].fps;
    }
    protected override void OnUpdateEnd()
    {
        if (gameObject.active == false)
        {
            return;
        }

        if (bRuntoPlayer == false && bMoveStop == false)
        {
            // The charge starts when the zombie is less than 30 plus the scroll speed above the
            // player, or anywhere below the player.
            if (myTransform.position.y - GameManager.Instance.GetPlayerPosition().y < 30f+ GameManager.Instance.GetMainCameraObject().GetscrollSpeed())
            {
                RunToPlayer();
            }
        }

        float targetMoveSpeed = moveSpeed;
        // After a hit, speed drops to 10% until slowMoveCurTime passes 0.08 s. A hit while already
        // slowed doesn't restart the timer.
        if (bSlow == true)
        {
            slowMoveCurTime += Time.deltaTime;
            if (slowMoveCurTime > slowMoveTargetTime)
            {
                bSlow = false;
                slowMoveCurTime = 0;
            }
            targetMoveSpeed = moveSpeed * 0.1f;
        }
        if (bRuntoPlayer == true)
        {
            // The charge keeps the direction fixed when it began and doesn't track the player
            // afterwards.
            myTransform.Translate(targetDirectionDelta * Time.deltaTime * targetMoveSpeed);
        }
        else
        {
            if (bMoveStop)
            {
                CurTime += Time.deltaTime;
                if (CurTime > MoveStopTime)
                {
                    CurTime = 0f;
                    bMoveStop = false;
                    monster.CrossFade("Walk");
                }
            }
            else
            {
                // The zombie walks for MoveStopInterval seconds, then pauses for a freshly rolled
                // MoveStopTime.
                CurTime += Time.deltaTime;
                if (CurTime > MoveStopInterval)
                {
                    CurTime = 0f;
                    bMoveStop = true;
                    MoveStopTime = Random.Range(MinStopTime, MaxStopTime);
                    monster.CrossFade("Idle");
                }
                myTransform.Translate(new Vector3(0, -targetMoveSpeed * Time.deltaTime, 0));
            }
        }
    }
    protected override void OnDamageMotionEnd()
    {
        // After damage the animation matches the state: Walk while walking or charging, Idle
        // during a pause.
        if (bMoveStop == false || bRuntoPlayer == true)
        {
            monster.CrossFade("Walk");
        }
        else
        {
            monster.CrossFade("Idle");
        }
    }
    protected override void DamageProcess(ColliderTriggerEvent col_trigger_event, MyMissile missile)
    {
        base.DamageProcess(col_trigger_event, missile);
        bSlow = true;
    }
    #endregion

    #region Custom_Callback
    private void RunToPlayer()
    {
        // Speed restarts from the base value, so a level bonus is not kept. The charge runs at 1.5
        // times originalMoveSpeed, with the walk at double its frame rate.
        moveSpeed = originalMoveSpeed;
        monster["Walk"].fps = OriginalWalkFps;
        bRuntoPlayer = true;
        moveSpeed *= 1.5f;
        // With the player above, the zombie heads straight down; otherwise it aims at the player's
        // current position.
        if( GameManager.Instance.GetPlayerPosition().y > myTransform.position.y)
        {
            targetDirectionDelta = Vector3.down;
        }
        else
        {
            targetDirectionDelta = GameManager.Instance.GetPlayerPosition() - myTransform.position;
        }
        targetDirectionDelta.Normalize();
        monster["Walk"].fps = OriginalWalkFps * 2f;
        monster.CrossFade("Walk");
    }
    public override void VirtualDestroy()
    {
        base.VirtualDestroy();
        // A charge doubled the walk's frame rate; the pooled zombie walks at its own again.
        if (bRuntoPlayer == true)
        {
            monster["Walk"].fps = OriginalWalkFps;
        }
        bRuntoPlayer = false;
        bMoveStop = false;
        CurTime = 0;
        bSlow = false;
        slowMoveCurTime = 0f;
        targetDirectionDelta = Vector3.zero;
    }
    protected override void OnSetLevel()
    {
        base.OnSetLevel();
        // Level is capped at 20, so level 25 gives originalMoveSpeed + 30.
        int newLevel = level;
        if (newLevel > 20)
            newLevel = 20;
        moveSpeed = originalMoveSpeed + (newLevel * 1.5f);
    }
    public override void VirtualCreate(Vector3 pos)
    {
        base.VirtualCreate(pos);
    }
    protected override void KnockBackStart(Collider collider, float knockbackTime)
    {
        // Knockback cancels the charge and resets speed to the base value, dropping any level
        // bonus.
        moveSpeed = originalMoveSpeed;
        base.KnockBackStart(collider, knockbackTime);
        bRuntoPlayer = false;
    }

    protected override void KnockBackEnd()
    {
        moveSpeed = originalMoveSpeed;
        base.KnockBackEnd();
        bRuntoPlayer = false;
        // After knockback the zombie starts in a pause, using the last rolled stop time, timed
        // from now.
        bMoveStop = true;
        CurTime = 0f;
        monster["Walk"].fps = OriginalWalkFps;
    }
    #endregion
}
