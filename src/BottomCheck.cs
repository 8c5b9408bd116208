/*
 * Acts as a kill zone: any enemy that enters this trigger is killed, and the player entering it
 * dies.
 */
using UnityEngine;



public class BottomCheck : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.CompareTag(GameTag.EnemyTag))
        {
            coll.GetComponent<Enemy>().KillEnemy();
        }
        else if (coll.CompareTag(GameTag.PlayerTag))
        {
            Player.Instance.SetPlayerDie();
        }
    }

}
