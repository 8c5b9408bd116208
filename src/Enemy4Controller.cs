/*
 * Ranged flying enemy that aims a laser line at the player and then fires a bullet along it.
 * EnemyFly wanders for a timed stretch and then raises OnMoveComplete, which Attack handles.
 * Attack fixes a direction, draws the line and starts CallReAttack, which fades the line's color,
 * fires, and restarts the wander. The shared State flags gate each stage, and HitDam can cancel
 * the attack midway and push the enemy away from the player.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class Enemy4Controller : EnemyController
{
    public EnemyFly Move;
    public LineRenderer Line;
    public Transform AttackTrans;
    public Color NormalColor;
    public Color AttackColor;


    private Vector3 _targetPosition;
    private Vector3 _direct;
    Coroutine _corattack;
    public override void Awake()
    {
        base.Awake();
        Move = GetComponent<EnemyFly>();
        // EnemyFly raises this event on every frame once its wander timer runs out, so Attack
        // relies on the IsAttaking check to act only once.
        Move.OnMoveComplete += Attack;
    }

    public override void OnEnable()
    {
        base.OnEnable();

        // AttackDuration is measured in Start, which runs after the first OnEnable, so this check
        // lets ResetMove run only once that value is positive.
        if (AttackDuration > 0)
        {
            Move.ResetMove();
        }
    }

    public override void Start()
    {
        base.Start();
        AttackDuration = GameHelper.GetAnimationLeng(Ani.Ani, "Attack");

    }

    public override IEnumerator RunEnemyActions()
    {
        Move.enabled = false; 
        Ani.SetIdleState();
        yield return new WaitForSeconds(1);
        yield return base.RunEnemyActions();
        Move.enabled = true;
    }

    public override void Update()
    {
        // Redraws each frame so the line's start follows AttackTrans while its end stays at the
        // aimed point.
        if (IsLive && State.IsAttaking)
        {
            ViewLazerDetect();
        }
    }

    public void Attack()
    {
        if (State.IsAttaking==false && IsLive)
        {
            State.IsDelayAttack = true;
            State.IsAttaking = true;

            _direct = (Player.Instance.HeartTrans.position - AttackTrans.position);
            _direct.Normalize();
            // The aim is fixed here as a point 30 units along the unit direction, so neither the
            // line nor the later bullet follows the player's later movement.
            _targetPosition = AttackTrans.position + _direct * 30;
            ViewLazerDetect();
            Line.enabled = true;
            Line.material.color = NormalColor;
            Ani.SetAttackState();
            _corattack =  StartCoroutine(CallReAttack());
        }
    }


    public IEnumerator CallReAttack()
    {
        Line.material.DOColor(AttackColor, AttackDuration).SetEase(Ease.Linear);

        // Fires 0.1 s before the animation length ends; with a 1.2 s animation, for example, the
        // bullet spawns at 1.1 s.
        yield return new WaitForSeconds(AttackDuration - 0.1f);
        Line.enabled = false;
        SoundController.PlaySoundEffect(SoundController.Instance.Enemy3Attack);
        EnemyBullet bullet = EnemyManager.Instance.SpawnBullet4().GetComponent<EnemyBullet>();
        bullet.transform.position = AttackTrans.position;
        bullet.Velocity = _direct * bullet.Speed;

        yield return new WaitForSeconds(0.02f);
        // Restarts the 3 s wander, and clearing IsAttaking lets EnemyFly.Update run again.
        Move.ResetMove();
        State.IsAttaking = false;
        State.IsNear = false;
    
        yield return new WaitForSeconds(1);
        State.IsDelayAttack = false;
    }


    public override void HitDam(float dam)
    {
        base.HitDam(dam);
        // Cancels a charge in progress so the stopped coroutine cannot fire later, and restarts
        // wandering at once.
        if (State.IsAttaking)
        {
            StopCoroutine(_corattack);

            State.IsAttaking = false;
            State.IsDelayAttack = false;
            Move.ResetMove();
            Line.enabled = false;

        }

        transform.DOKill();
        // Knockback of one unit away from the player over 0.2 s; with the player at x 5 and the
        // enemy at x 3, the enemy moves to x 2.
        if (PlayerTrans.position.x > Trans.position.x)
        {
            Trans.DOMoveX(-1, 0.2f).SetRelative();
        }
        else
        {
            Trans.DOMoveX(1, 0.2f).SetRelative();
        }
     
    }

    /// <summary>
    /// Xử lý bắn tia laze
    /// </summary>
    public void ViewLazerDetect()
    {
        Line.SetPosition(0, AttackTrans.position);
        Line.SetPosition(1, _targetPosition);
    }

    public override void EnemyDie()
    {
        base.EnemyDie();
        Move.enabled = false;
    }

    [ContextMenu("Test Hit Dam")]
    public void TestHitDam()
    {
        HitDam(1);
    }
}
