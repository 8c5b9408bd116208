/*
 * On every enable, drops its rect from y = 200 back to the resting y recorded in Awake, over 0.3
 * s.
 */
using UnityEngine;
using DG.Tweening;

public class NumberCoin : MonoBehaviour
{
    [SerializeField]
    private RectTransform _rect;

    private Vector2 _defaultAnchor;

    void Awake()
    {
        // The resting position is captured once, before any tween has moved the rect.
        _defaultAnchor = _rect.anchoredPosition;
    }

    void OnEnable()
    {
        // Stops a tween still running from an earlier enable without jumping it to its end, so the
        // two tweens do not fight.
        _rect.DOKill(false);
        _rect.anchoredPosition = new Vector2(_rect.anchoredPosition.x, 200f);
        _rect.DOAnchorPosY(_defaultAnchor.y, 0.3f);
    }
}
