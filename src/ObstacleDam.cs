using UnityEngine;

public class ObstacleDam : MonoBehaviour
{
    public float Dam = 1;
    
    public virtual void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.CompareTag("E"))
        {
            coll.GetComponent<Enemy>().KillEnemy();
        }
        else if (coll.CompareTag("Player"))
        {
            Player.Instance.PlayerHitObstacle(Dam);
        }
    }

    public virtual void OnTriggerExit2D(Collider2D coll)
    {
		
    }
}
