/*
 * Connects the game to Firebase Analytics and Dynamic Links. Start stores the device identifier
 * and asks Firebase to check its dependencies in the background. Only when they are available does
 * InitializeFirebase enable collection, use that identifier as the analytics user id, subscribe to
 * incoming links and raise the initialized flag. Each received link can set the traffic-source
 * user property.
 */
using UnityEngine;
using System;
using Firebase;
using Firebase.Analytics;
using Firebase.DynamicLinks;

public class FirebaseController : MonoBehaviour
{
    public bool FirebaseInitialized
    {
        get { return firebaseInitialized; }
    }

    public static FirebaseController Instance
    {
        get
        {
            try
            {
                // The `!instance` check uses Unity's object test, so a destroyed controller also
                // triggers a new lookup. FindObjectsOfTypeAll includes inactive objects. If none
                // are loaded, index 0 throws; the error is logged and null is returned.
                if (!instance)
                {
                    instance = Resources.FindObjectsOfTypeAll<FirebaseController>()[0];
                }
            }
            catch (Exception e)
            {
                Debug.LogError(String.Format("FirebaseController.Instance | {0}", e.Message));
            }

            return instance;
        }
    }

    protected bool firebaseInitialized = false;
    protected string deviceId;

    private static FirebaseController instance;

    public const string PROPERTY_TRAFFIC_SOURCE = "TrafficSource";

    public virtual void Start()
    {
        // This is captured before the asynchronous check because InitializeFirebase later uses it
        // as the analytics user id.
        deviceId = SystemInfo.deviceUniqueIdentifier;
        Firebase.FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(task =>
        {
            var dependencyStatus = task.Result;
            if (dependencyStatus == Firebase.DependencyStatus.Available)
            {
                InitializeFirebase();
            }
            else
            {
                Debug.LogError("Could not resolve all Firebase dependencies: " + dependencyStatus);
            }
        });
    }

    protected void InitializeFirebase()
    {
        try
        {
            FirebaseAnalytics.SetAnalyticsCollectionEnabled(true);
            FirebaseAnalytics.SetUserId(deviceId);

            Firebase.DynamicLinks.DynamicLinks.DynamicLinkReceived += OnDynamicLink;

            // The flag is set only after all three calls succeed. Any exception is swallowed,
            // leaving FirebaseInitialized false.
            firebaseInitialized = true;
        }
        catch
        {

        }
    }

    protected void OnDynamicLink(object sender, EventArgs args)
    {
        ReceivedDynamicLinkEventArgs eventArgs = args as ReceivedDynamicLinkEventArgs;
        // Only the first link is recorded. Once TrafficSourceURL holds a value, later links change
        // nothing.
        if (string.IsNullOrEmpty(GameDataManager.TrafficSourceURL))
        {
            GameDataManager.TrafficSourceURL = eventArgs.ReceivedDynamicLink.Url.OriginalString;
            FirebaseAnalytics.SetUserProperty(PROPERTY_TRAFFIC_SOURCE, GameDataManager.TrafficSourceURL);
        }
    }
}
