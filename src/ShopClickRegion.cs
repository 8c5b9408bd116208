/*
 * Drives the parent's shop animator, playing the normal state on enable, active when a 2D collider
 * enters and deactive when it leaves. Clicking the region opens the in-game shop page.
 */
using UnityEngine;

public class ShopClickRegion : MonoBehaviour
{
    private Animator _item;

    private void Awake()
    {
        _item = transform.parent.GetComponent<Animator>();
    }

    private void OnEnable()
    {
        _item.Play("NormalShop");
    }

    private void OnMouseDown()
    {
        Debug.Log("Open shop");
        PageManager.Instance.ShopInGamePage.Show();
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        _item.Play("ActiveShop");
    }

    private void OnTriggerExit2D(Collider2D coll)
    {
        _item.Play("DeactiveShop");
    }
}
