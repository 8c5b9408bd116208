/*
 * Spawns effects in time with the player's Spine animation: each animation event whose name
 * matches a FrameEffect entry spawns that entry's effect from the shared effect pool at the
 * player's position, mirrored on x when the player faces left.
 */
using System;
using System.Collections.Generic;
using Spine;
using Spine.Unity;
using UnityEngine;

public class PlayEffectByFrame : MonoBehaviour
{
    public List<FrameEffect> Effects;

    private Player _player;

    private void Start()
    {
        InitEvent();
    }

    public void InitEvent()
    {
        _player = GetComponent<Player>();
        // Removing the handler first keeps the handler from being subscribed twice when InitEvent
        // is called again.
        _player.SpinAni.state.Event -= HandleEvent;
        _player.SpinAni.state.Event += HandleEvent;
    }

    void HandleEvent(TrackEntry entry, Spine.Event e)
    {
        foreach (var item in Effects)
        {
            if (e.Data.Name.Equals(item.EventName))
            {
                var effect = EffectManager.Instance.Spawner.Spawn(item.Effect);
                effect.position = _player.transform.position;
                effect.localScale = new Vector3(_player.IsFacingLeft ? -1 : 1, 1, 1);
            }
        }
    }
}

[Serializable]
public class FrameEffect
{
    [SpineEvent] public string EventName;
    public GameObject Effect;
}
