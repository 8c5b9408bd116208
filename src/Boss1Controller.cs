/*
 * Runs the first boss's attack loop. After the base enemy routine finishes, it cycles while alive
 * through idle, a timed attack animation, idle again, and then a laser sweep. The sweep goes from
 * LazerAngleFrom to LazerAngleTo over LazerTime seconds, redrawing the beam and raycasting along
 * it each frame. The player takes Damage1 at most once per sweep. The two hand methods switch on
 * their hitbox objects.
 */
using System.Collections;
using UnityEngine;

public class Boss1Controller : BossController
{
    [Header("Boss 1")]
    public GameObject RightHandTrigger;
    public GameObject LeftHandTrigger;
    public Boss1Lazer Lazer;
    public LayerMask LazerMask;
    public float AttackDelay = 1.5f;
    public float LazerTime = 2f;
    public float LazerAngleFrom = -60f;
    public float LazerAngleTo = 60f;

    public override void Start()
    {
        base.Start();
        // AttackDuration is the Attack clip's length, so the wait after SetAttackState matches the
        // animation.
        AttackDuration = GameHelper.GetAnimationLeng(Ani.Ani, "Attack");
    }

    public override IEnumerator RunEnemyActions()
    {
        Lazer.gameObject.SetActive(false);
        yield return base.RunEnemyActions();
        while (IsLive)
        {
            Ani.SetIdleState();
            yield return new WaitForSeconds(AttackDelay);
            Ani.SetAttackState();
            yield return new WaitForSeconds(AttackDuration);
            Ani.SetIdleState();
            yield return new WaitForSeconds(AttackDelay);
            Ani.SetAttack1State();
            Lazer.gameObject.SetActive(true);
            // Limits the laser to one hit per sweep, even though the ray touches the player on
            // many frames.
            var hurt = false;
            for (float time = 0; time < LazerTime; time += Time.deltaTime)
            {
                var angle = Mathf.Lerp(LazerAngleFrom, LazerAngleTo, time / LazerTime);
                Lazer.UpdateLine(angle);
                if (!hurt && LazerHitPlayer(angle))
                {
                    hurt = true;
                    Player.Instance.TakeDamFromEnemy(Infor.Damage1);
                }
                yield return null;
            }
            Lazer.gameObject.SetActive(false);
        }
    }

    private bool LazerHitPlayer(float angle)
    {
        // Shifts the angle by -90 degrees, so 0 points straight down (direction (0, -1)) and -60
        // points down and to the left, at -150 degrees. The ray is 10 units long and only its
        // first hit in LazerMask counts.
        angle = (angle - 90) * Mathf.Deg2Rad;
        var hit = Physics2D.Raycast(Lazer.transform.position, new Vector2(Mathf.Cos(angle), Mathf.Sin(angle)), 10, LazerMask);
        return hit.collider != null && hit.collider.CompareTag(GameTag.PlayerTag);
    }

    public void AttackRightHand()
    {
        RightHandTrigger.SetActive(true);
    }

    public void AttackLeftHand()
    {
        LeftHandTrigger.SetActive(true);
    }
}
