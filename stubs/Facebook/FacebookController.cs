// Stand-in for the game's Facebook sign-in bridge (FacebookController): there is no sign-in service, so every login fails.
using System;
using UnityEngine;

public static class FacebookController
{
    public static void LoginFacebook(Action onSuccess, Action onFail)
    {
        Debug.Log("Facebook login attempted: no sign-in service here, login failed");
        onFail?.Invoke();
    }
}
