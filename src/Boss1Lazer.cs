/*
 * Draws a boss laser from this object's position along the given angle. The beam stops at the
 * first ground collider within 10 units and shows the end effect at the hit point; if nothing is
 * hit, it runs the full 10 units and the effect is hidden.
 */
using UnityEngine;

public class Boss1Lazer : MonoBehaviour
{
    [SerializeField] private LineRenderer _line;
    [SerializeField] private Transform _endEffect;
    [SerializeField] private LayerMask _groundMask;

    public void UpdateLine(float angle)
    {
        // The 90 degree shift sets the zero direction: an input of 90 points along +x and 180
        // along +y.
        angle -= 90;
        angle *= Mathf.Deg2Rad;
        _line.SetPosition(0 , transform.position);
        var direc = new Vector3(Mathf.Cos(angle) , Mathf.Sin(angle));
        var raycast = Physics2D.Raycast(transform.position, direc, 10, _groundMask);
        if (raycast.collider != null)
        {
            _endEffect.gameObject.SetActive(true);
            _endEffect.position = raycast.point;
            _line.SetPosition(1, transform.position + direc * Vector2.Distance(transform.position, raycast.point));
        }
        else
        {
            _line.SetPosition(1 , transform.position + direc * 10);
            _endEffect.gameObject.SetActive(false);
        }
    }   
}
