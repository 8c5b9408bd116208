/*
 * Serializable holder of one zone progress mark's point, line and lock images, set through the
 * constructor.
 */
using System;
using UnityEngine.UI;

[Serializable]
public class ZoneProgressDot
{
    public Image PointImg;
    public Image LineImg;
    public Image Lock;

    public ZoneProgressDot(Image point, Image line, Image lockImg)
    {
        PointImg = point;
        LineImg = line;
        Lock = lockImg;
    }
}
