/*
 * Works like PlayerAttackTrigger, but the active time comes from TimeDelay and contacts go to
 * Player.Instance instead of to the Controller field.
 */
using System.Collections;
using UnityEngine;

public class PlayerAttackTriggerFollowEffect : MonoBehaviour
{
    public Player Controller;
    public PlayerTriggerType TriggerIndex;
    public float TimeDelay = 0.2f;

    private void Awake()
    {
    }

    private void OnEnable()
    {
        StartCoroutine(DisableObject());
    }

    public void OnTriggerEnter2D(Collider2D collider2)
    {
        // Uses the static player instance, so hits are credited to it whichever Controller is set
        // in the inspector.
        Player.Instance.TriggerEnter(TriggerIndex, collider2);
    }

    private IEnumerator DisableObject()
    {
        yield return new WaitForSeconds(TimeDelay);
        gameObject.SetActive(false);
    }
}
