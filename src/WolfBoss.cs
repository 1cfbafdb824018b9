/*
 * Runs a boss that cycles through three patterns: an aimed missile attack, a jump at the player,
 * and a walk to a random point near the top of the screen, with idle pauses between them.
 * NextPattern and PatternProcess choose and start a pattern. Animation user triggers in
 * MonsterTriggerEvent fire the missile and launch and end the jump. OnUpdateEnd moves the boss in
 * world space, detects arrival and counts idle time before the next pattern. Jump and walk targets
 * are lifted by the camera scroll expected during the trip. Knockback cancels the current pattern
 * and ends in an idle pause.
 */
using UnityEngine;
using SmoothMoves;

public class WolfBoss : MonsterBase
{
    /// <summary>
    /// Seconds of idle between patterns; doubled when knockback interrupts a jump and restored from
    /// originalIdleTime when knockback ends.
    /// </summary>
    public float IdleTime = 1f;
    public float StunTime = 1f;
    private float originalIdleTime;
    private float idleCurTime;
    /// <summary>
    /// True only while a jump is in flight, from the JumpStart trigger until arrival or knockback.
    /// </summary>
    private bool bJumpMove;
    /// <summary>
    /// While set, OnUpdateEnd keeps Idle playing and counts idleCurTime up to IdleTime, then starts
    /// the next pattern.
    /// </summary>
    private bool bIdle;
    private Vector3 targetPosition;
    /// <summary>
    /// Unit world-space direction of the current jump or walk; zero when not moving.
    /// </summary>
    private Vector3 targetDirectionDelta;

    public GameObject shootPerfabs;
    public GameObject warringPerfabs;

    private GameObject warning;

    private const float FPS_ATTACK = 15f;
    private const float FPS_JUMP = 15f;
    private const float FPS_WALK = 10f;
    public AudioClip attack;
    public AudioClip jump_attack;
    private enum Pattern
    {
        ATTACK, JUMP, MOVE,
        /// <summary>
        /// PATTERN_COUNT serves as the range limit for the random choice. During knockback it is
        /// also assigned as a value that no case in OnUpdateEnd handles.
        /// </summary>
        PATTERN_COUNT
    }
    private Pattern pattern;

