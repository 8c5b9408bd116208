/*
 * Spawns a short-lived trigger that switches itself off 0.1 seconds after being enabled; any 2D
 * collider entering during that window reports this trigger's index and transform to the boss
 * controller.
 */
using UnityEngine;

public class BossCollisionTrigger : MonoBehaviour
{
    [SerializeField]
    private int _triggerIndex;

    [SerializeField] private BossController Controller;
    
    private void OnTriggerEnter2D(Collider2D col)
    {
        Controller.TriggerEnter(_triggerIndex, transform);
    }

    private void OnEnable()
    {
        Invoke(nameof(DisableObject), 0.1f);
    }

    private void DisableObject()
    {
        gameObject.SetActive(false);
    }

    private void OnDisable()
    {
        CancelInvoke();
    }
}
