using System;
using System.Collections;
using UnityEngine;

public class LoadingPage : PageBase
{
    public float Duration = 0.5f;

    // Shows the page, runs first on the next frame while the page covers the screen, then second
    // after Duration, then hides.
    public void RunLoading(Action first, Action second)
    {
        Show();
        StartCoroutine(Loading(first, second));
    }

    private IEnumerator Loading(Action first, Action second)
    {
        yield return null;
        first();
        yield return new WaitForSeconds(Duration);
        second();
        Hide();
    }
}
