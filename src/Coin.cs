/*
 * Pooled soul pickup. Init or Init2 places it and launches it under physics. When the player
 * region triggers it, it turns kinematic and moves toward Player's CollectRegion each frame.
 * CollectCoin adds Value to the run's souls and despawns it to its SpawnPool.
 */
using PathologicalGames;
using UnityEngine;

public class Coin : MonoBehaviour
{
    public int Value = 1;
    public float FlySpeed = 12f;

    private Rigidbody2D _rigid;
    private bool _isFlying;

    private void Awake()
    {
        _rigid = GetComponent<Rigidbody2D>();
    }

    public void Init(Vector3 pos)
    {
        Pop(pos, 2f, 6f, 9f);
    }

    public void Init2(Vector3 pos)
    {
        Pop(pos, 4f, 8f, 12f);
    }

    /// <summary>
    /// Random launch: Init gives x in [-2, 2] and y in [6, 9], while Init2 throws wider and higher.
    /// Clearing _isFlying lets a reused coin fall normally again.
    /// </summary>
    private void Pop(Vector3 pos, float side, float upMin, float upMax)
    {
        _isFlying = false;
        transform.position = pos;
        _rigid.isKinematic = false;
        _rigid.velocity = new Vector2(Random.Range(-side, side), Random.Range(upMin, upMax));
    }

    public void TriggerWithPlayerRegion()
    {
        // The guard makes repeated region triggers harmless once the coin is flying.
        if (_isFlying)
            return;
        _isFlying = true;
        _rigid.isKinematic = true;
        _rigid.velocity = Vector2.zero;
    }

    private void Update()
    {
        if (_isFlying)
        {
            transform.position = Vector3.MoveTowards(transform.position, Player.Instance.CollectRegion.position,
                FlySpeed * Time.deltaTime);
        }
    }

    public void CollectCoin()
    {
        GameController.NumSoul += Value;
        SoundController.PlaySoundEffect(SoundController.Instance.HitCoin);
        // The coin must sit under a SpawnPool in its parent chain for this despawn.
        GetComponentInParent<SpawnPool>().Despawn(transform);
    }
}
