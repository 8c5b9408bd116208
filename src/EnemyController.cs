/*
 * Shared base for pooled enemies that loads stats for the current level, owns a floating HP bar,
 * and drives recovery after hits and knockdowns. The EnemyState flags are the shared state.
 * Take-hit and knockdown set IsTakeHit and IsDelayAttack, and a chain of coroutines clears them
 * again. Subclasses use RunEnemyActions, StopAttack and EnableMove as hooks.
 */
using System.Collections;
using DG.Tweening;
using PathologicalGames;
using UnityEngine;

public class EnemyController : Enemy {
  public SpawnPool Spawner;
  [Header("Enemy Controller")]
  public Vector3 HpbarPosition;
  public EnemyDataInfor Infor;
  [HideInInspector]
  public EnemyHpBar HpBar;
  public EnemyAnimation Ani;
  public EnemyState State;
  /// <summary>
  /// Set in Start. Unity calls OnEnable before the first Start, so this flag keeps StartAction from
  /// running twice on the first spawn while still restarting it on every later re-enable.
  /// </summary>
  private bool _isInit;
  protected float AttackDuration;
  public float KnockdownPoint;
  private Coroutine _courKnocdown;
  private Coroutine _courTakeHit;
  private Coroutine _courDelay;

  public override void OnEnable() {
    this.State.IsNear = false;
    this.KnockdownPoint = 0.0f;
    base.OnEnable();
    if (this.HpBar != null)
      this.HpBar.UpdateProgress(1f);
    if (!this._isInit)
      return;
    this.StartAction();
  }

  public override void UpdateFacing() {
  }

  public override void Start() {
    this._isInit = true;
    base.Start();
    this.HpBar = UnityEngine.Object.Instantiate<GameObject>(EnemyManager.Instance.EnemyHpBar).GetComponent<EnemyHpBar>();
    this.HpBar.transform.SetParent(this.transform);
    this.HpBar.transform.localPosition = this.HpbarPosition;
    this.HpBar.UpdateProgress(1f);
    // Stats come from the row for this enemy's index at the current enemy level, so Hp, rewards
    // and damage follow that level.
    this.Infor = GameData.EData.Enemies[this.EnemyIndex].Data[GameController.EnemyLevel];
    this.CurHp = this.Hp = this.Infor.Hp;
    this.HpBar.gameObject.SetActive(false);
    this.StartAction();
  }

  public void StartAction() => this.StartCoroutine(this.RunEnemyActions());

  public void StopAction() => this.StopAllCoroutines();

  public virtual IEnumerator RunEnemyActions() {
    this.State.IsTakeHit = false;
    this.State.IsDelayAttack = false;
    this.State.IsAttaking = false;
    yield return null;
  }

  public override void EnemyDie() {
    base.EnemyDie();
    // A zero Soul_V2 means there is a single reward set. Otherwise Random.Range(0, 2) returns 0 or
    // 1, which gives an even chance of the first or second set of coin counts.
    if (this.Infor.Soul_V2 == 0.0) {
      for (int index = 0; index < this.Infor.Soul_V1; ++index)
        ItemManager.Instance.SpawnCoin1().Init(this.transform.position);
      for (int index = 0; index < this.Infor.Soul_X1; ++index)
        ItemManager.Instance.SpawnCoin2().Init(this.transform.position);
    } else if (UnityEngine.Random.Range(0, 2) == 1) {
      for (int index = 0; index < this.Infor.Soul_V1; ++index)
        ItemManager.Instance.SpawnCoin1().Init(this.transform.position);
      for (int index = 0; index < this.Infor.Soul_X1; ++index)
        ItemManager.Instance.SpawnCoin2().Init(this.transform.position);
    } else {
      for (int index = 0; index < this.Infor.Soul_V2; ++index)
        ItemManager.Instance.SpawnCoin1().Init(this.transform.position);
      for (int index = 0; index < this.Infor.Soul_X2; ++index)
        ItemManager.Instance.SpawnCoin2().Init(this.transform.position);
    }
    this.State.IsTakeHit = true;
    this.HpBar.gameObject.SetActive(false);
    this.Ani.SetDieState();
    // Despawns only while still active in the hierarchy, so a death on an inactive object is not
    // handed back to the pool.
    if (this.gameObject.activeInHierarchy)
      EnemyManager.Instance.EnemySpawner.Despawn(this.transform);
    SoundController.PlaySoundEffect(SoundController.Instance.EnemyDie);
    GameController.Score += this.Infor.Score;
  }

  public override void HitDam(float dam) {
    base.HitDam(dam);
    this.HpBar.UpdateProgress(this.CurHp / this.Hp);
    // Shows the hit as a negative number. The cast truncates, so 12.7 damage shows as -12.
    ItemManager.Instance.SpawnHpUp(this.transform.position + this.HpbarPosition, -(int) dam);
  }

