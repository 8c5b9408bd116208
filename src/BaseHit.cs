/*
 * Base component whose enable and hit handlers are empty virtual overrides.
 */
using UnityEngine;

public class BaseHit : MonoBehaviour
{

    public virtual void OnEnable()
    {

    }
    public virtual void OnHit(float dam)
    {
        
    }
}
