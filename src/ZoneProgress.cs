/*
 * Shows one dot per zone, removing lock icons for open zones and giving the selected dot the
 * unlock sprite.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ZoneProgress : MonoBehaviour
{
    private int _curDot = 0;

    public Color ActiveColor;
    public Color DeactiveColor;

    public List<ZoneProgressDot> Points = new List<ZoneProgressDot>();

    public Sprite LockBgSprite;
    public Sprite UnlockBgSprite;
    
    void Start()
    {
        foreach (var point in Points)
        {
            // The line images move up to this object and go first among its children, so they draw
            // beneath the dots.
            point.LineImg.transform.parent = transform;
            point.LineImg.transform.SetAsFirstSibling();
        }
    }

    public void SetActive(int index, bool unlock)
    {
        var dot = Points[index];

        if (unlock)
        {
            Destroy(dot.Lock.gameObject);
        }
    }

    public void SetSelect(int index)
    {
        // Resets the previously selected dot, starting with dot 0, before highlighting the new
        // one.
        Points[_curDot].PointImg.sprite = LockBgSprite;
        _curDot = index;
        Points[_curDot].PointImg.sprite = UnlockBgSprite;
    }

    public void SetDeactive(ZoneProgressDot dot)
    {
    }

    public void InitReferences()
    {
        Points.Clear();

        foreach (Transform t in transform)
        {
            // Rebuilds Points from the children, each of which must have Line and Lock children.
            Points.Add(new ZoneProgressDot(t.GetComponent<Image>(), t.Find("Line").GetComponent<Image>(), t.Find("Lock").GetComponent<Image>()));
        }
    }
}