  public override void EnemyHitDamAnimation() {
    this.Ani.SetTakeHitState();
    SoundController.PlaySoundEffect(SoundController.Instance.EnemyTakeHit);
    // The animation and sound replay on every hit, but while the enemy is already stunned, the
    // recovery timer, knock-back and flash are not restarted.
    if (this.State.IsTakeHit)
      return;
    this.StopAttack();
    base.EnemyHitDamAnimation();
    this._courTakeHit = this.StartCoroutine(this.ReactiveAffterTakeHit());
    this.State.IsTakeHit = true;
    this.State.IsDelayAttack = true;
    if (this.transform.position.x > this.PlayerTrans.position.x)
      this.Rigid.AddForce(new Vector2(200f, 0.0f));
    else
      this.Rigid.AddForce(new Vector2(-200f, 0.0f));
    // Tweens the "_Black" shader colour to white and back over two 0.1 second loops.
    this.Ani.Render.material.DOColor(Color.white, "_Black", 0.1f).SetLoops(2, LoopType.Yoyo);
  }

  public override void EnemyKnockdown(float point) {
    if (!this.IsLive)
      return;
    this.KnockdownPoint += point;
    // Points add up across hits. With Knockdown_P at 10, hits worth 4, 4 and 4 trigger on the
    // third hit at 12, which then resets the count to zero.
    if (this.KnockdownPoint < this.Infor.Knockdown_P)
      return;
    this.State.IsTakeHit = true;
    this.State.IsDelayAttack = true;
    this.KnockdownPoint = 0.0f;
    this.StopAttack();
    // A running take-hit recovery is cancelled so that its later flag resets cannot end the
    // knockdown early.
    if (this._courTakeHit != null)
      this.StopCoroutine(this._courTakeHit);
    base.EnemyKnockdown(point);
    if (this._courKnocdown != null)
      this.StopCoroutine(this._courKnocdown);
    if (this.Ani.CanKnockDown) {
      this.Ani.SetKnockdownState();
      this._courKnocdown = this.StartCoroutine(this.ReactiveAffterKnocdown());
    } else
      this._courTakeHit = this.StartCoroutine(this.ReactiveAffterTakeHit());
    // Velocity is zeroed so the random launch of 280 to 320 sideways and 350 to 400 upward,
    // pointed away from the player, acts at full strength.
    this.Rigid.velocity = Vector2.zero;
    if (this.transform.position.x > this.PlayerTrans.position.x)
      this.Rigid.AddForce(new Vector2(UnityEngine.Random.Range(280f, 320f), UnityEngine.Random.Range(350f, 400f)));
    else
      this.Rigid.AddForce(new Vector2(-UnityEngine.Random.Range(280f, 320f), UnityEngine.Random.Range(350f, 400f)));
  }

  public IEnumerator ReactiveAffterKnocdown() {
    if (this._courDelay != null)
      this.StopCoroutine(this._courDelay);
    // The lock lasts the knockdown animation plus 0.3 seconds. IsNear is cleared so Update waits
    // for EnemyMove to measure the distance again.
    yield return new WaitForSeconds(GameHelper.GetAnimationLeng(this.Ani.Ani, "Knockdown") + 0.3f);
    this.State.IsTakeHit = false;
    this.Ani.SetIdleState();
    this.State.IsNear = false;
    this.State.IsDelayAttack = false;
    this.EnableMove();
  }

  public IEnumerator ReactiveAffterTakeHit() {
    if (this._courDelay != null)
      this.StopCoroutine(this._courDelay);
    yield return new WaitForSeconds(GameHelper.GetAnimationLeng(this.Ani.Ani, "TakeHit"));
    this.State.IsTakeHit = false;
    this.Ani.SetIdleState();
    // The total stun is the TakeHit animation length plus the one second in ReactiveAffterDelay.
    // That coroutine is stored so a new hit can cancel it.
    this._courDelay = this.StartCoroutine(this.ReactiveAffterDelay());
  }

  public IEnumerator ReactiveAffterDelay() {
    yield return new WaitForSeconds(1f);
    this.State.IsDelayAttack = false;
    this.State.IsNear = false;
    this.EnableMove();
    if (this.State.IsAttaking)
      yield break;
    this.Ani.SetIdleState();
  }

  public virtual void StopAttack() {
  }

  public virtual void EnableMove() {
  }

  /// <summary>
  /// Every trigger index and collider deals the same Damage1 to the player.
  /// </summary>
  public virtual void TriggerEnter(int triggerIndex, Collider2D collider2) => Player.Instance.TakeDamFromEnemy(this.Infor.Damage1);
}
