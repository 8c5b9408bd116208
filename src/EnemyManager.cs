/*
 * Global access point for spawning and clearing pooled enemies, bosses and enemy bullets. Awake
 * stores this object in Instance and takes the first two SpawnPool components on the same object:
 * the first for enemies and bosses, the second for bullets. This overwrites any pools assigned in
 * the inspector.
 */
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

public class EnemyManager : MonoBehaviour
{
    public static EnemyManager Instance;
    public SpawnPool EnemySpawner;
    public SpawnPool BulletSpawner;
    public GameObject EnemyHpBar;

    [SerializeField, Header("Bullets Enemy")] private Transform _enemy3Bullet;
    [SerializeField] private Transform _enemy4Bullet;
    
    [Header("Enemies Prefab")] public List<Transform> Enemies;
    [Header("Boss Prefab")] public List<Transform> Boss;

    private void Awake()
    {
        Instance = this;
        var spawnPool = GetComponents<SpawnPool>();
        // At least two SpawnPool components are required here, or indexing throws.
        EnemySpawner = spawnPool[0];
        BulletSpawner = spawnPool[1];
    }
    
    public Transform SpawnBullet3()
    {
        return BulletSpawner.Spawn(_enemy3Bullet);
    }

    public Transform SpawnBullet4()
    {
        return BulletSpawner.Spawn(_enemy4Bullet);
    }
    
    public Transform SpawnEnemy(int type)
    {
        // The type must be a valid index into Enemies, and bosses share the enemy pool.
        return EnemySpawner.Spawn(Enemies[type]);
    }

    public Transform SpawnBoss(int type)
    {
        return EnemySpawner.Spawn(Boss[type]);
    }

    public void DespawnAllEnemies()
    {
        EnemySpawner.DespawnAll();
    }
    
    public void DespawnAllBullets()
    {
        BulletSpawner.DespawnAll();
    }
}
