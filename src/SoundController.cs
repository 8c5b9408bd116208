/*
 * Singleton for music and sound effects. Music plays through one AudioSource added on Awake.
 * Effects use AudioSources kept in two lists: Pools holds idle sources and Spawns holds those
 * handed out. When Pools is empty, finished sources are moved back from Spawns, and a new
 * AudioSource is added only if none has finished. OnSound and OnMusic block new effects and new
 * music respectively.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundController : MonoBehaviour
{
    public static SoundController Instance;
    [HideInInspector] public AudioSource BackgroundSound;
    [HideInInspector] public List<AudioSource> Pools;
    [HideInInspector] public List<AudioSource> Spawns;

    [Header("Background music")]
    public SoundInfor Menu;
    public SoundInfor GamePlay;

    [Header("Button sounds")]
    public SoundInfor Click;
    
    [Header("Player sounds")] 
    public SoundInfor Attack1;
    public SoundInfor Attack2;
    public SoundInfor Attack3;
    public SoundInfor DashAttack;
    public SoundInfor JumpAttack;
    public SoundInfor HoldAttack;
    public SoundInfor Moving;
    public SoundInfor Jump;
    public SoundInfor GroundHit;
    public SoundInfor PlayerTakeHit;
    public SoundInfor PlayerDie;
    public SoundInfor PlayerDash;
    
    [Header("Enemy Sounds")] 
    public SoundInfor EnemyAppear;
    public SoundInfor EnemyTakeHit;
    public SoundInfor EnemyKnockDown;
    public SoundInfor EnemyDie;
    public SoundInfor Enemy1Attack;
    public SoundInfor Enemy2Attack;
    public SoundInfor Enemy3Attack;
    public SoundInfor Enemy5Attack;

    [Header("Box Sounds")] 
    public SoundInfor BoxBreak;
    public SoundInfor HitCoin;
    
    public static AudioClip CurrentBgClip;

    public bool OnSound = true;

    public bool OnMusic = true;

    private void Awake()
    {
        Instance = this;

        BackgroundSound = gameObject.AddComponent<AudioSource>();
    }

    public void PlayBg(AudioClip clip, float volume = 1 , bool loop = true)
    {
        // The clip is recorded before the OnMusic check, so CurrentBgClip holds the last requested
        // clip even while music is off.
        CurrentBgClip = clip;
        if (!OnMusic)
        {
            return;
        }
        BackgroundSound.Stop();
        BackgroundSound.clip = clip;
        BackgroundSound.volume = volume;
        BackgroundSound.loop = loop;
        BackgroundSound.Play();
    }

    public static void PlayBackgroundSound(AudioClip clip , float volume = 1 , bool loop = true)
    {
        Instance.PlayBg(clip , volume , loop);
    }
    
    public static void PlayBackgroundSound(SoundInfor infor, bool loop = true)
    {
        Instance.PlayBg(infor.Clip, infor.Volume , loop);
    }

    public static void StopBackgroundSound()
    {
        Instance.BackgroundSound.Stop();
    }
    
    public void PlaySound(AudioClip clip , float volume = 1)
    {
        if (!OnSound)
        {
            return;
        }
        
        // Reuses the first idle source and moves it to Spawns.
        if (Pools.Count > 0)
        {
            Pools[0].clip = clip;
            Pools[0].volume = volume;
            Pools[0].Play();
            Spawns.Add(Pools[0]);
            Pools.RemoveAt(0);
        }
        else
        {
            var l = Spawns.Count;
            var isHaveSource = false;
            // RemoveAt shifts the next source into slot i, so i advances only when the current
            // source is kept, and l shrinks to match.
            for (var i = 0 ; i < l ;)
            {
                if (!Spawns[i].isPlaying)
                {
                    isHaveSource = true;
                    Pools.Add(Spawns[i]);
                    Spawns.RemoveAt(i);
                    l--;
                    continue;
                }
                i++;
            }

            // After at least one finished source has been reclaimed, the call repeats through
            // PlaySoundEffect, which now finds Pools non-empty and plays from it.
            if (isHaveSource == true)
            {
                PlaySoundEffect(clip , volume);
            }
            else
            {
                // Every source is still playing, so a new AudioSource is added to this object; the
                // number of sources grows to the peak count of simultaneous effects.
                var audioSource = gameObject.AddComponent<AudioSource>();
                audioSource.clip = clip;
                audioSource.volume = volume;
                audioSource.Play();
                Spawns.Add(audioSource);
            }
        }
    }

    public static void PlaySoundEffect(SoundInfor infor)
    {
        Instance.PlaySound(infor.Clip, infor.Volume);
    }
    
    public static void PlaySoundEffect(AudioClip clip , float volume = 1)
    {
        Instance.PlaySound(clip , volume);
    }
    
    public static void StopSoundEffect()
    {
        // The count is captured first and index 0 is used on each pass because RemoveAt(0) shrinks
        // the list; every source is stopped and returned to Pools.
        var l = Instance.Spawns.Count;
        for (var i = 0 ; i < l ; i++)
        {
            Instance.Spawns[0].Stop();
            Instance.Pools.Add(Instance.Spawns[0]);
            Instance.Spawns.RemoveAt(0);
        }
    }

    public static void StopAll()
    {
        StopBackgroundSound();
        StopSoundEffect();
    }

    public void SoundButtonClick()
    {
        PlaySoundEffect(Click.Clip , Click.Volume);
    }

    public void RunSound()
    {
        Invoke(nameof(SoundButtonClick) , 0f);
    }
}

/// <summary>
/// Pairs a clip with its playback volume, which defaults to full and is limited to 0 to 1 in the
/// inspector.
/// </summary>
[System.Serializable]
public class SoundInfor
{
    public AudioClip Clip;
    [Range(0 , 1)] public float Volume = 1;
}
