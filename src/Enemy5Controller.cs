/*
 * Ground enemy that attacks when State.IsNear is set and the attack cooldown has cleared. Attack
 * stops movement and starts CallReAttack. That coroutine returns to idle after the animation,
 * resumes movement a second later, and ends the cooldown a second after that. The hit itself comes
 * from TriggerAttack1, which is turned on by an animation event.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using Spine.Unity;

public class Enemy5Controller : EnemyController
{
    public EnemyMove Move;

    public GameObject TriggerAttack1;
 
    Coroutine _callReAttackCorou;

    public override void Start()
    {
        base.Start();
        AttackDuration = GameHelper.GetAnimationLeng(Ani.Ani, "Attack");
        Move = GetComponent<EnemyMove>();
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
        // Tấn công
        if (IsLive== true && State.IsNear==true && State.IsDelayAttack==false)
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
        if (State.IsAttaking== false && State.IsTakeHit==false)
        {

            Move.enabled = false;
            State.IsDelayAttack = true;
            Ani.SetAttackState();
            _callReAttackCorou =  StartCoroutine(CallReAttack());
         
            SoundController.PlaySoundEffect(SoundController.Instance.Enemy5Attack);
        }
    }


    /// <summary>
    /// These are empty overrides, so hits and knockdowns run none of the base reaction for this
    /// enemy.
    /// </summary>
    public override void EnemyHitDamAnimation()
    {

    }

    public override void EnemyKnockdown(float point)
    {
    }

    public override void EnemyDie()
    {
        base.EnemyDie();
        Move.enabled = false;
    }

    public override void StopAttack()
    {
        State.IsAttaking = false;
        if (_callReAttackCorou!=null)
        StopCoroutine(_callReAttackCorou);
    }


    public IEnumerator CallReAttack()
    {
        // One full cycle lasts AttackDuration plus 2 s; a 1.5 s animation, for example, gives a
        // 3.5 s gap between attacks.
        yield return new WaitForSeconds(AttackDuration);
        Ani.SetIdleState();

        yield return new WaitForSeconds(1);
        Move.enabled = true;
        yield return new WaitForSeconds(1);

        State.IsDelayAttack = false;
    }

    public override void EnableMove()
    {
        Move.enabled = true;
    }


}
