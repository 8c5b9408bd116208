/*
 * Base for moving characters: gives each one a slightly randomized speed and turns its animation
 * child left or right by mirroring its x scale, keeping IsFacingLeft in step.
 */
using UnityEngine;

public class MoveBase : RaycastBase {
    
   
    [Tooltip("Tỉ lệ di chuyển so vớ tốc độ di chuyển cơ bản")]    
    public float SpeedRate;

    [Tooltip("Tốc độ di chuyển, được tính dựa trên tốc độ di chuyển và tỉ lệ di chuyển")]
    public float MoveSpeed;

    public Transform AnimTrans;

    /// <summary>
    /// Được sử dụng để lật Animation
    /// </summary>
    Vector3 _defaultScale;
    Vector3 _invertScale;


    public override void Awake()
    {
        // Without an assigned AnimTrans the first child is used, so the object needs at least one
        // child.
        if (AnimTrans == null)
        {
            AnimTrans = transform.GetChild(0);
        }
        base.Awake();
        _defaultScale = AnimTrans.localScale;
        _invertScale = _defaultScale;
        _invertScale.x = -_invertScale.x;
    }

    public virtual void Start()
    {
        // Mỗi quái sẽ có tốc độ chạy khác nhau
        MoveSpeed = GameController.EnemySpeedBase * SpeedRate + Random.Range(-0.3f, 0.3f);
    }



    public void ResetFacing()
    {
        AnimTrans.localScale = _defaultScale;
        IsFacingLeft = false;
    }
    public void SetFacingLeft()
    {
        AnimTrans.localScale = _invertScale;
        IsFacingLeft = true;
    }

    public void SetFacingRight()
    {
        AnimTrans.localScale = _defaultScale;
        IsFacingLeft = false;
    }
}
