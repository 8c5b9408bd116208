/*
 * Jumps only when grounded and not dashing. It sets the upward velocity to |Gravity| ×
 * timeToJumpApex, marks the state as jumping, and spawns the jump effect at the collider's bottom
 * edge.
 */
using UnityEngine;

public class CharacterJump : MonoBehaviour
{
    private MyCharacterController _controller;
    private Collider2D _collider;

    private void Awake()
    {
        _controller = GetComponent<MyCharacterController>();
        _collider = GetComponent<Collider2D>();
    }

    public void Jump()
    {
        if (!_controller.IsGround || _controller.State.IsDashing)
            return;

        _controller.SetVelocityY(Mathf.Abs(_controller.Gravity) * _controller.timeToJumpApex);
        _controller.State.IsJumping = true;
        SoundController.PlaySoundEffect(SoundController.Instance.Jump);
        EffectManager.Instance.Spawner.Spawn(EffectManager.Instance.JumpFx).position =
            new Vector3(transform.position.x, _collider.bounds.min.y, transform.position.z);
    }
}
