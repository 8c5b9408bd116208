/*
 * Forwards game events and purchases to Firebase Analytics, with purchases logged as a "purchase"
 * event carrying the item id; Instance is set in Awake, so callers must run after it.
 */
using Firebase.Analytics;
using UnityEngine;

public class FirebaseAnalytiaManager : MonoBehaviour
{
    public static FirebaseAnalytiaManager Instance;

    private void Awake()
    {
        Instance = this;
    }

    public void LogEvent(string eventName, string parameterName, int value)
    {
        FirebaseAnalytics.LogEvent(eventName, parameterName, value);
    }

    public void LogPurchase(string productId)
    {
        FirebaseAnalytics.LogEvent("purchase", new Parameter[] { new Parameter(FirebaseAnalytics.ParameterItemId, productId) });
    }
}
