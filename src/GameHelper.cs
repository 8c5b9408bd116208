/*
 * Provides extension helpers for transforms, UI images, Spine animations and vectors: moving by an
 * offset, destroying children, sizing images from sprite aspect ratio, reading animation
 * durations, rotating vectors and measuring angles.
 */
using System.Collections.Generic;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public static class GameHelper
{
    private const float DegToRad = Mathf.PI / 180f;
    
    /// <summary>
    /// Only x and y are offset, and assigning the Vector2 back sets z to 0.
    /// </summary>
    public static void MoveXY(this Transform t, Vector2 d)
    {
        d.x += t.position.x;
        d.y += t.position.y;
        t.position = d;
    }

    public static void SetBool(this PlayerPrefs p, string key, bool value)
    {
    
    }
    
    public static void RemoveAllChildOnEditor(this Transform t)
    {
        // DestroyImmediate removes the child at once, so index 0 is always the next child left.
        // The count is captured first because childCount shrinks on each pass.
        var count = t.childCount;
        for (var i = 0; i < count; i++)
        {
            Object.DestroyImmediate(t.GetChild(0).gameObject);
        }
    }
    
    public static void RemoveAllChild2(this Transform t)
    {
        // Children are collected before any are destroyed; Destroy is deferred to the end of the
        // frame, so they stay in the hierarchy until then.
        var tran = new List<Transform>();

        for (var i = 0; i < t.childCount; i++)
        {
            tran.Add(t.GetChild(i));
        }

        for (var i = 0; i < tran.Count; i++)
        {
            GameObject.Destroy(tran[i].gameObject);
        }
    }

    public static void RemoveAllChild(this Transform t)
    {
        // Because Destroy is deferred, childCount and the indices stay stable during the loop, and
        // GetChild(i) visits every child.
        var count = t.childCount;
        for (var i = 0; i < count; i++)
        {
            GameObject.Destroy(t.GetChild(i).gameObject);
        }
    }

    public static void SetSizeFollowWidth(this Image img, int maxWidth)
    {
        if (img.sprite == null) return;
        var spriteSize = img.sprite.bounds.size;
        // Keeps the sprite's aspect ratio: a sprite 2 units wide and 1 tall with maxWidth 100 gets
        // a size of 100 by 50.
        var hRadio = spriteSize.y/spriteSize.x;
        img.GetComponent<RectTransform>().sizeDelta = new Vector2(maxWidth, maxWidth * hRadio);
    }

    public static void SetSizeFollowHeight(this Image img, int maxHeight)
    {
        if (img.sprite == null) return;

        var spriteSize = img.sprite.bounds.size;
        var hRadio = spriteSize.y / spriteSize.x;
        // Derives the width from the height: the same sprite with maxHeight 50 gets 100 by 50.
        img.GetComponent<RectTransform>().sizeDelta = new Vector2(maxHeight/hRadio, maxHeight);
    }

    public static void DeleteAllChilds(this Transform t)
    {
        var count = t.childCount;
        for (var i = 0; i < count; i++)
        {
            GameObject.Destroy(t.GetChild(i).gameObject);
        }
    }
    
    public static void DeleteDestroyImmediateAllChilds(this Transform t)
    {
        var count = t.childCount;
        for (var i = 0; i < count; i++)
        {
            GameObject.DestroyImmediate(t.GetChild(0).gameObject);
        }
    }
    
    public static void AlignWithPivot(this  Image img)
    {
        if (img.sprite == null) return;
        var recSize = img.GetComponent<RectTransform>().rect.size;
        var pivotAligned = img.sprite.pivot;
        // Sprite.pivot is in pixels; dividing by the rect size gives the 0 to 1 pivot a
        // RectTransform uses, so pivot (50, 25) on a 100 by 100 rect becomes (0.5, 0.25).
        var finalPivot = new Vector2( pivotAligned.x/recSize.x,  pivotAligned.y/recSize.y);
        img.GetComponent<RectTransform>().pivot = finalPivot;
    }
    
    public static float GetAnimationLeng(this SkeletonAnimation spine, string aniName)
    {
        // Throws if the skeleton has no animation with that name, because FindAnimation then
        // returns null.
        return spine.skeletonDataAsset.GetSkeletonData(true).FindAnimation(aniName).duration;
    }
    
    public static float GetAnimationLeng(this SkeletonGraphic spine, string aniName)
    {
        return spine.skeletonDataAsset.GetSkeletonData(true).FindAnimation(aniName).duration;
    }
    
    public static Vector2 Rotate(this Vector2 v, float degrees) {
        return v.RotateRadians(degrees * DegToRad);
    }

    public static Vector2 RotateRadians(this Vector2 v, float radians) {
        var ca = Mathf.Cos(radians);
        var sa = Mathf.Sin(radians);
        // Performs a standard counterclockwise rotation: (1, 0) rotated by 90 degrees gives (0,
        // 1).
        return new Vector2(ca*v.x - sa*v.y, sa*v.x + ca*v.y);
    }
    
    public static Vector3 Truncate(this Vector3 original, float max)
    {
        // Vectors no longer than max come back unchanged; longer ones are scaled to length max
        // with the same direction.
        if (original.magnitude <= max)
            return original;
        original.Normalize();
        original *= max;
        return original;
    }
    
    public static float GetAngle(this Transform t, Vector3 target)
    {
        // Subtracting 90 makes 0 mean the target is straight above; a target directly to the right
        // gives -90.
        return Mathf.Atan2(target.y - t.position.y, target.x - t.position.x) * Mathf.Rad2Deg - 90f;
    }
    
    public static float GetAngle(this Vector3 t, Vector3 target)
    {
        return Mathf.Atan2(target.y - t.y, target.x - t.x) * Mathf.Rad2Deg - 90f;
    }
    
    public static float GetAngle(this Vector3 t)
    {
        // With no offset, 0 means along +x.
        return Mathf.Atan2(t.y, t.x) * Mathf.Rad2Deg ;
    }
    
    public static float GetAngleZero(this Vector3 t, Vector3 target)
    {
        // Adds 90 instead: a target directly to the right gives 90, and one directly below gives
        // 0.
        return Mathf.Atan2(target.y - t.y, target.x - t.x) * Mathf.Rad2Deg + 90f;
    }
    
    public static List<Vector3> FlipList(this List<Vector3> l)
    {
        // Mirrors each point across the y axis; z becomes 0 because the new vectors are built from
        // x and y only.
        return l.Select(s => new Vector3(-s.x, s.y)).ToList();
    }
}
