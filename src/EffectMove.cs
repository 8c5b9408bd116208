/*
 * Moves the object each frame by Velocity, in units per second.
 */
using UnityEngine;

public class EffectMove : MonoBehaviour
{
    public float Speed = 15f;
    public Vector2 Velocity;

    private void Update()
    {
        transform.position += (Vector3)(Velocity * Time.deltaTime);
    }
}
