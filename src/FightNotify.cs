/*
 * Hides its object ShowTime seconds after each enable; disabling it early cancels the pending
 * hide.
 */
using UnityEngine;

public class FightNotify : MonoBehaviour
{
    public float ShowTime = 2f;

    private void OnEnable()
    {
        Invoke(nameof(Hide), ShowTime);
    }

    private void OnDisable()
    {
        CancelInvoke();
    }

    private void Hide()
    {
        gameObject.SetActive(false);
    }
}
