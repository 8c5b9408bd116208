/*
 * Shows a hit-combo counter that slides in from the side and hides itself after 1.5 s without a
 * new hit. The count and the countdown are static, so every instance shares them. UpdateText
 * registers a hit and Close resets the combo. Update only runs while the component is enabled.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class HitControl : MonoBehaviour
{
    public static float HitDelayTime = 1.5f;
    public static float HitCountDownTime;

    public Text TxtNumber;
    public RectTransform TransTxtNumber;
    public bool IsClosing;
    public RectTransform Rect;

    public static int NumHits;

    private void Start()
    {
        IsClosing = true;
    }

    public void Update()
    {
        if (HitCountDownTime > 0)
        {
            // Example: after hits at 0 s and 1.0 s the timer is reset to 1.5, so Close runs at
            // about 2.5 s unless another hit arrives first.
            HitCountDownTime -= Time.deltaTime;
            if (HitCountDownTime < 0)
            {
                Close();
            }
        }
    }

    public void UpdateText()
    {
        NumHits++;
        HitCountDownTime = HitDelayTime;
        // The counter appears only from the second hit on; a single hit just starts the timer.
        if (NumHits >= 2)
        {
            if (enabled)
            {
                // If the panel is sliding out, that tween is killed and the panel slides back to x
                // = 0.
                if (IsClosing)
                {
                    Rect.DOKill();
                    Rect.DOAnchorPosX(0, 0.3f).SetEase(Ease.OutBack);
                    IsClosing = false;
                }
            }
            else
            {
                enabled = true;
                Rect.DOKill();
                // While disabled the panel is parked off screen at x = 250, so it is snapped there
                // before sliding in.
                Rect.anchoredPosition = new Vector2(250, Rect.anchoredPosition.y);
                Rect.DOAnchorPosX(0, 0.3f).SetEase(Ease.OutBack);
            }

            TxtNumber.text = NumHits.ToString();
            TransTxtNumber.DOKill();
            // The number is set to 2.5 times its size and then shrunk to normal, which makes it
            // pulse on every hit.
            TransTxtNumber.localScale = Vector3.one * 2.5f;
            TransTxtNumber.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack);
        }
    }

    public void Close()
    {
        NumHits = 0;
        Rect.DOKill();
        IsClosing = true;
        Rect.DOAnchorPosX(250, 0.3f).SetEase(Ease.InBack).OnComplete(() =>
        {
            IsClosing = false;
            // Disabling at the end also stops Update, so the countdown stays frozen until the next
            // hit re-enables the panel.
            enabled = false;
        });
    }
}
