/*
 * Casts rays from the edges of a CapsuleCollider2D's bounds to tell whether the body is grounded
 * and whether each side is blocked by the ground layer. Update refreshes the ray rectangle from
 * the collider, then casts to the sides, below and above in that order. This means subclasses that
 * override these steps see the current bounds. Results land in IsGround, CanMoveLeft and
 * CanMoveRight.
 */
using UnityEngine;

public class RaycastBase : MonoBehaviour {
  [Space(10f)]
  public bool IsGround;
  protected Transform Transform;
  protected CapsuleCollider2D CapsuleCollider;
  protected Vector2 OriginalColliderSize;
  protected Vector2 OriginalColliderOffset;
  protected Vector3 NewPosition;
  protected float MovevementDirection;
  protected Vector2 StartPointCast;
  protected Vector2 EndPointCast;
  protected RaycastHit2D[] SideHitsStorage;
  protected RaycastHit2D[] BelowHitsStorage;
  protected RaycastHit2D[] AboveHitsStorage;
  public bool IsFacingLeft;
  public bool CanMoveLeft;
  public bool CanMoveRight;
  [SerializeField]
  protected Rect RayBoundsRectangle;
  [Header("Raycasting")]
  public int NumberOfHorizontalRays = 4;
  public int NumberOfVerticalRays = 4;
  public float RayOffsetY = 0.05f;
  public float RayOffsetX = 0.1f;
  [Header("Layer check", order = 1)]
  public LayerMask GroundMask = 0;
  public LayerMask MovingPlatformMask = 0;

  public virtual void Awake() {
    this.Transform = this.transform;
    this.CapsuleCollider = this.GetComponent<CapsuleCollider2D>();
    this.OriginalColliderSize = this.CapsuleCollider.size;
    this.OriginalColliderOffset = this.CapsuleCollider.offset;
    // Arrays are sized once from the ray counts, so changing the counts after Awake does not
    // resize them. Side casts also write into BelowHitsStorage.
    this.BelowHitsStorage = new RaycastHit2D[this.NumberOfVerticalRays];
    this.AboveHitsStorage = new RaycastHit2D[this.NumberOfVerticalRays];
    this.SideHitsStorage = new RaycastHit2D[this.NumberOfHorizontalRays];
  }

  public virtual void Update() {
    // Must run first so that every cast uses this frame's collider bounds.
    this.SetRaysParameters();
    this.CastRaysToTheSides();
    this.CastRaysBelow();
    this.CastRaysAbove();
    this.NewPosition = this.Transform.position;
  }

  public virtual void CastRaysBelow() {
    this.IsGround = false;
    this.StartPointCast.x = this.RayBoundsRectangle.xMin;
    this.StartPointCast.y = this.RayBoundsRectangle.center.y;
    this.EndPointCast.x = this.RayBoundsRectangle.xMax;
    this.EndPointCast.y = this.RayBoundsRectangle.center.y;
    // Rays start on the horizontal centre line and reach half the height plus RayOffsetY. With a
    // height of 2 and an offset of 0.05, each ray reaches 1.05, which is 0.05 below the feet.
    float distance = (float) (this.RayBoundsRectangle.height / 2.0 + this.RayOffsetY);
    for (int index = 0; index < this.NumberOfVerticalRays; ++index) {
      // Ray origins run evenly from xMin to xMax. With a single ray the fraction would be 0 / 0.
      Vector2 rayOriginPoint = Vector2.Lerp(this.StartPointCast, this.EndPointCast, (float) index / (this.NumberOfVerticalRays - 1f));
      this.BelowHitsStorage[index] = RaycastBase.RayCast(rayOriginPoint, Vector2.down, distance, this.GroundMask, Color.blue);
      if (this.BelowHitsStorage[index]) {
        this.IsGround = true;
        break;
      }
    }
  }

