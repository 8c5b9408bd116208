/*
 * Runs a melee enemy that lunges when the player is near, freezes its walking during the swing,
 * and only takes damage when struck from behind. Update calls Attack while the enemy is alive,
 * near and not delayed. Attack raises IsDelayAttack and starts CallReAttack, which re-enables
 * EnemyMove after the attack animation and clears the delay one second later. StopAttack cancels
 * that coroutine when a hit interrupts.
 */
using System.Collections;
using UnityEngine;

public class Enemy2Controller : EnemyController {
  public EnemyMove Move;
  public GameObject TriggerAttack1;
  private Coroutine _callReAttackCorou;

  public override void Start() {
    base.Start();
    // Cached because CallReAttack waits this long before letting the enemy walk again.
    this.AttackDuration = GameHelper.GetAnimationLeng(this.Ani.Ani, "Attack");
    this.Move = this.GetComponent<EnemyMove>();
  }

  public override IEnumerator RunEnemyActions() {
    this.Move.enabled = false;
    this.Ani.SetIdleState();
    // Keeps the enemy idle and still for one second before the base resets its combat flags and
    // walking resumes.
    yield return new WaitForSeconds(1f);
    yield return base.RunEnemyActions();
    this.Move.enabled = true;
  }

  public override void Update() {
    if (!this.IsLive || !this.State.IsNear || this.State.IsDelayAttack)
      return;
    this.Attack();
  }

  public override void UpdateFacing() => this.Move.UpdateFacing();

  public void Attack() {
    if (this.State.IsAttaking || this.State.IsTakeHit)
      return;
    this.Move.enabled = false;
    this.State.IsDelayAttack = true;
    this.Ani.SetAttackState();
    // The handle is kept so that StopAttack can cancel the re-enable sequence.
    this._callReAttackCorou = this.StartCoroutine(this.CallReAttack());
    // Lunges in the facing direction with a small upward push.
    if (this.Move.IsFacingLeft)
      this.Rigid.AddForce(new Vector2(-200f, 50f));
    else
      this.Rigid.AddForce(new Vector2(200f, 50f));
    SoundController.PlaySoundEffect(SoundController.Instance.Enemy2Attack);
  }

  public override void EnemyDie() {
    base.EnemyDie();
    this.Move.enabled = false;
  }

  public override void StopAttack() {
    this.State.IsAttaking = false;
    if (this._callReAttackCorou == null)
      return;
    this.StopCoroutine(this._callReAttackCorou);
  }

  public IEnumerator CallReAttack() {
    yield return new WaitForSeconds(this.AttackDuration);
    this.Move.enabled = true;
    yield return new WaitForSeconds(1f);
    this.State.IsDelayAttack = false;
  }

  public override void EnableMove() => this.Move.enabled = true;

  public override void HitDam(float dam) {
    if (!this.IsLive)
      return;
    // True when the player stands behind the enemy: facing left with the player to the right, or
    // facing right with the player to the left. Only then is damage applied. Base HitDam is not
    // called, so no damage number spawns.
    if (this.Move.IsFacingLeft && this.PlayerTrans.position.x > this.transform.position.x || !this.Move.IsFacingLeft && this.PlayerTrans.position.x < this.transform.position.x) {
      this.EnemyHitDamAnimation();
      if (this.CurHp > 0.0) {
        this.CurHp -= dam;
        if (this.CurHp <= 0.0)
          this.EnemyDie();
      }
      this.HpBar.UpdateProgress(this.CurHp / this.Hp);
    } else {
      if (Player.Instance.IsFacingLeft) {
        Player.Instance.Rigid.velocity = new Vector2(0.0f, Player.Instance.Rigid.velocity.y);
        Player.Instance.Rigid.AddForce(new Vector2(200f, 0.0f));
      } else {
        Player.Instance.Rigid.velocity = new Vector2(0.0f, Player.Instance.Rigid.velocity.y);
        Player.Instance.Rigid.AddForce(new Vector2(-200f, 0.0f));
      }
      Player.Instance.StopAttack();
      Player.Instance.TakeDam(0.0f);
    }
  }
}
