/*
 * Offers a rewarded video from an object the player walks up to. Entering the trigger activates
 * it, leaving deactivates it, and a click while active shows the video. On completion the object
 * plays its deactive animation, spawns coins above itself and logs an analytics event. After that,
 * trigger events are ignored until the object is enabled again.
 */
using UnityEngine;
using Firebase.Analytics;

public class TVRewardOB : MonoBehaviour
{
    [SerializeField]
    private Animator _ani;

    public string ActiveName;
    public string DeactiveName;
    public string NormalName;
    private bool _watched;
    private bool _actived;

    private void OnEnable()
    {
        _ani.Play(NormalName);
        _watched = false;
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (_watched)
        {
            return;
        }
        _ani.Play(ActiveName);
        _actived = true;
    }

    private void OnTriggerExit2D(Collider2D coll)
    {
        if (_watched)
        {
            return;
        }
        _ani.Play(DeactiveName);
        _actived = false;
    }

    private void OnMouseDown()
    {
        if (_actived)
        {
            API.ShowVideo(OnWatchVideoComplete);
        }
    }

    private void OnWatchVideoComplete()
    {
        _watched = true;
        _ani.Play(DeactiveName);
        _actived = false;
        // The integer Random.Range excludes its maximum, so the total is 15–20 and the first coin
        // type gets 1–4. For example, 18 total with 3 of the first type leaves 15 of the second.
        int totalCoin = Random.Range(15, 21);
        int coin1Count = Random.Range(1, 5);
        int coin2Count = totalCoin - coin1Count;
        Vector3 pos = transform.position + Vector3.up * 1.5f;

        for (int i = 0; i < coin1Count; i++)
        {
            ItemManager.Instance.SpawnCoin1().Init2(pos);
        }
        for (int i = 0; i < coin2Count; i++)
        {
            ItemManager.Instance.SpawnCoin2().Init2(pos);
        }

        FirebaseAnalytics.LogEvent("reward_video", "tv_reward", 1);
    }
}
