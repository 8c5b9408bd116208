/*
 * Shrinks the button to 90% of its starting scale while the pointer is over it and springs it back
 * when the pointer leaves, with 0.2 s OutBack tweens.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonAnimation1 : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    private Vector3 _defaultScale;

    private void Awake()
    {
        // Read once in Awake, so both tweens scale relative to the scale the button had at start,
        // not to a half-finished tween.
        _defaultScale = transform.localScale;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        transform.DOKill();
        transform.DOScale(_defaultScale * 0.9f, 0.2f).SetEase(Ease.OutBack);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        transform.DOScale(_defaultScale, 0.2f).SetEase(Ease.OutBack);
    }
}
