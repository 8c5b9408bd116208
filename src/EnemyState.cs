/*
 * Plain flags shared by an enemy's controller and movement scripts.
 */
using System;

[Serializable]
public class EnemyState {
  public bool IsNear;
  public bool IsAttaking;
  public bool IsDelayAttack;
  public bool IsTakeHit;
  public bool IsKnockdowning;
}
