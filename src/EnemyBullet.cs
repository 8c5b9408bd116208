/*
 * Moves an enemy projectile along Velocity each frame and returns it to the enemy manager's bullet
 * pool when it touches the player or when LifeTime seconds have passed.
 */
using UnityEngine;

public class EnemyBullet : MonoBehaviour
{
    public int EnemyIndex;
    public float Speed = 6f;
    public Vector3 Velocity;
    public float LifeTime = 3f;

    private float _timeLeft;

    private void OnEnable()
    {
        // The countdown is reset on each enable because pooled bullets are reused and would
        // otherwise keep the time left from their last flight.
        _timeLeft = LifeTime;
    }

    private void Update()
    {
        transform.position += Velocity * Time.deltaTime;
        _timeLeft -= Time.deltaTime;
        if (_timeLeft <= 0)
            Despawn();
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (!coll.CompareTag(GameTag.PlayerTag))
            return;
        Player.Instance.TakeDamFromEnemy(GameData.EData.Enemies[EnemyIndex].Data[GameController.EnemyLevel].Damage1);
        Despawn();
    }

    private void Despawn()
    {
        if (gameObject.activeSelf)
            EnemyManager.Instance.BulletSpawner.Despawn(transform);
    }
}
