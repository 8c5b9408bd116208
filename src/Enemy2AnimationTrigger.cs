/*
 * When the Spine animation fires the event named by EndAttack, this switches on the controller's
 * TriggerAttack1 object.
 */
using Spine;
using Spine.Unity;

public class Enemy2AnimationTrigger : EnemyAnimationTrigger {
  [SpineEvent("", "", true)]
  public string EndAttack;
  public Enemy2Controller E2Controller;

  public override void HandleEvent(TrackEntry entry, Spine.Event e) {
    if (!e.Data.Name.Equals(this.EndAttack))
      return;
    this.E2Controller.TriggerAttack1.SetActive(true);
  }
}
