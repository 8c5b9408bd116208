/*
 * A trigger that kills enemy-tagged colliders outright and deals Dam damage to the player;
 * enemy-tagged colliders must carry an Enemy component.
 */
using UnityEngine;

public class ObstacleDam : MonoBehaviour
{
    public float Dam = 1;
    
    public virtual void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.CompareTag(GameTag.EnemyTag))
        {
            coll.GetComponent<Enemy>().KillEnemy();
        }
        else if (coll.CompareTag(GameTag.PlayerTag))
        {
            Player.Instance.PlayerHitObstacle(Dam);
        }
    }

    public virtual void OnTriggerExit2D(Collider2D coll)
    {
		
    }
}