  public virtual void CastRaysToTheSides() {
    this.StartPointCast.x = this.RayBoundsRectangle.center.x;
    // Side rays span the body height minus 0.3 units at each end, so contacts right at the feet or
    // head are not checked.
    this.StartPointCast.y = this.RayBoundsRectangle.yMin + 0.3f;
    this.EndPointCast.x = this.RayBoundsRectangle.center.x;
    this.EndPointCast.y = this.RayBoundsRectangle.yMax - 0.3f;
    if (this.IsFacingLeft) {
      // Only the facing side is recomputed. The other flag keeps whatever value it last held.
      this.CanMoveLeft = true;
      float distance = (float) (this.RayBoundsRectangle.width / 2.0 + this.RayOffsetX);
      for (int index = 0; index < this.NumberOfVerticalRays; ++index) {
        Vector2 rayOriginPoint = Vector2.Lerp(this.StartPointCast, this.EndPointCast, (float) index / (this.NumberOfVerticalRays - 1));
        this.BelowHitsStorage[index] = RaycastBase.RayCast(rayOriginPoint, Vector2.left, distance, this.GroundMask, Color.blue);
        if (this.BelowHitsStorage[index].collider != null) {
          this.CanMoveLeft = false;
          break;
        }
      }
    } else {
      this.CanMoveRight = true;
      float distance = (float) (this.RayBoundsRectangle.width / 2.0 + this.RayOffsetX);
      for (int index = 0; index < this.NumberOfVerticalRays; ++index) {
        Vector2 rayOriginPoint = Vector2.Lerp(this.StartPointCast, this.EndPointCast, (float) index / (this.NumberOfVerticalRays - 1));
        this.BelowHitsStorage[index] = RaycastBase.RayCast(rayOriginPoint, Vector2.right, distance, this.GroundMask, Color.blue);
        if (this.BelowHitsStorage[index].collider != null) {
          this.CanMoveRight = false;
          break;
        }
      }
    }
  }

  /// <summary>
  /// Works like the side check, but over the full height and reaching delta past the half width. It
  /// returns false as soon as any ray hits ground and changes no flags.
  /// </summary>
  public virtual bool CastRaysToTheSidesWithVelocity(float delta) {
    this.StartPointCast.x = this.RayBoundsRectangle.center.x;
    this.StartPointCast.y = this.RayBoundsRectangle.yMin;
    this.EndPointCast.x = this.RayBoundsRectangle.center.x;
    this.EndPointCast.y = this.RayBoundsRectangle.yMax;
    if (this.IsFacingLeft) {
      float distance = (float) (this.RayBoundsRectangle.width / 2.0 + delta);
      for (int index = 0; index < this.NumberOfVerticalRays; ++index) {
        Vector2 rayOriginPoint = Vector2.Lerp(this.StartPointCast, this.EndPointCast, (float) index / (this.NumberOfVerticalRays - 1));
        this.BelowHitsStorage[index] = RaycastBase.RayCast(rayOriginPoint, Vector2.left, distance, this.GroundMask, Color.blue);
        if (this.BelowHitsStorage[index].collider != null)
          return false;
      }
      return true;
    }
    float distance1 = (float) (this.RayBoundsRectangle.width / 2.0 + delta);
    for (int index = 0; index < this.NumberOfVerticalRays; ++index) {
      Vector2 rayOriginPoint = Vector2.Lerp(this.StartPointCast, this.EndPointCast, (float) index / (this.NumberOfVerticalRays - 1));
      this.BelowHitsStorage[index] = RaycastBase.RayCast(rayOriginPoint, Vector2.right, distance1, this.GroundMask, Color.blue);
      if (this.BelowHitsStorage[index].collider != null)
        return false;
    }
    return true;
  }

  public virtual void CastRaysAbove() {
  }

  public virtual void SetRaysParameters() {
    // Setting xMin and then xMax, and likewise for y, rebuilds the rect to match the collider's
    // world bounds exactly.
    this.RayBoundsRectangle.xMin = this.CapsuleCollider.bounds.min.x;
    this.RayBoundsRectangle.yMin = this.CapsuleCollider.bounds.min.y;
    this.RayBoundsRectangle.xMax = this.RayBoundsRectangle.xMin + this.CapsuleCollider.bounds.size.x;
    this.RayBoundsRectangle.yMax = this.RayBoundsRectangle.yMin + this.CapsuleCollider.bounds.size.y;
  }

  public static RaycastHit2D RayCast(
    Vector2 rayOriginPoint,
    Vector2 rayDirection,
    float rayDistance,
    LayerMask mask,
    Color color,
    bool drawGizmo = false)
  {
    // Forwards to Physics2D.Raycast with the given origin, direction, distance and mask.
    return Physics2D.Raycast(rayOriginPoint, rayDirection, rayDistance, mask);
  }
}
