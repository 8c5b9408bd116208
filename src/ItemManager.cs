/*
 * Singleton that spawns pooled coins and floating health-gain numbers, and can clear them all.
 * SpawnHpUp jitters the text sideways, may lower the shown value at random, floats the text upward
 * and fades it out, then returns it to the pool.
 */
using DG.Tweening;
using PathologicalGames;
using UnityEngine;
using Random = UnityEngine.Random;

public class ItemManager : MonoBehaviour
{
    public static ItemManager Instance;

    [SerializeField] private SpawnPool Spawner;

    [SerializeField] private Transform _coinPrefab1;
    [SerializeField] private Transform _coinPrefab2;

    [SerializeField] private Transform _hpUp;

    private int _rand;

    private void Awake()
    {
        Instance = this;
    }

    public void DespawnAllItem()
    {
        Spawner.DespawnAll();
    }

    public Coin SpawnCoin1()
    {
        return Spawner.Spawn(_coinPrefab1).GetComponent<Coin>();
    }

    public Coin SpawnCoin2()
    {
        return Spawner.Spawn(_coinPrefab2).GetComponent<Coin>();
    }

    public void SpawnHpUp(Vector3 position , int value)
    {
        // Adds a random sideways jitter of up to one unit either way.
        position.x += Random.Range(-1f, 1f);

        // Range(0, 100) yields 0 to 99: values 91 to 99 (9 percent) subtract 5, values 71 to 90
        // (20 percent) subtract 3, and the rest keep the value.
        _rand = Random.Range(0, 100);
        if (_rand > 90)
        {
            value -= 5;
        }
        else if (_rand > 70)
        {
            value -= 3;
        }

        var hp = Spawner.Spawn(_hpUp);
        hp.position = position;
        var hpMesh = hp.GetComponent<TextMesh>();
        hpMesh.text = value.ToString();
        // The rise is relative: the text climbs 0.5 units from its spawn point over 0.3 seconds,
        // then fades over 0.2 seconds after a 0.1 second delay.
        hp.DOMoveY(0.5f, 0.3f)
            .SetRelative()
            .SetEase(Ease.OutBack)
            .OnComplete(() =>
            {
                var mat = hp.GetComponent<MeshRenderer>().material;
                mat.DOFade(0, 0.2f).SetDelay(0.1f)
                    .OnComplete(() =>
                    {
                        // Resetting the colour to opaque white lets a reused instance start
                        // visible; the active check skips despawning an item that is no longer
                        // active.
                        mat.color = Color.white;
                        if (hp.gameObject.activeInHierarchy)
                        {
                            Spawner.Despawn(hp);
                        }
                    });
            });
    }
}
