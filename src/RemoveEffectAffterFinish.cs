/*
 * Schedules RemoveEffect to run _liveTime seconds after each enable and cancels it on disable, so
 * a disable before the timer ends stops the call.
 */
using UnityEngine;
public class RemoveEffectAffterFinish : MonoBehaviour
{
    [SerializeField] private float _liveTime = 1f;

    private void OnEnable()
    {
        Invoke("RemoveEffect", _liveTime);
    }

    private void OnDisable()
    {
        CancelInvoke("RemoveEffect");
    }

    private void RemoveEffect()
    {
    }
}
