/*
 * Walks an enemy toward the player along the ground. Each frame, unless the enemy is dead or
 * stunned, the base raycasts refresh the CanMove flags, CheckHold blocks steps off ledges, and
 * AutoMove turns, walks and sets IsNear for the controller's attack logic. Side checks also treat
 * the player as a wall, so the enemy stops in front of it. It finds its EnemyController and
 * EnemyAnimation on the same object and reaches the player through Player.Instance.
 */
using UnityEngine;

[RequireComponent(typeof (EnemyAnimation))]
public class EnemyMove : MoveBase {
  [HideInInspector]
  public EnemyController Controller;
  [HideInInspector]
  public Transform PlayerTrans;
  public bool CanMove = true;
  [Header("Layer check", order = 1)]
  public LayerMask PlayerMask;
  public float RangAttack = 2f;
  public float ViewDistance = 10f;
  private Vector2 _raycastPointToCheckHold;
  private RaycastHit2D _holdHitStorage;
  private bool _seePlayer;
  private float _checkDownDistance = 0.1f;
  private EnemyAnimation _animation;

  public override void Start() {
    base.Start();
    this._animation = this.GetComponent<EnemyAnimation>();
    this.PlayerTrans = Player.Instance.transform;
    this.Controller = this.GetComponent<EnemyController>();
  }

  public override void Update() {
    // A stunned or dead enemy skips raycasting and movement entirely, so its CanMove flags and
    // IsNear keep their last values.
    if (!this.Controller.IsLive || this.Controller.State.IsTakeHit)
      return;
    base.Update();
    this.CheckHold();
    this.AutoMove();
  }

  public override void CastRaysToTheSides() {
    this.StartPointCast.x = this.RayBoundsRectangle.center.x;
    this.StartPointCast.y = this.RayBoundsRectangle.yMin;
    this.EndPointCast.x = this.RayBoundsRectangle.center.x;
    this.EndPointCast.y = this.RayBoundsRectangle.yMax;
    if (this.IsFacingLeft) {
      this.CanMoveLeft = true;
      float distance = (float) (this.RayBoundsRectangle.width / 2.0 + this.RayOffsetX);
      for (int index = 0; index < 2; ++index) {
        // Only two rays are cast. index / 1f gives 0 and 1, the bottom and top of the body's
        // centre line, so BelowHitsStorage must hold at least two entries.
        Vector2 rayOriginPoint = Vector2.Lerp(this.StartPointCast, this.EndPointCast, index / 1f);
        this.BelowHitsStorage[index] = RaycastBase.RayCast(rayOriginPoint, Vector2.left, distance, this.PlayerMask, Color.blue);
        if (this.BelowHitsStorage[index].collider != null) {
          this.CanMoveLeft = false;
          // Returning here skips the base ground-wall check, since the player already blocks this
          // side.
          return;
        }
      }
    } else {
      this.CanMoveRight = true;
      float distance = (float) (this.RayBoundsRectangle.width / 2.0 + this.RayOffsetX);
      for (int index = 0; index < 2; ++index) {
        Vector2 rayOriginPoint = Vector2.Lerp(this.StartPointCast, this.EndPointCast, index / 1f);
        this.BelowHitsStorage[index] = RaycastBase.RayCast(rayOriginPoint, Vector2.right, distance, this.PlayerMask, Color.blue);
        if (this.BelowHitsStorage[index].collider != null) {
          this.CanMoveRight = false;
          return;
        }
      }
    }
    base.CastRaysToTheSides();
  }

