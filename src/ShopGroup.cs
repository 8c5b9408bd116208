/*
 * Serves as the base for shop groups: each time a group is enabled it scales up from zero to full
 * size over 0.3 s, and Show and Hide switch the whole GameObject on or off.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class ShopGroup : MonoBehaviour
{
    public virtual void OnEnable()
    {
        transform.localScale = Vector3.zero;
        transform.DOScale(1f, 0.3f);
    }

    public virtual void Show()
    {
        gameObject.SetActive(true);
    }

    public virtual void Hide()
    {
        gameObject.SetActive(false);
    }

    public void ShowItemWithAnimation(List<Transform> lst)
    {
    }
}
