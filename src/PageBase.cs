/*
 * Base for UI pages. Show activates the object and, when _showWithAni is set, fades its
 * CanvasGroup from 0.5 to 1 over 0.3 seconds; Hide deactivates the object at once.
 */
using DG.Tweening;
using UnityEngine;

public class PageBase : MonoBehaviour
{
    private CanvasGroup _canvasGroup;
    [SerializeField]
    private bool  _showWithAni;
    /// <summary>
    /// A subclass that overrides Awake must call this base method, or _canvasGroup stays null when
    /// Show tries to fade it.
    /// </summary>
    public virtual void Awake()
    {
        if (_showWithAni)
        {
            _canvasGroup = GetComponent<CanvasGroup>();
            if (_canvasGroup == null)
            {
                _canvasGroup = gameObject.AddComponent<CanvasGroup>();
            }
        }
    }

    public virtual void Show()
    {
        gameObject.SetActive(true);
        if (_showWithAni)
        {
            _canvasGroup.alpha = 0.5f;
            // SetUpdate(true) runs the fade on unscaled time, so it still plays while
            // Time.timeScale is 0.
            _canvasGroup.DOFade(1, 0.3f).SetUpdate(true).SetEase(Ease.Linear);
        }
    }

    public virtual void Hide()
    {
        gameObject.SetActive(false);
    }
}