    #region Unity_Callback
    protected override void OnStart()
    {
        originalIdleTime = IdleTime;
        monster.RegisterUserTriggerDelegate(MonsterTriggerEvent);
        NextPattern();
    }
    protected override void OnAwake()
    {
        base.OnAwake();
    }
    private void MonsterTriggerEvent(UserTriggerEvent triggerEvent)
    {
        if (triggerEvent.animationName == "JumpStart")
        {
            // The jump runs at twice the base speed. The target is lifted by the scroll during the
            // flight: at distance 200 and speed 100 the trip takes 2 s, so with scroll speed 10
            // the target rises 20.
            moveSpeed = originalMoveSpeed;
            moveSpeed *= 2;
            targetPosition = GameManager.Instance.GetPlayerPosition();
            targetPosition.z = 0;
            targetDirectionDelta = targetPosition - myTransform.position;
            float time = targetDirectionDelta.magnitude / moveSpeed;
            targetPosition.y += time * GameManager.Instance.GetMainCameraObject().GetscrollSpeed();
            targetDirectionDelta = targetPosition - myTransform.position;
            targetDirectionDelta.Normalize();
            
            bJumpMove = true;
            monster.CrossFade("JumpIng");
            GameManager.Instance.GetSoundManager().audioSource.PlayOneShot(jump_attack);
        }
        if (triggerEvent.animationName == "JumpEnd" && triggerEvent.boneName == "body")
        {
            
        }
        // The head-bone trigger of JumpEnd completes the landing: base speed and an idle pause.
        if (triggerEvent.animationName == "JumpEnd" && triggerEvent.boneName == "head")
        {
            moveSpeed = originalMoveSpeed;
            bIdle = true;
        }
        if (triggerEvent.animationName == "Attack")
        {
                // The missile is aimed at the player's position at the moment of the trigger.
                Vector3 targetDirection = GameManager.Instance.GetPlayerPosition() - myTransform.position;
                targetDirection.Normalize();
                GameObject shootObj = GameManager.Instance.GetMissileManager().PickupEnemyMissile(MissileManager.ENEMY_MISSILE_TYPE.WOLF_MISSILE);
                // A missing missile from the pool skips the shot.
                if (shootObj == null)
                    return;
                shootObj.transform.position = myTransform.position;
                shootObj.GetComponent<EnemyMissile>().targetDirection = targetDirection;
                GameManager.Instance.GetSoundManager().audioSource.PlayOneShot(attack);
        }
    }
    private Vector3 GetScreenToWorldPoint(Vector3 pos)
    {
        Vector3 result = GameManager.Instance.GetMainCamera().ScreenToWorldPoint(pos);
        result.z = 0;
        return result;
    }
    protected override void OnUpdateEnd()
    {
        if (bKnockback == true)
            return;
        switch (pattern)
        {
            case Pattern.ATTACK:
                // ATTACK ends as soon as its animation stops playing.
                if (monster.IsPlaying("Attack") == false)
                {
                    NextPattern();
                }
                break;
            case Pattern.JUMP:
            case Pattern.MOVE:
                // A JUMP holds still until the JumpStart trigger sets bJumpMove.
                if (pattern == Pattern.JUMP && bJumpMove == false)
                {

                }
                else
                {
                    Vector3 newMyPos = myTransform.position + targetDirectionDelta * moveSpeed * Time.deltaTime;
                    Vector3 dir = targetPosition - newMyPos;
                    dir.Normalize();
                    // Arrival test: if the direction from the stepped point to the target turns
                    // more than 30 degrees from the travel direction, the step reached or passed
                    // it. The boss then snaps onto the target.
                    if (Vector3.Angle(dir, targetDirectionDelta) > 30f)
                    {
                        targetDirectionDelta = Vector3.zero;
                        myTransform.position = targetPosition;
                        if (bJumpMove == true)
                        {
                            // Landing from a jump; the head trigger of JumpEnd then starts the
                            // idle pause.
                            monster.Play("JumpEnd");
                            bJumpMove = false;
                        }
                        else
                        {
                            int nShootIdle = Random.Range(0, 2);
                            // Range(0, 2) returns 0 or 1: arrival on a walk attacks or idles, half
                            // the time each.
                            if (nShootIdle > 0)
                            {
                                AttackPattern();
                            }
                            else
                            {
                                bIdle = true;
                            }
                        }
                    }
                    else
                    {
                        myTransform.position = newMyPos;
                    }
                    break;
                }
                break;
        }

        if (bIdle)
        {
            if (monster.IsPlaying("Idle") == false)
            {
                monster.CrossFade("Idle");
            }
            idleCurTime += Time.deltaTime;
            if (idleCurTime > IdleTime)
            {
                bIdle = false;
                idleCurTime = 0f;
                NextPattern();
            }
        }
    }
    /// <summary>
    /// Empty override: ending the damage motion changes no animation here, and the base method is
    /// not called.
    /// </summary>
    protected override void OnDamageMotionEnd()
    {

    }
    #endregion
    #region Custom_Callback
    public override void VirtualCreate(Vector3 pos)
    {
        // Each spawn starts idle at pos, not moving, with the base frame rates for Attack,
        // JumpStart and Walk.
        base.VirtualCreate(pos);
        myTransform.position = pos;
        targetPosition = myTransform.position;
        targetDirectionDelta = Vector3.zero;
        idleCurTime = 0f;
        bIdle = true;
        monster["Attack"].fps = FPS_ATTACK;
        monster["JumpStart"].fps = FPS_JUMP;
        monster["Walk"].fps = FPS_WALK;
    }
    protected override void OnSetLevel()
    {
        base.OnSetLevel();
        // Above level 2 the attack plays 1.2 times faster, and the jump and walk 1.3 times faster.
        if (level > 2)
        {
            monster["Attack"].fps = FPS_ATTACK * 1.2f;
            monster["JumpStart"].fps = FPS_JUMP * 1.3f;
            monster["Walk"].fps = FPS_WALK * 1.3f;
        }
    }
    protected override void KnockBackStart(Collider collider, float knockbacktime)
    {
        // Set before the base call so the pattern switch in OnUpdateEnd does nothing until
        // NextPattern picks again.
        pattern = Pattern.PATTERN_COUNT;
        base.KnockBackStart(collider, knockbacktime);
        // A jump in flight ends on the spot, and the idle pause is doubled until knockback ends.
        if(bJumpMove == true)
        {
            moveSpeed = originalMoveSpeed;
            monster.Play("JumpEnd");
            bJumpMove = false;
            IdleTime = IdleTime * 2;
        }
        bIdle = true;
    }
    protected override void KnockBackEnd()
    {
        base.KnockBackEnd();
        targetDirectionDelta = Vector3.zero;
        moveSpeed = originalMoveSpeed;
        // IdleTime returns to its original value, and the boss idles before its next pattern.
        IdleTime = originalIdleTime;
        bIdle = true;
    }
    private void AttackPattern()
    {
        // Integer Random.Range(0, 1) returns only 0, so this always picks ATTACK.
        pattern = (Pattern)Random.Range(0, 1);
        PatternProcess();
    }
    private void PatternProcess()
    {
        switch (pattern)
        {
            case Pattern.ATTACK:
                monster.Play("Attack");
                break;
            case Pattern.JUMP:
                monster.Play("JumpStart");
                bJumpMove = false;
                break;
            case Pattern.MOVE:
                {
                    Vector3 newPos;
                    if(GameManager.Instance.GetMainCameraObject().GetCameraScroll() == false)
                    {
                     // Destination height is 70% to 90% of the screen with a still camera, and 90%
                     // to 95% while it scrolls. While scrolling, the walk speed also gains 0.6 of
                     // the scroll speed.
                     newPos = new Vector3(0, Random.Range(Screen.height * 0.7f, Screen.height * 0.9f), 0);

                    }
                    else
                    {
                        moveSpeed = GameManager.Instance.GetMainCameraObject().GetscrollSpeed() * 0.6f + originalMoveSpeed;
                        newPos = new Vector3(0, Random.Range(Screen.height * 0.9f, Screen.height * 0.95f), 0);
                    }

                    
                    newPos = GameManager.Instance.GetMainCamera().ScreenToWorldPoint(newPos);
                    // Only y comes from the screen point; x becomes a random value between
                    // GameManager's minScreenX and maxScreenX, and z becomes 0.
                    newPos.x = Random.Range(GameManager.Instance.minScreenX, GameManager.Instance.maxScreenX);
                    newPos.z = 0;
                    Vector3 targetdir = newPos - myTransform.position;
                    // Travel time at moveSpeed sets how far the target is lifted to keep pace with
                    // the scroll, as in the jump.
                    float time = targetdir.magnitude / moveSpeed;
                    newPos.y += time * GameManager.Instance.GetMainCameraObject().GetscrollSpeed();
                    targetPosition = newPos;
                    targetDirectionDelta = targetPosition - myTransform.position;
                    targetDirectionDelta.Normalize();
                    monster.Play("Walk");

                }
                break;
        }
    }
    private void NextPattern()
    {
        // Picks ATTACK, JUMP or MOVE at random. Below 70% of screen height (80% while the camera
        // scrolls), MOVE is forced so the boss walks back up first.
        pattern = (Pattern)Random.Range(0, (int)Pattern.PATTERN_COUNT);
        float yValue = 0.7f;
        if(GameManager.Instance.GetMainCameraObject().GetCameraScroll() == true )
        {
            yValue = 0.8f;
        }
        if (GameManager.Instance.GetMainCamera().WorldToScreenPoint(myTransform.position).y < Screen.height * yValue)
        {
            pattern = Pattern.MOVE;
        }

        PatternProcess();
    }
    #endregion
}
