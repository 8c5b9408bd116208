/*
 * Switches the attached camera to orthographic transparency sorting whenever it is enabled, in the
 * editor as well.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CameraController : MonoBehaviour
{

    void OnEnable()
    {
        var cam = GetComponent<Camera>();
        cam.transparencySortMode = TransparencySortMode.Orthographic;
    }
}
