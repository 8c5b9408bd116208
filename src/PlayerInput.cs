/*
 * Turns UI button events into player actions: the handlers set movement flags and the attack combo
 * count on the player's state, and Update applies the held move each frame and starts the hold
 * attack. Presses are ignored unless a game is playing and the player is alive, but releases
 * always clear their flag, so a button let go after death does not leave the player moving.
 */
using UnityEngine;

public class PlayerInput : MonoBehaviour
{
    public bool IsPress;
    public float HoldTime = 0.3f;

    private Player _player;
    private float _pressTime;

    private void Awake()
    {
        _player = GetComponent<Player>();
    }

    private bool CanControl
    {
        get { return GameController.IsPlaying && _player.IsLive; }
    }

    private void Update()
    {
        if (!CanControl)
            return;

        if (_player.State.IsMoveLeft)
            _player.MoveLeft();
        else if (_player.State.IsMoveRight)
            _player.MoveRight();

        // The hold attack runs once the button has been held at least HoldTime seconds: pressed at
        // 10.0 with HoldTime 0.3, the check passes from 10.3, provided combo 2 is unlocked and no
        // skill attack is running.
        if (IsPress && ComboData.CanUseCombo2 && !_player.IsSkillAttack && Time.time - _pressTime >= HoldTime)
        {
            _player.StopAttack();
            _player.RunAttack2Effect();
            SoundController.PlaySoundEffect(SoundController.Instance.HoldAttack);
        }
    }

    public void OnLeftDown()
    {
        if (!CanControl)
            return;
        _player.State.IsMoveLeft = true;
        _player.State.IsMoveRight = false;
    }

    public void OnLeftUp()
    {
        _player.State.IsMoveLeft = false;
        _player.StopRunSound();
    }

    public void OnRightDown()
    {
        if (!CanControl)
            return;
        _player.State.IsMoveRight = true;
        _player.State.IsMoveLeft = false;
    }

    public void OnRightUp()
    {
        _player.State.IsMoveRight = false;
        _player.StopRunSound();
    }

    public void OnJump()
    {
        if (CanControl)
            _player.CharacterJump.Jump();
    }

    public void OnDash()
    {
        if (CanControl)
            _player.PlayerDash();
    }

    public void OnAttackDown()
    {
        if (!CanControl)
            return;
        IsPress = true;
        _pressTime = Time.time;
        // A new chain starts at Attack1 when the state allows switching; otherwise each press
        // queues one more hit, up to 4 hits if combo 4 is unlocked and 3 if not.
        if (_player.State.CanSwitchAttack)
        {
            _player.State.CountAttack = 1;
            _player.Attack1();
        }
        else if (_player.State.CountAttack < (ComboData.CanUseCombo4 ? 4 : 3))
        {
            _player.State.CountAttack++;
        }
    }

    public void OnAttackUp()
    {
        IsPress = false;
        if (CanControl)
            _player.RunAttack2Damage();
    }
}
