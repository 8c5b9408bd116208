/*
 * Short-lived enemy hitbox. Each enable deactivates it after 0.2 s, and while it is active it
 * passes any player-tagged collider that enters to its controller, along with its TriggerIndex.
 */
using System.Collections;
using UnityEngine;

public class EnemyAttackTrigger : MonoBehaviour
{
    public EnemyController Controller;

    public int TriggerIndex;

    private void OnEnable()
    {
        StartCoroutine(DisableObject());
    }

    public void OnTriggerEnter2D(Collider2D collider2)
    {
        if (collider2.CompareTag(GameTag.PlayerTag))
            Controller.TriggerEnter(TriggerIndex, collider2);
    }

    private IEnumerator DisableObject()
    {
        yield return new WaitForSeconds(.2f);
        gameObject.SetActive(false);
    }
}