  private void DetectPlayer() {
    this.StartPointCast.x = this.RayBoundsRectangle.center.x;
    this.StartPointCast.y = this.RayBoundsRectangle.yMin;
    this.EndPointCast.x = this.RayBoundsRectangle.center.x;
    this.EndPointCast.y = this.RayBoundsRectangle.yMax;
    if (this.IsFacingLeft) {
      this._seePlayer = false;
      float viewDistance = this.ViewDistance;
      for (int index = 0; index < this.NumberOfVerticalRays; ++index) {
        // Rays are spread evenly over the body height. With four rays the fractions are 0, 1/3,
        // 2/3 and 1.
        Vector2 rayOriginPoint = Vector2.Lerp(this.StartPointCast, this.EndPointCast, (float) index / (this.NumberOfVerticalRays - 1));
        this.BelowHitsStorage[index] = RaycastBase.RayCast(rayOriginPoint, Vector2.left, viewDistance, this.PlayerMask, Color.blue);
        if (this.BelowHitsStorage[index]) {
          this._seePlayer = true;
          return;
        }
      }
    } else {
      this._seePlayer = false;
      float viewDistance = this.ViewDistance;
      for (int index = 0; index < this.NumberOfVerticalRays; ++index) {
        Vector2 rayOriginPoint = Vector2.Lerp(this.StartPointCast, this.EndPointCast, (float) index / (this.NumberOfVerticalRays - 1));
        this.BelowHitsStorage[index] = RaycastBase.RayCast(rayOriginPoint, Vector2.right, viewDistance, this.PlayerMask, Color.blue);
        if (this.BelowHitsStorage[index]) {
          this._seePlayer = true;
          return;
        }
      }
    }
  }

  public void UpdateFacing() {
    // Turns only when the player is more than one body width away on the other side. This dead
    // zone stops flipping while the player is close or overlapping: with a width of 1, a player
    // 0.8 to the right leaves the facing unchanged.
    if (Player.Instance.transform.position.x - this.transform.position.x > this.RayBoundsRectangle.width) {
      if (!this.IsFacingLeft)
        return;
      this.SetFacingRight();
    } else {
      if (this.transform.position.x - Player.Instance.transform.position.x <= this.RayBoundsRectangle.width || this.IsFacingLeft)
        return;
      this.SetFacingLeft();
    }
  }

  public void AutoMove() {
    if (Player.Instance.transform.position.x - this.transform.position.x > this.RayBoundsRectangle.width) {
      if (this.IsFacingLeft)
        this.SetFacingRight();
    } else if (this.transform.position.x - Player.Instance.transform.position.x > this.RayBoundsRectangle.width && !this.IsFacingLeft)
      this.SetFacingLeft();
    // With CanMove false, the method returns before the range check, so IsNear keeps its previous
    // value.
    if (!this.CanMove)
      return;
    if (this.IsFacingLeft) {
      if (this.CanMoveLeft) {
        this.transform.Translate(Vector3.left * this.MoveSpeed * Time.deltaTime);
        this._animation.SetRunState();
      } else if (!this.Controller.State.IsAttaking)
        this._animation.SetIdleState();
    } else if (this.CanMoveRight) {
      this.transform.Translate(Vector3.right * this.MoveSpeed * Time.deltaTime);
      this._animation.SetRunState();
    } else if (!this.Controller.State.IsAttaking)
      this._animation.SetIdleState();
    // Only horizontal distance counts. With RangAttack at 2, a player 1.5 away at any height
    // counts as near.
    if (Mathf.Abs(this.Transform.position.x - this.PlayerTrans.position.x) < this.RangAttack)
      this.Controller.State.IsNear = true;
    else
      this.Controller.State.IsNear = false;
  }

  /// <summary>
  /// Casts 0.1 units down from the bottom front corner. With no ground there, the facing side is
  /// marked blocked, so the enemy halts at a ledge. It only lowers the flag and never re-enables a
  /// side already blocked by the side rays.
  /// </summary>
  private void CheckHold() {
    this._raycastPointToCheckHold.y = this.RayBoundsRectangle.yMin;
    if (this.IsFacingLeft) {
      this._raycastPointToCheckHold.x = this.RayBoundsRectangle.xMin;
      this._holdHitStorage = Physics2D.Raycast(this._raycastPointToCheckHold, Vector2.down, this._checkDownDistance, this.GroundMask);
      if (!this.CanMoveLeft)
        return;
      this.CanMoveLeft = this._holdHitStorage.collider != null;
    } else {
      this._raycastPointToCheckHold.x = this.RayBoundsRectangle.xMax;
      this._holdHitStorage = Physics2D.Raycast(this._raycastPointToCheckHold, Vector2.down, this._checkDownDistance, this.GroundMask);
      if (!this.CanMoveRight)
        return;
      this.CanMoveRight = this._holdHitStorage.collider != null;
    }
  }
}
