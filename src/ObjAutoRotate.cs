/*
 * Spins its object about the z axis at _rotateSpeed degrees per second.
 */
using UnityEngine;

public class ObjAutoRotate : MonoBehaviour
{
    [SerializeField] private float _rotateSpeed = 1f;
    private Vector3 _vRotate;
    private Vector3 _angle;
    private Transform _transform;

    void Awake()
    {
        _transform = transform;
        _angle = _transform.eulerAngles;
    }

    public void Update()
    {
        // Accumulates in its own copy, so the angle grows without reading back eulerAngles.
        _angle.z += Time.deltaTime * _rotateSpeed;
        _transform.eulerAngles = _angle;
    }
}
