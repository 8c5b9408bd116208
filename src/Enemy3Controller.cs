/*
 * Ranged enemy that shoots bullets. Update attacks whenever it is alive, near the player and not
 * delayed. Attack disables EnemyMove, sets the delay flag, plays the attack animation and starts
 * CallReAttack. CallReAttack re-enables movement after the attack clip and clears the delay one
 * second later. StopAttack stops that coroutine.
 */
using System.Collections;
using UnityEngine;

public class Enemy3Controller : EnemyController
{
    public EnemyMove Move;

    public Transform AttackTrans;

    private Coroutine _callReAttackCorou;

    /// <summary>
    /// Before the base routine runs, the enemy stands idle with movement off and attacks delayed
    /// for one second.
    /// </summary>
    public override IEnumerator RunEnemyActions()
    {
        Move.enabled = false;
        State.IsDelayAttack = true;
        Ani.SetIdleState();
        yield return new WaitForSeconds(1);
        yield return base.RunEnemyActions();
        Move.enabled = true;
    }

    public override void Start()
    {
        Move = GetComponent<EnemyMove>();
        base.Start();
        // The attack clip's length sets how long movement stays off after each attack.
        AttackDuration = Ani.Ani.GetAnimationLeng("Attack");
    }

    public override void Update()
    {
        if (IsLive && State.IsNear && !State.IsDelayAttack)
        {
            Attack();
        }
    }

    public override void UpdateFacing()
    {
        Move.UpdateFacing();
    }

    public void Attack()
    {
        if (!State.IsAttaking && !State.IsTakeHit)
        {
            Move.enabled = false;
            State.IsDelayAttack = true;
            Ani.SetAttackState();
            _callReAttackCorou = StartCoroutine(CallReAttack());
            SoundController.PlaySoundEffect(SoundController.Instance.Enemy3Attack);
        }
    }

    public void SpawnBullet()
    {
        var bullet = EnemyManager.Instance.SpawnBullet3().GetComponent<EnemyBullet>();
        bullet.transform.position = AttackTrans.position;
        // The bullet travels along x at its own Speed, in the direction the mover faces.
        bullet.Velocity = (Move.IsFacingLeft ? Vector3.left : Vector3.right) * bullet.Speed;
    }

    public override void StopAttack()
    {
        State.IsAttaking = false;
        if (_callReAttackCorou != null)
        {
            StopCoroutine(_callReAttackCorou);
        }
    }

    public IEnumerator CallReAttack()
    {
        yield return new WaitForSeconds(AttackDuration);
        Move.enabled = true;
        yield return new WaitForSeconds(1);
        State.IsDelayAttack = false;
    }

    public override void EnemyDie()
    {
        base.EnemyDie();
        Move.enabled = false;
    }

    public override void EnableMove()
    {
        Move.enabled = true;
    }
}
