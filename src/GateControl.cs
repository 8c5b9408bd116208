/*
 * Shows or hides the gate's object when other code calls it.
 */
using UnityEngine;

public class GateControl : MonoBehaviour
{
    public void ActiveGate()
    {
        gameObject.SetActive(true);
    }

    public void DeactiveGate()
    {
        gameObject.SetActive(false);
    }
}
