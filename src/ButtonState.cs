/*
 * Sets Img to white at Alpha2/255 opacity while the pointer is over it, and at Alpha1/255 after it
 * leaves; the defaults give about 30% and full opacity.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ButtonState : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler

{
    public Image Img;
    public int Alpha1 = 76, Alpha2 = 255;
    private Color _color = Color.white;
    public void OnPointerEnter(PointerEventData eventData)
    {
        _color.a = Alpha2 / 255f;
        Img.color = _color;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        _color.a = Alpha1 / 255f;
        Img.color = _color;
    }
}
