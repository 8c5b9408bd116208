/*
 * Movement base for a character that derives Rigidbody2D gravity from a chosen jump height and
 * time to apex. It also offers helpers for facing, vertical velocity and ledge checks, reading
 * move direction and dashing from a CharacterStateBase.
 */
using UnityEngine;

public class MyCharacterController : MoveBase {
  public CharacterStateBase State;
  [HideInInspector]
  public CharacterJump CharacterJump;
  [HideInInspector]
  public Rigidbody2D Rigid;
  [HideInInspector]
  public float DefaultGravity;
  protected Vector2 _speed;
  protected Vector2 _externalForce;
  public float maxJumpHeight = 4f;
  public float minJumpHeight = 1f;
  public float timeToJumpApex = 0.4f;
  private float maxJumpVelocity;
  private float minJumpVelocity;
  public float Gravity;
  private Vector2 _raycastPointToCheckHold;
  private RaycastHit2D _holdHitStorage;
  private float _checkDownDistance = 0.1f;

  public override void Awake() {
    base.Awake();
    this.CharacterJump = this.GetComponent<CharacterJump>();
    this.Rigid = this.GetComponent<Rigidbody2D>();
    this.DefaultGravity = 4.077472f;
    // Uses the jump formula g = -2h / t². The defaults of 4 and 0.4 give -50, so the maximum jump
    // velocity is 50 × 0.4 = 20 and the minimum is √(2 × 50 × 1) = 10.
    this.Gravity = (float) (-2.0 * this.maxJumpHeight / ((double) this.timeToJumpApex * this.timeToJumpApex));
    this.maxJumpVelocity = Mathf.Abs(this.Gravity) * this.timeToJumpApex;
    this.minJumpVelocity = Mathf.Sqrt((float) (2.0 * Mathf.Abs(this.Gravity) * this.minJumpHeight));
    // Divides by 9.8 to turn -50 into a gravity scale of about 5.1.
    this.DefaultGravity = -this.Gravity / 9.8f;
    this.Rigid.gravityScale = this.DefaultGravity;
  }

  public void UpdateFacingAttack() {
    if (this.State.IsMoveRight) {
      if (!this.IsFacingLeft)
        return;
      this.SetFacingRight();
    } else {
      if (!this.State.IsMoveLeft || this.IsFacingLeft)
        return;
      this.SetFacingLeft();
    }
  }

  public virtual void AddelocityY(float y) {
    // Downward speed is cleared first so that a fall does not eat into the added upward force.
    if (this.Rigid.velocity.y < 0.0)
      this.Rigid.velocity = new Vector2(this.Rigid.velocity.x, 0.0f);
    this.Rigid.AddForce(new Vector2(0.0f, y));
  }

  public virtual void SetVelocityY(float y) {
    // While dashing, default gravity and a dynamic body are restored before the vertical speed is
    // set.
    if (this.State.IsDashing) {
      this.Rigid.gravityScale = this.DefaultGravity;
      this.Rigid.bodyType = RigidbodyType2D.Dynamic;
    }
    this.Rigid.velocity = new Vector2(this.Rigid.velocity.x, y);
  }

  protected bool CheckHold() {
    this._raycastPointToCheckHold.y = this.RayBoundsRectangle.yMin;
    if (this.IsFacingLeft) {
      this._raycastPointToCheckHold.x = this.RayBoundsRectangle.xMin;
      this._holdHitStorage = Physics2D.Raycast(this._raycastPointToCheckHold, Vector2.down, this._checkDownDistance, this.GroundMask);
      // True when no ground lies within 0.1 units below the bottom front corner, that is, at a
      // ledge.
      return this._holdHitStorage.collider == null;
    }
    this._raycastPointToCheckHold.x = this.RayBoundsRectangle.xMax;
    this._holdHitStorage = Physics2D.Raycast(this._raycastPointToCheckHold, Vector2.down, this._checkDownDistance, this.GroundMask);
    return this._holdHitStorage.collider == null;
  }
}
