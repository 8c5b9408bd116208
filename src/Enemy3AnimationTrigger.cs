/*
 * On the Spine event named by EndAttack, this calls SpawnBullet on the linked Enemy3Controller.
 */
using Spine;
using Spine.Unity;

public class Enemy3AnimationTrigger : EnemyAnimationTrigger {
  [SpineEvent("", "", true)]
  public string EndAttack;
  public Enemy3Controller E3Controller;

  public override void HandleEvent(TrackEntry entry, Spine.Event e) {
    if (!e.Data.Name.Equals(this.EndAttack))
      return;
    this.E3Controller.SpawnBullet();
  }
}
