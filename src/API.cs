/*
 * Shows ads by calling a named static method on the current Android Unity activity through JNI.
 * onDone runs as soon as that call returns.
 */
using System;
using UnityEngine;

public static class API
{
    public static void ShowVideo(Action onDone)
    {
        Show("showVideoAd", onDone);
    }

    public static void ShowFull(Action onDone)
    {
        Show("showInnerAd", onDone);
    }

    private static void Show(string adMethod, Action onDone)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        activity.CallStatic(adMethod);
        if (onDone != null)
        {
            onDone();
        }
    }
}
