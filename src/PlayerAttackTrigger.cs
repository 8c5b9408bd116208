/*
 * Acts as a short-lived attack hit box. Each time it is enabled it stays active for 0.2 s, and any
 * 2D trigger contact during that time is passed to the player together with this box's
 * TriggerIndex.
 */
using System.Collections;
using UnityEngine;

public class PlayerAttackTrigger : MonoBehaviour
{
    public Player Controller;

    public PlayerTriggerType TriggerIndex;

    private void OnEnable()
    {
        // Deactivating a GameObject stops its coroutines, so every new activation gets a fresh 0.2
        // s window.
        StartCoroutine(DisableObject());
    }

    public void OnTriggerEnter2D(Collider2D collider2)
    {
        Controller.TriggerEnter(TriggerIndex, collider2);
    }

    private IEnumerator DisableObject()
    {
        yield return new WaitForSeconds(.2f);
        gameObject.SetActive(false);
    }
}
