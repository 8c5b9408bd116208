/*
 * Pulls in and picks up coins around the player on every frame. A circle of radius BigRange calls
 * TriggerWithPlayerRegion on each hit, and a circle of radius SmallRange then calls CollectCoin. A
 * coin inside both circles gets both calls in the same frame, in that order.
 */
using DG.Tweening;
using UnityEngine;

public class PlayerItemDetect : MonoBehaviour
{
    public LayerMask LayerCheck;
    public float BigRange;
    public float SmallRange;
    public Color SmallColor;
    public Color BigColor;
    
    private Transform _transform;
    private RaycastHit2D[] _hits;

    private int leng;
    private int i;

    private void Start()
    {
        _transform = transform;
    }

    private void Update()
    {
        // A cast with a zero direction acts as an overlap test at the current position. Every
        // collider on LayerCheck must carry a Coin component, or the GetComponent call below
        // returns null.
        _hits = Physics2D.CircleCastAll(_transform.position, BigRange, Vector2.zero, 1f, LayerCheck);
        leng = _hits.Length;
        if (leng > 0)
        {
            for (i = 0; i < leng; i++)
            {
                _hits[i].collider.GetComponent<Coin>().TriggerWithPlayerRegion();
            }
        }
        
        _hits = Physics2D.CircleCastAll(_transform.position, SmallRange, Vector2.zero, 1f, LayerCheck);
        leng = _hits.Length;
        if (leng > 0)
        {
            for (i = 0; i < leng; i++)
            {
                _hits[i].collider.GetComponent<Coin>().CollectCoin();
            }
        }
    }
}
