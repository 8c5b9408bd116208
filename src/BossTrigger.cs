/*
 * Holds a boss controller reference; its 2D trigger callback does nothing.
 */
using UnityEngine;

public class BossTrigger : MonoBehaviour
{
    public BossController Boss;
    private void OnTriggerEnter2D(Collider2D coll)
    {
       
    }
}
