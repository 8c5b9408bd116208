/*
 * A page type with empty Start and Update hooks, adding nothing to PageBase.
 */
using UnityEngine;

public class ControlPage : PageBase
{
    void Start ()
    {
		
    }
	
    void Update ()
    {
		
    }
}
