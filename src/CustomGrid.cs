/*
 * Places this RectTransform's children in a top row and a second row by setting each child's
 * anchoredPosition from the first child's half size, SpacingX, SpacingY and a top-row offset
 * distanceX. UpdateUiWithParam overwrites those spacings and reruns UpdateUi, which disables the
 * component after it has placed any children.
 */
using UnityEngine;
using UnityEngine.UI;


public class CustomGrid : MonoBehaviour
{
    /// <summary>
    /// The int value is not read here; the field carries the attribute that names UpdateUi.
    /// </summary>
    [MethodButton("UpdateUi")] public int CallUpdateUi;

    /// <summary>
    /// Divisor for the top-row count in UpdateUi; zero throws a DivideByZeroException.
    /// </summary>
    public int NumRow = 2;
    public int distanceX = 20;
    public int SpacingY = 10;
    public int SpacingX = 10;

    /// <summary>
    /// Update ui theo param nhập để trở về tình trạng ban đầu
    /// </summary>
    public void UpdateUiWithParam(int dis, int spx, int spy)
    {
        distanceX = dis;
        SpacingY = spy;
        SpacingX = spx;
        UpdateUi();
    }

    public void UpdateUi()
    {
        var myRect = GetComponent<RectTransform>();

        if (myRect.childCount <= 0)
            return;

        // Every position adds half the first child's size.
        var halfDistanceSize = myRect.GetChild(0).GetComponent<RectTransform>().rect.size / 2;

        // Even counts put childCount / NumRow children on top and odd counts put one more there;
        // the rest go below.
        if (myRect.childCount % 2 == 0)
        {
            for (var i = 0; i < myRect.childCount; i++)
            {
                // trường hợp 1
                if (myRect.childCount / NumRow > i)
                {
                    var tf = myRect.GetChild(i).GetComponent<RectTransform>();
                    // Example: first child 100 wide, SpacingX 10, distanceX 20: child 1 gets x =
                    // 100 + 10 + 20 + 50 = 180.
                    tf.anchoredPosition = new Vector2(tf.rect.width * i + SpacingX * i + distanceX + halfDistanceSize.x,-halfDistanceSize.y);
                    
                    continue;
                }

                // trường hợp 2
                {
                    var tf = myRect.GetChild(i).GetComponent<RectTransform>();
                    // The column restarts at zero on the second row and omits distanceX; y drops
                    // by one child height plus SpacingY.
                    tf.anchoredPosition = new Vector2(
                        tf.rect.width * (i - myRect.childCount / NumRow) +
                        SpacingX * (i - myRect.childCount / NumRow) + halfDistanceSize.x,
                        - tf.rect.height - SpacingY - halfDistanceSize.y);
                    continue;
                }
            }
        }
        else
        {
            // With 5 children and NumRow 2, children 0 to 2 go on top, and children 3 and 4 go
            // below in columns 0 and 1.
            for (var i = 0; i < myRect.childCount; i++)
            {
                // trường hợp 1
                if (myRect.childCount / NumRow + 1 > i)
                {
                    var tf = myRect.GetChild(i).GetComponent<RectTransform>();
                    tf.anchoredPosition = new Vector2(tf.rect.width * i + SpacingX * i + distanceX + halfDistanceSize.x, -halfDistanceSize.y);
                    continue;
                }

                // trường hợp 2

                {
                    var tf = myRect.GetChild(i).GetComponent<RectTransform>();
                    
                    tf.anchoredPosition = new Vector2(
                        tf.rect.width * (i - myRect.childCount / NumRow - 1) +
                        SpacingX * (i - myRect.childCount / NumRow - 1) + halfDistanceSize.x,
                        - tf.rect.height - SpacingY - halfDistanceSize.y);
                    continue;
                }
            }
        }

        enabled = false;
    }

    //fix bug pivot con không bị thay đổi
    System.Collections.IEnumerator SetPivotToCenter()
    {
        yield return new WaitForSeconds(1f);
        var rectParent = GetComponent<RectTransform>();
        for (var i = 0; i < rectParent.childCount; i++)
        {
            var tf = rectParent.GetChild(i).GetComponent<RectTransform>();
            tf.pivot = new Vector2(0.5f, 0.5f);
        }
    }
}
