/*
 * Logs game events to Firebase Analytics through one lazily created instance; a bundle error
 * becomes one event whose only parameter is the failing prefab's id.
 */
using Firebase.Analytics;

/// <summary>
/// The game's analytics events.
/// </summary>
public class AnalyticsController
{
	public const string EVENT_BUNDLE_ERROR = "bundle_error";
	public const string PARAM_PREFAB_ID = "prefab_id";

	private static AnalyticsController instance;
	public static AnalyticsController Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new AnalyticsController();
			}
			return instance;
		}
	}

	public void BundleErrorEvent(string _prefabId)
	{
		FirebaseAnalytics.LogEvent(EVENT_BUNDLE_ERROR, PARAM_PREFAB_ID, _prefabId);
	}
}
