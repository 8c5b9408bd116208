/*
 * Drives the player character on top of MyCharacterController: running, a chained ground combo,
 * jump attack, dash and dash attack, a charged skill, damage, death and respawn. Most behaviour
 * goes through the shared State flags. An attack clears CanSwitchAttack, and its coroutine sets it
 * again after the animation length; CourAttack1 then chains the next combo step while AttackIndex
 * is below CountAttack. Each Update picks camera smoothing and gravity by ground contact, reports
 * camera movement, kills the player below y 0, clamps x to the camera bounds and then chooses the
 * animation. Stats come from the equipped armor and weapon levels, and TriggerEnter applies damage
 * and ComboData knockdown to what the attack triggers touch.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Com.LuisPedroFonseca.ProCamera2D;
using DG.Tweening;
using Spine.Unity;
using UnityEngine;

public class Player : MyCharacterController
{
    public AudioSource StepLoop;
    public bool IsLive;

    [Header("PlayerInfor")]
    public float PlayerHp;
    public float PlayerMaxHp;
    public int PlayerLevel;
    public int PlayerType;
    public float PlayerArmor;
    public float PlayerDam;

    /// <summary>
    /// Assigned in Awake, so it refers to the Player that woke most recently.
    /// </summary>
    public static Player Instance;
    /// <summary>
    /// Invoked every Update with how far the main camera moved since the last frame; the value is
    /// camera movement, not player movement.
    /// </summary>
    public static Action<Vector2> OnPlayerChangePosition;

    #region Spine param
    [Header("Spine infor")]
    public Spine.Unity.SkeletonAnimation SpinAni;

    [SpineSkin]
    public List<string> PlayerSkinName;

    public PlayerAnimation AnimName;
    public MeshRenderer Render;
    #endregion

    /// <summary>
    /// Main camera position at the last Update, used to build the OnPlayerChangePosition delta.
    /// </summary>
    private Vector3 _oldPosition;
    private ProCamera2DNumericBoundaries _cameraBounds;
    private Vector3 _tempPosition;

    [HideInInspector]
    public ProCamera2D _proCamera2D;

    public Spine.Unity.Modules.SkeletonGhost SpineGhost;

    #region Triggers

    public GameObject Trigger1;
    public GameObject Trigger2;
    public GameObject Trigger3;
    public GameObject Trigger4;
    public GameObject TriggerDash;
    public GameObject TriggerSkill;
    public GameObject TriggerJump;

    #endregion

    [Header("Transform")]
    public Transform HeartTrans;
    public Transform CollectRegion;

    #region 
    /// <summary>
    /// ProCamera2D vertical follow smoothness: SmoothMax is used while grounded and SmoothMin while
    /// airborne.
    /// </summary>
    public float SmoothMin = 0.2f;
    public float SmoothMax = 0.2f;

    public float SmoothXMin = 0.2f;
    public float SmoothXmax = 0.2f;
    #endregion
    public Vector3 DefaultPos;
    Tweener _hitTween;
    private float _countDelayFall;

    private PlayerInput _input;

    /// <summary>
    /// Respawn point for Revive; a full reinit puts it back to DefaultPos.
    /// </summary>
    public Vector3 CheckPointPosition;

    #region dam
    /// <summary>
    /// Handle to the running ExitTakeDam, so that a new hit restarts the recovery timer instead of
    /// adding a second one.
    /// </summary>
    private Coroutine _exitTakeDam;
    /// <summary>
    /// True while the red hit flash runs, so that overlapping hits don't start another tween.
    /// </summary>
    private bool _isAniRunning;
    #endregion

    #region Skill 2
    /// <summary>
    /// Last attack coroutine that was started; StopAttack stops it.
    /// </summary>
    private Coroutine _attack;
    #endregion

    #region Attack param
    /// <summary>
    /// Length of the last attack animation, passed to the attack coroutines as their timeout.
    /// </summary>
    private float duration;
    /// <summary>
    /// Pooled effect spawned while the skill charges; it is despawned when the skill is released or
    /// cancelled.
    /// </summary>
    private Transform _startSkillEffect;
    public bool IsSkillAttack;

    #region Dash
    public float DashSpeed = 20f;
    public float DashTime = 0.2f;
    /// <summary>
    /// Running Dash coroutine; a dash attack stops it to cut the dash short.
    /// </summary>
    Coroutine _coroutineDash;
    #endregion
    #endregion
    /// <summary>
    /// DefaultPos records the placed position before any reset moves the player, and it later
    /// serves as the spawn point and default checkpoint.
    /// </summary>
    public override void Awake()
    {
        Instance = this;

        base.Awake();
        ResetPosition();
        _cameraBounds = Camera.main.GetComponent<ProCamera2DNumericBoundaries>();
        _proCamera2D = Camera.main.GetComponent<ProCamera2D>();
        DefaultPos = transform.position;
        Render = SpinAni.gameObject.GetComponent<MeshRenderer>();
        _input = GetComponent<PlayerInput>();
    }

    /// <summary>
    /// Casts a 30-unit ray down from y 20 at pos.x, so it covers y 20 to -10, and places the player
    /// one unit above the ground it hits. Only pos.x matters. With no ground in that span the
    /// position is left unchanged, but the camera is reset either way.
    /// </summary>
    void SetPlayerPosition(Vector3 pos)
    {
        RaycastHit2D hit = Physics2D.Raycast(new Vector2(pos.x, 20), Vector2.down, 30, GroundMask);
        if (hit.collider != null)
        {
            Transform.position = hit.point + Vector2.up;
        }
        _proCamera2D.Reset(true, true, true);
    }

    public override void Start()
    {
        base.Start();
        InitPlayerInfor();
    }

    /// <summary>
    /// Order matters: ground state is settled first, then the camera delta, fall-out check and x
    /// clamp, then animation selection, and the base controller update comes last.
    /// </summary>
    public override void Update()
    {
        if (IsGround)
        {
            _proCamera2D.VerticalFollowSmoothness = SmoothMax;

            // Dash is enabled again and attack flags are cleared only once upward motion has
            // stopped, so leaving the ground on a jump doesn't reset them.
            if (Rigid.velocity.y <= 0)
            {
                State.CanDash = true;
                State.IsJumpAttack = false;
                State.IsAttacking = false;
            }
            if (State.IsMoveLeft || State.IsMoveRight)
            {
                PlayRunSound();
            }
        }
        else
        {
            StopRunSound();
            _proCamera2D.VerticalFollowSmoothness = SmoothMin;

            if (State.IsJumpAttack)
            {

                if (Rigid.velocity.y < 0)
                {
                    // A falling jump attack drops at eight times the default gravity;
                    // UpdateAnimation sets DefaultGravity again once the player is grounded and
                    // free to act.
                    Rigid.gravityScale = DefaultGravity * 8;
                }

            }
        }

        // The delta is worked out before _oldPosition is overwritten on the next line.
        if (OnPlayerChangePosition != null)
            OnPlayerChangePosition(Camera.main.transform.position - _oldPosition);

        _oldPosition = Camera.main.transform.position;

        CheckFallingOut();
        LimmitX();

        UpdateAnimation();
        base.Update();
    }

    /// <summary>
    /// Ignored while an attack has CanSwitchAttack cleared, while hurt, or while dashing. Otherwise
    /// it cancels IsAttacking, turns left and moves MoveSpeed units per second if CanMoveLeft
    /// allows.
    /// </summary>
    public void MoveLeft()
    {

        if (!(State.CanSwitchAttack) || State.IsTakeHit || State.IsDashing)
            return;
        State.IsAttacking = false;

        if (!IsFacingLeft)
        {
            SetFacingLeft();
        }

        if (CanMoveLeft)
        {
            Transform.Translate(Vector3.left * MoveSpeed * Time.deltaTime);
        }

    }
    /// <summary>
    /// Mirror of MoveLeft for the right side.
    /// </summary>
    public void MoveRight()
    {
        if (!(State.CanSwitchAttack) || State.IsTakeHit || State.IsDashing)
            return;
        State.IsAttacking = false;



        if (IsFacingLeft)
        {
            SetFacingRight();
        }

        if (CanMoveRight)
        {
            Transform.Translate(Vector3.right * MoveSpeed * Time.deltaTime);
        }
    }
    /// <summary>
    /// Respawns at CheckPointPosition. When a scene is loaded it resets the map around the
    /// checkpoint x, then clears bullets, enemies and items and zeroes the wave count. It
    /// reinitialises with resetPosition 1 before activating the object again, since SetPlayerDie
    /// deactivated it.
    /// </summary>
    public void Revive()
    {

        if (SceneInforObj.CurScene != null)
        {
            GameController.Instance.UnlockCamSizeWithReset(SceneInforObj.CurScene.GetCamSize());
            MapManager.Instance.ResetScenes(CheckPointPosition.x);
        }

        EnemyManager.Instance.DespawnAllBullets();
        EnemyManager.Instance.DespawnAllEnemies();
        ItemManager.Instance.DespawnAllItem();
        GameController.NumberOfEnermyOfWave = 0;
        InitPlayerInfor(1);
        gameObject.SetActive(true);

        PageManager.Instance.NumberCoinObj.SetActive(false);

        PlayerHp = PlayerMaxHp;
        PageManager.Instance.GamePage.ResetHpBar();
        _proCamera2D.Reset(true, true, true);

    }

    /// <summary>
    /// Any obstacle contact kills the player whatever dam is; IsLive makes it happen only once
    /// while alive.
    /// </summary>
    public void PlayerHitObstacle(float dam)
    {
        if (IsLive)
        {
            RunHitMatColor();
            IsLive = false;
            SetPlayerDie();
        }
    }
    /// <summary>
    /// Rebuilds the player for play: cancels dash and skill, clears input, reloads armor, max HP
    /// and base damage from the equipped items' current levels, refills HP, clears the state flags
    /// and hit tint, then places the player. resetPosition 0 moves to DefaultPos and resets the
    /// checkpoint, 1 moves to CheckPointPosition, and any other value keeps the current position.
    /// </summary>
    public void InitPlayerInfor(int resetPosition = 0)
    {
        Rigid.bodyType = RigidbodyType2D.Dynamic;

        if (State.IsDashing)
        {
            SpineGhost.ghostingEnabled = false;
            ResetDash();
        }

        if (IsSkillAttack)
        {
            StopSkill();
        }

        _input.IsPress = false;

        var userData = GameData.Instance.UpgradeData;
        SpinAni.loop = true;
        SpinAni.AnimationName = AnimName.Idle;
        // The stored upgrade level is used directly as an index into Levels, so it must be a valid
        // index.
        var armorSkinLevel = userData.Armors[userData.CurArmorEquipped].Level;
        var armorInfor = GameData.UpgradeLevelData.Armors[userData.CurArmorEquipped].Levels[armorSkinLevel];

        PlayerArmor = armorInfor.Armor;
        PlayerMaxHp = armorInfor.Hp;

        var weaponSkinLevel = userData.Weapons[userData.CurWeaponquipped].Level;
        var weaponInfor = GameData.UpgradeLevelData.Weapons[userData.CurWeaponquipped].Levels[weaponSkinLevel];
        PlayerDam = weaponInfor.DamBase;

        PlayerHp = PlayerMaxHp;
        ResetState();
        IsLive = true;

        #region Reset Color
        // Kills any hit flash on the shared material and restores its _Black colour; because the
        // material is shared, this reaches every renderer that uses it.
        Render.sharedMaterial.DOKill();
        Render.sharedMaterial.SetColor("_Black", Color.black);
        #endregion

        if (resetPosition == 0)
        {
            SetPlayerPosition(DefaultPos);
            ResetCheckPoint();
        }
        else if (resetPosition == 1)//set pos by checkpoint
        {
            SetPlayerPosition(CheckPointPosition);
        }

        SetFacingRight();
    }

    /// <summary>
    /// Returns the action flags to idle and allows switching again; CanDash and CanDashAttack are
    /// left as they are.
    /// </summary>
    void ResetState()
    {
        State.IsDashing = false;
        State.IsAttacking = false;
        State.DelayDash = false;
        State.IsTakeHit = false;
        State.CanSwitchAttack = true;
        State.CanSwitchAttack3 = true;
        State.IsFalling = false;
        State.IsJumping = false;

        State.IsMoveLeft = false;
        State.IsMoveRight = false;
        State.IsJumpAttack = false;
    }

    /// <summary>
    /// Armor is subtracted first with a floor of zero, then the result is doubled. For example, 30
    /// damage against 10 armor becomes 40, while 8 against 10 becomes 0 but still plays the hit
    /// reaction.
    /// </summary>
    public void TakeDamFromEnemy(float dam)
    {
        dam = Mathf.Max(dam - PlayerArmor, 0);
        dam *= 2;
        TakeDam(dam);
    }
    /// <summary>
    /// A dash makes the player fully immune. Otherwise this turns off ghosting, plays the hurt
    /// reaction while alive, subtracts dam and updates the bar with the HP ratio. At zero or below
    /// it shakes the camera and dies, and SetPlayerDie zeroes the HP that went negative.
    /// </summary>
    public void TakeDam(float dam)
    {
        if (State.IsDashing)
            return;

        if (SpineGhost.ghostingEnabled)
        {
            SpineGhost.ghostingEnabled = false;
        }

        if (IsLive)
        {
            SetTakeDam();
        }

        PageManager.Instance.GamePage.PlayerTakeHit();
        PlayerHp -= dam;
        GamePage.Instance.UpdateHp(PlayerHp / PlayerMaxHp);


        if (PlayerHp <= 0)
        {
            GameController.Instance.ShakeCamera();
            SetPlayerDie();
        }
    }

    /// <summary>
    /// Frees the attack flags and stops the last attack coroutine, so no chained combo step
    /// follows.
    /// </summary>
    public void StopAttack()
    {
        State.IsAttacking = false;
        State.IsJumpAttack = false;
        State.CanSwitchAttack = true;
        if (_attack != null)
        {
            StopCoroutine(_attack);
        }
    }
    /// <summary>
    /// Zeroes HP, stops every coroutine on this object and deactivates it. CancelInvoke runs before
    /// the new Invoke, so pending RemoveDelayDash calls are dropped and only the game-over call two
    /// seconds later stays scheduled.
    /// </summary>
    public void SetPlayerDie()
    {
        SpinAni.AnimationName = AnimName.Idle;
        PlayerHp -= PlayerHp;
        GamePage.Instance.UpdateHp(PlayerHp / PlayerMaxHp);
        StopAllCoroutines();
        CancelInvoke();
        IsLive = false;
        gameObject.SetActive(false);
        SoundController.PlaySoundEffect(SoundController.Instance.PlayerDie);
        EffectManager.Instance.Spawner.Spawn(EffectManager.Instance.PlayerDie).position =
            Transform.position;

        PageManager.Instance.ControlPage.Hide();

        Invoke("DelayShowGameover", 2f);
    }

    /// <summary>
    /// Called by name through Invoke from SetPlayerDie, so renaming it breaks that delayed call.
    /// </summary>
    public void DelayShowGameover()
    {
        PageManager.Instance.GamePopup.SetGameover();
    }

    /// <summary>
    /// Cancels a charging skill, locks actions with IsTakeHit and restarts the 0.4 s recovery
    /// timer; each hit inside that window extends the stun rather than ending it early.
    /// </summary>
    public void SetTakeDam()
    {
        if (IsSkillAttack)
        {
            StopSkill();
        }

        State.IsTakeHit = true;
        RunHitMatColor();

        if (_exitTakeDam != null)
        {
            StopCoroutine(_exitTakeDam);
        }

        _exitTakeDam = StartCoroutine(ExitTakeDam(0.4f));
        SpinAni.loop = false;
        SpinAni.AnimationName = AnimName.TakeDam;

        SoundController.PlaySoundEffect(SoundController.Instance.PlayerTakeHit);
    }

    /// <summary>
    /// Tweens _Black to red in 0.05 s and back again (two yoyo loops, about 0.1 s), and the flag
    /// keeps a second flash from starting mid-tween.
    /// </summary>
    private void RunHitMatColor()
    {
        if (!_isAniRunning)
        {
            _isAniRunning = true;
            Render.sharedMaterial.DOColor(Color.red, "_Black", 0.05f).SetLoops(2, LoopType.Yoyo).OnComplete(() =>
            {
                _isAniRunning = false;
            });
        }
    }

    /// <summary>
    /// After the delay, ends the hurt lock and reopens switching, which also drops any attack the
    /// hit interrupted.
    /// </summary>
    private IEnumerator ExitTakeDam(float time)
    {
        yield return new WaitForSeconds(time);
        State.IsTakeHit = false;

        State.IsAttacking = false;

        State.CanSwitchAttack = true;
    }
    /// <summary>
    /// Returns early while hurt, locked by an attack, or dashing, so their animations are not
    /// overwritten. When grounded and not rising, it plays the looping run while moving or idle
    /// while not attacking, and resets gravity. When airborne, jumping and falling, it plays
    /// JumpDown once at 1.5x speed and clears IsJumping on contact.
    /// </summary>
    public void UpdateAnimation()
    {
        if (State.IsTakeHit || !State.CanSwitchAttack || State.IsDashing)
            return;

        if (IsGround && Rigid.velocity.y <= 0)
        {
            if (State.IsMoveLeft)
            {
                SpinAni.loop = true;
                SpinAni.AnimationName = AnimName.Run;
            }
            else if (State.IsMoveRight)
            {
                SpinAni.loop = true;
                SpinAni.AnimationName = AnimName.Run;
            }
            else if (!State.IsAttacking && !State.IsAttacking)
            {
                State.IsJumping = false;
                SpinAni.loop = true;
                SpinAni.AnimationName = AnimName.Idle;
            }

            Rigid.gravityScale = DefaultGravity;
        }
        else
        {
            if (State.IsJumping)
            {
                if (Rigid.velocity.y <= 0)
                {
                    SpinAni.loop = false;
                    SpinAni.timeScale = 1.5f;
                    SpinAni.AnimationName = AnimName.JumpDown;
                    if (IsGround)
                    {
                        State.IsJumping = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Entry point for every attack, where attackType is the ground combo step. In the air it does
    /// a single jump attack. On the ground during the dash-attack window, with combo 3 unlocked, it
    /// becomes the dash attack. Otherwise it steps 0.3 units forward when the side check clears,
    /// plays the step's animation and starts CourAttack1, which can call back here with the next
    /// step.
    /// </summary>
    public void Attack1(int attackType = 1)
    {
        if (!State.CanSwitchAttack)
            return;

        UpdateFacingAttack();

        if (!IsGround)
        {
            if (State.IsDashing)
            {
                ResetDash();
            }

            State.IsAttacking = true;
            State.CanSwitchAttack = false;
            State.IsJumpAttack = true;

            if (Rigid.velocity.y <= 0)
            {
                // The hop height depends on how far the player is below the jump peak. With g =
                // |Gravity/DefaultGravity|, timeToApex = timeToJumpApex - sqrt(2d/g). For example,
                // g 20, timeToJumpApex 0.5 and d 0.9 give 0.5 - 0.3 = 0.2, so the upward velocity
                // is 4.
                float distance = GetDistanceFormGround();
                distance = maxJumpHeight - distance;

                float timeToApex = timeToJumpApex - Mathf.Sqrt(Mathf.Abs((2 * distance) / (-(Gravity / DefaultGravity))));

                float attackJumpVelocity = Mathf.Abs(Gravity / DefaultGravity) * timeToApex;

                Rigid.gravityScale = DefaultGravity;
                Rigid.velocity = new Vector2(Rigid.velocity.x, attackJumpVelocity);
            }

            // Starts the jump attack animation 0.2 s in, skipping its opening.
            SpinAni.state.SetAnimation(0, AnimName.JumpAttack, false).trackTime = 0.2f;
            SoundController.PlaySoundEffect(SoundController.Instance.JumpAttack);
        }
        else
        {
            // CanDashAttack is true during a dash and for 0.2 s after it; this stops the dash
            // coroutine and clears the flag so it fires only once.
            if (State.CanDashAttack && ComboData.CanUseCombo3)
            {

                StopCoroutine(_coroutineDash);
                State.CanDashAttack = false;

                ResetDash();
                State.IsAttacking = true;
                State.CanSwitchAttack = false;

                SpinAni.loop = false;
                SpinAni.AnimationName = AnimName.DashAttack;
                duration = GameHelper.GetAnimationLeng(SpinAni, AnimName.DashAttack);
                _attack = StartCoroutine(CourAttack1(duration));
                SoundController.PlaySoundEffect(SoundController.Instance.DashAttack);
            }
            else
            {
                if (IsFacingLeft)
                {
                    // The forward step happens only when the side rays clear 0.3 units and
                    // CheckHold is false.
                    if (CastRaysToTheSidesWithVelocity(0.3f) && !CheckHold())
                    {
                        Transform.Translate(Vector2.left * 0.3f);
                    }

                }
                else
                {
                    if (CastRaysToTheSidesWithVelocity(0.3f) && !CheckHold())
                    {
                        Transform.Translate(Vector2.right * 0.3f);
                    }
                }

                State.IsAttacking = true;
                State.CanSwitchAttack = false;
                // Only case 1 sets AttackIndex back to 1 and cancels a dash; cases 2 to 4 are
                // reached through CourAttack1 chaining, and case 4 plays no sound.
                switch (attackType)
                {
                    case 1:
                        if (State.IsDashing)
                        {
                            ResetDash();
                        }

                        State.AttackIndex = 1;
                        SpinAni.loop = false;
                        SpinAni.AnimationName = AnimName.Attack1;
                        duration = GameHelper.GetAnimationLeng(SpinAni, AnimName.Attack1);
                        _attack = StartCoroutine(CourAttack1(duration));
                        SoundController.PlaySoundEffect(SoundController.Instance.Attack1);
                        break;
                    case 2:
                        SpinAni.loop = false;
                        SpinAni.AnimationName = AnimName.Attack2;
                        duration = GameHelper.GetAnimationLeng(SpinAni, AnimName.Attack2);
                        _attack = StartCoroutine(CourAttack1(duration));
                        SoundController.PlaySoundEffect(SoundController.Instance.Attack2);
                        break;
                    case 3:
                        SpinAni.loop = false;
                        SpinAni.AnimationName = AnimName.Attack3;
                        duration = GameHelper.GetAnimationLeng(SpinAni, AnimName.Attack3);
                        _attack = StartCoroutine(CourAttack1(duration));
                        SoundController.PlaySoundEffect(SoundController.Instance.Attack3);
                        break;
                    case 4:
                        SpinAni.loop = false;
                        SpinAni.AnimationName = AnimName.Attack4;
                        duration = GameHelper.GetAnimationLeng(SpinAni, AnimName.Attack4);
                        _attack = StartCoroutine(CourAttack1(duration));
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Cancels a charging skill by clearing input, removing the start effect and unlocking actions;
    /// it does nothing if no skill is charging.
    /// </summary>
    public void StopSkill()
    {
        if (!IsSkillAttack)
        {
            return;
        }

        _input.IsPress = false;

        EffectManager.Instance.Spawner.Despawn(_startSkillEffect);
        State.IsAttacking = false;
        State.CanSwitchAttack = true;
        IsSkillAttack = false;
    }

    /// <summary>
    /// Begins charging the skill: spawns the start effect at the player, locks actions and plays
    /// StartSkill. Calls made while already charging are ignored until RunAttack2Damage or
    /// StopSkill ends the charge.
    /// </summary>
    public void RunAttack2Effect()
    {
        if (IsSkillAttack)
        {
            return;
        }

        IsSkillAttack = true;

        if (State.IsDashing)
        {
            ResetDash();
        }

        _startSkillEffect = EffectManager.Instance.Spawner.Spawn(EffectManager.Instance.StartSkillEffect);
        _startSkillEffect.position = transform.position;
        State.IsAttacking = true;
        State.CanSwitchAttack = false;

        SpinAni.loop = false;
        SpinAni.AnimationName = AnimName.StartSkill;
    }

    /// <summary>
    /// Releases a charge started by RunAttack2Effect and otherwise does nothing. It removes the
    /// start effect, plays EndSkill, lets CourAttack2 unlock actions after that length and spawns
    /// the ground effects ahead of the player.
    /// </summary>
    public void RunAttack2Damage()
    {
        if (!IsSkillAttack)
        {
            return;
        }

        IsSkillAttack = false;

        SoundController.PlaySoundEffect(SoundController.Instance.Attack2);
        EffectManager.Instance.Spawner.Despawn(_startSkillEffect);

        SpinAni.loop = false;
        SpinAni.AnimationName = AnimName.EndSkill;
        duration = GameHelper.GetAnimationLeng(SpinAni, AnimName.EndSkill);
        _attack = StartCoroutine(CourAttack2(duration));

        StartCoroutine(SpawnSkillEffectTriggerDelay());
    }

    /// <summary>
    /// Ends the dash visuals and spawns a dash projectile at the player that travels at its own
    /// Speed toward the facing side, mirrored in scale when facing left.
    /// </summary>
    public void DashAttack()
    {

        SpineGhost.ghostingEnabled = false;
        State.IsDashing = false;

        var effectDashAttack = EffectManager.Instance.Spawner.Spawn(EffectManager.Instance.DashTrigger);

        if (IsFacingLeft)
        {
            effectDashAttack.position = Transform.position;
            effectDashAttack.localScale = new Vector3(-1, 1, 1);
            var move = effectDashAttack.GetComponent<EffectMove>();
            move.Velocity = new Vector2(-move.Speed, 0);
        }
        else
        {
            effectDashAttack.position = Transform.position;
            effectDashAttack.localScale = Vector3.one;
            var move = effectDashAttack.GetComponent<EffectMove>();
            move.Velocity = new Vector2(move.Speed, 0);
        }
    }

    /// <summary>
    /// Spawns three end effects 1, 3 and 5 units ahead, 0.1 s apart, each snapped to ground found
    /// by a 20-unit ray cast down from 10 above the player; a spot with no ground is skipped.
    /// Facing is read once, but x follows the player's current position at each step.
    /// </summary>
    private IEnumerator SpawnSkillEffectTriggerDelay()
    {
        var wait = new WaitForSeconds(0.1f);
        bool isLeft = IsFacingLeft;
        for (int i = 0; i < 3; i++)
        {
            Vector2 position = Vector2.zero;
            if (isLeft)
            {
                position.x = Transform.position.x - (2 * i + 1.0f);
            }
            else
            {
                position.x = Transform.position.x + (2 * i + 1.0f);
            }
            RaycastHit2D hit = Physics2D.Raycast(new Vector2(position.x, Transform.position.y + 10), Vector2.down, 20, GroundMask);
            if (hit.collider != null)
            {
                position.y = hit.point.y;
                var trigger = EffectManager.Instance.Spawner.Spawn(EffectManager.Instance.EndSkillEffect);
                trigger.position = position;
            }

            yield return wait;
        }

    }

    /// <summary>
    /// Waits until something else reopens CanSwitchAttack or the duration passes, then unlocks
    /// actions and clears IsAttacking.
    /// </summary>
    public IEnumerator CourAttack2(float duration)
    {
        float currTime = Time.time;
        yield return new WaitUntil(() =>
        {
            return State.CanSwitchAttack || Time.time - currTime >= duration;
        });

        State.CanSwitchAttack = true;
        State.IsAttacking = false;
    }

    /// <summary>
    /// Uses the same wait as CourAttack2 but then chains: while AttackIndex is below CountAttack it
    /// advances and calls Attack1. With CountAttack 3, for example, steps 1, 2 and 3 play back to
    /// back. Anything that reopens switching without stopping this coroutine, such as ExitTakeDam,
    /// also moves the chain on.
    /// </summary>
    public IEnumerator CourAttack1(float duration)
    {
        float currTime = Time.time;
        yield return new WaitUntil(() =>
        {
            return State.CanSwitchAttack || Time.time - currTime >= duration;
        });

        State.CanSwitchAttack = true;
        if (State.AttackIndex < State.CountAttack)
        {
            State.AttackIndex += 1;
            Attack1(State.AttackIndex);
        }
    }

    /// <summary>
    /// Handles an attack trigger contact by tag. Attack3, Attack4, dash and skill hits use fixed
    /// ComboData entries for knockdown, and Attack4, dash and skill hits also scale damage by its
    /// bonuses; those four hit types also shake the camera. Any other trigger deals plain
    /// PlayerDam. Combo1 needs at least 3 entries and Combo4 at least 4. Only enemy hits update the
    /// hit counter, and the "O" and "B" tags go to BaseObj.OnHit and the boss behind BossTrigger.
    /// </summary>
    public void TriggerEnter(PlayerTriggerType triggerIndex, Collider2D other)
    {
        if (other.tag.Equals(GameTag.EnemyTag))
        {
            var enemyHit = other.GetComponent<Enemy>();
            if (triggerIndex == PlayerTriggerType.Attack3)
            {
                enemyHit.HitDam(PlayerDam);
                enemyHit.EnemyKnockdown(GameData.ComboData.Combo1[2]);
                GameController.Instance.ShakeCamera();
            }
            else if (triggerIndex == PlayerTriggerType.Attack4)
            {
                enemyHit.HitDam(PlayerDam * GameData.ComboData.Db4);
                enemyHit.EnemyKnockdown(GameData.ComboData.Combo4[3]);
                GameController.Instance.ShakeCamera();
            }
            else if (triggerIndex == PlayerTriggerType.DashAttak)
            {
                enemyHit.HitDam(PlayerDam * GameData.ComboData.Db2);
                enemyHit.EnemyKnockdown(GameData.ComboData.Combo2[0]);
                GameController.Instance.ShakeCamera();
            }
            else if (triggerIndex == PlayerTriggerType.SkillAttack)
            {
                enemyHit.HitDam(PlayerDam * GameData.ComboData.Db3);
                enemyHit.EnemyKnockdown(GameData.ComboData.Combo3[0]);
                GameController.Instance.ShakeCamera();
            }
            else
            {
                enemyHit.HitDam(PlayerDam);
            }

            PageManager.Instance.HitControl.UpdateText();
        }
        else if (other.tag.Equals("O"))
        {
            other.GetComponent<BaseObj>().OnHit();
        }
        else if (other.tag.Equals("B"))
        {
            other.GetComponent<BossTrigger>().Boss.HitDam(PlayerDam);
        }
    }

    /// <summary>
    /// Keeps the player at least 0.5 units inside the camera's numeric left and right boundaries,
    /// and writes the position only when it has to clamp.
    /// </summary>
    public void LimmitX()
    {
        _tempPosition = Transform.position;
        if (_tempPosition.x < _cameraBounds.LeftBoundary + 0.5f)
        {
            _tempPosition.x = _cameraBounds.LeftBoundary + 0.5f;
            Transform.position = _tempPosition;
        }
        else if (_tempPosition.x > _cameraBounds.RightBoundary - 0.5f)
        {
            _tempPosition.x = _cameraBounds.RightBoundary - 0.5f;
            Transform.position = _tempPosition;
        }
    }

    /// <summary>
    /// Ignored while dashing, during the 0.5 s cooldown, or while locked. CanDash comes back only
    /// on landing in Update, which allows one dash per airtime.
    /// </summary>
    public void PlayerDash()
    {

        if (State.IsDashing || State.DelayDash || !State.CanSwitchAttack)
            return;

        State.IsAttacking = false;

        if (State.CanDash)
        {
            _coroutineDash = StartCoroutine(Dash());
        }
    }

    /// <summary>
    /// Makes the body kinematic with no vertical speed and moves it DashSpeed units per second
    /// toward the facing side for DashTime, which is 20 × 0.2 = 4 units by default. It stops early
    /// when the side check fails. It ends through ResetDash unless an attack took over, then keeps
    /// the dash-attack window open for another 0.2 s.
    /// </summary>
    public IEnumerator Dash()
    {
        SoundController.PlaySoundEffect(SoundController.Instance.PlayerDash);
        State.IsAttacking = false;
        State.DelayDash = true;
        State.CanDash = false;
        State.IsDashing = true;
        State.CanDashAttack = true;

        Rigid.velocity = new Vector2(Rigid.velocity.x, 0);
        Rigid.isKinematic = true;
        SpinAni.loop = false;
        SpinAni.AnimationName = AnimName.Dash;

        float countDashTime = 0;
        SpineGhost.ghostingEnabled = true;
        while (countDashTime < DashTime)
        {
            if (IsFacingLeft)
            {
                if (CastRaysToTheSidesWithVelocity(Time.deltaTime * DashSpeed))
                {
                    Transform.position += Vector3.left * (Time.deltaTime * DashSpeed);
                }

                else
                {
                    break;
                }
            }
            else
            {
                if (CastRaysToTheSidesWithVelocity(Time.deltaTime * DashSpeed))
                {
                    Transform.position += Vector3.right * (Time.deltaTime * DashSpeed);
                }
                else
                {
                    break;
                }
            }

            yield return null;
            countDashTime += Time.deltaTime;
        }

        if (!IsGround)
        {
            State.IsJumping = true;
        }

        SpineGhost.ghostingEnabled = false;
        // If an attack set IsAttacking during the dash, resetting is left to the attack path, as
        // Attack1 and RunAttack2Effect do.
        if (!State.IsAttacking)
        {
            ResetDash();
        }

        yield return new WaitForSeconds(0.2f);
        State.CanDashAttack = false;
    }

    /// <summary>
    /// Stops dashing and gives physics back to the body, marking an airborne player as jumping so
    /// UpdateAnimation plays the fall. DelayDash clears 0.5 s later through a by-name Invoke, and
    /// that delay is the dash cooldown.
    /// </summary>
    public void ResetDash()
    {
        State.IsDashing = false;
        Rigid.isKinematic = false;
        if (!IsGround)
        {
            State.IsJumping = true;
        }
        Invoke("RemoveDelayDash", 0.5f);
    }

    void RemoveDelayDash()
    {
        State.DelayDash = false;
    }

    /// <summary>
    /// Dropping below y 0 counts as falling out of the level and kills a live player.
    /// </summary>
    public void CheckFallingOut()
    {
        if (IsLive)
        {
            if (Transform.position.y < 0)
            {
                SetPlayerDie();
            }
        }


    }

    /// <summary>
    /// Rebases the camera delta so the next Update reports movement from this point.
    /// </summary>
    public void ResetPosition()
    {
        _oldPosition = Camera.main.transform.position;
    }


    /// <summary>
    /// Casts NumberOfVerticalRays rays down, spread evenly across the bounds width from the
    /// vertical centre, each reaching half the height plus RayOffsetY plus 0.4. It returns true at
    /// the first hit, leaving the later BelowHitsStorage slots unfilled. IsGround is set to false
    /// here, and the result comes only through the return value.
    /// </summary>
    public bool CastRaysNearGround()
    {
        IsGround = false;

        // Using the bounds of the box collider to get the start point of the rays
        StartPointCast.x = RayBoundsRectangle.xMin;
        StartPointCast.y = RayBoundsRectangle.center.y;

        EndPointCast.x = RayBoundsRectangle.xMax;
        EndPointCast.y = RayBoundsRectangle.center.y;

        float rayLenghtBounds = RayBoundsRectangle.height / 2f + RayOffsetY + 0.4f;
        for (int i = 0; i < NumberOfVerticalRays; i++)
        {
            // Finds the origin of the rays in the X axis.
            Vector2 originCast = Vector2.Lerp(StartPointCast, EndPointCast, (float)i / (NumberOfVerticalRays - 1));

            // Casts the ray and check for collisions.
            BelowHitsStorage[i] = RaycastBase.RayCast(originCast, Vector2.down, rayLenghtBounds, GroundMask, Color.blue, true);
            if (BelowHitsStorage[i])
            {
                return true;
            }
        }
        return false;
    }

    public void SetCheckPointPosition(Vector3 pos)
    {
        CheckPointPosition = pos;
    }

    public void ResetCheckPoint()
    {
        CheckPointPosition = DefaultPos;
    }

    /// <summary>
    /// Heals 200, capped at max HP, and updates the bar at once without the delayed animation.
    /// </summary>
    public void Add200Hp()
    {
        PlayerHp += 200;
        if (PlayerHp > PlayerMaxHp)
        {
            PlayerHp = PlayerMaxHp;
        }

        GamePage.Instance.UpdateHpWithoutDelay(PlayerHp / PlayerMaxHp);
    }

    public void AddFullHp()
    {
        PlayerHp = PlayerMaxHp;
        GamePage.Instance.UpdateHpWithoutDelay(1);
    }

    /// <summary>
    /// Gives the height of the collider's bottom above ground found within 10 units below the
    /// pivot, or 1 when no ground is found.
    /// </summary>
    public float GetDistanceFormGround()
    {
        float distance = 1;
        RaycastHit2D rayHit = Physics2D.Raycast(transform.position, Vector2.down, 10, GroundMask);
        if (rayHit.collider != null)
        {
            distance = transform.position.y - rayHit.point.y;
            distance -= CapsuleCollider.size.y / 2;
        }

        return distance;
    }

    /// <summary>
    /// Swaps in the skeleton data for the equipped armor and reinitialises, then registers again
    /// the animation triggers and frame effects tied to that skeleton.
    /// </summary>
    public void ChangeArmor()
    {
        SpinAni.skeletonDataAsset = GameData.Instance.PlayerSkins[GameData.Instance.UpgradeData.CurArmorEquipped];
        InitSpin();
    }

    public void InitSpin()
    {
        SpinAni.Initialize(true);
        GetComponent<PlayerAnimationTrigger>().Start();
        GetComponent<PlayEffectByFrame>().InitEvent();
    }

    /// <summary>
    /// The equipped weapon index selects the skin name, which is set both as the initial skin for
    /// later reinitialisation and on the live skeleton.
    /// </summary>
    public void ChangeSkin()
    {
        SpinAni.initialSkinName = PlayerSkinName[GameData.Instance.UpgradeData.CurWeaponquipped];
        SpinAni.Skeleton.SetSkin(PlayerSkinName[GameData.Instance.UpgradeData.CurWeaponquipped]);
    }

    /// <summary>
    /// Called each grounded moving frame, so it starts the looping step sound only when it is not
    /// already playing and sound is on.
    /// </summary>
    public void PlayRunSound()
    {
        if (!StepLoop.isPlaying && SoundController.Instance.OnSound)
        {
            StepLoop.Play();
        }
    }

    public void StopRunSound()
    {
        if (StepLoop.isPlaying)
        {
            StepLoop.Stop();
        }
    }
}
