/*
 * Sets the cell size of the scroll content's GridLayoutGroup to this object's own width and
 * height, so one cell fills the scroll view.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomScroll : MonoBehaviour
{
    [MethodButton("UpdateUi")] public int CallUpdateUi;

    public void UpdateUi()
    {
        var scrolRect = GetComponent<ScrollRect>();

        scrolRect.content.GetComponent<GridLayoutGroup>().cellSize = new Vector2(
            GetComponent<RectTransform>().rect.width,
            GetComponent<RectTransform>().rect.height
        );
    }
}
