// The tests' start: a fresh scene built as the host builds it, on a clean device and clock.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
	static Play()
	{
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);
	}

	// A new scene and game, with nothing saved unless kept
	public static void NewGame(bool _keepSaved = false)
	{
		GameObject.DestroyAll();
		if (!_keepSaved) PlayerPrefs.DeleteAll();
		Debug.messages.Clear();
		Application.openedURLs.Clear();
		FirebaseAnalytics.SetAnalyticsCollectionEnabled(false);
		FirebaseAnalytics.SetUserId(null);
		FirebaseAnalytics.userProperties.Clear();
		FirebaseAnalytics.events.Clear();
		foreach (Type lType in typeof(Singleton).Assembly.GetTypes())
			lType.GetField("instance", BindingFlags.Static | BindingFlags.NonPublic)?.SetValue(null, null);
		// The store is not connected until a test initializes it
		typeof(UnityEngine.Purchasing.CodelessIAPStoreListener).GetField("instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		Match3Manager.ResetBoosterBought();
		Advertisement.nextResult = ShowResult.Finished;
		Application.systemLanguage = SystemLanguage.English;
		Screen.safeArea = new Rect(0f, 0f, Screen.width, Screen.height);
		HostScene.Build();
		Frames(1);
	}

	// The game started again on the same device: the PlayerPrefs file read anew
	public static void Restart()
	{
		Application.persistentDataPath = Application.persistentDataPath;
		NewGame(true);
	}

	public static void Frames(int _count, float _seconds = 0.02f)
	{
		for (int i = 0; i < _count; i++) EngineLoop.Step(_seconds);
	}

	public static T Get<T>(string _path) where T : Component { return HostScene.Get<T>(_path); }
	public static bool Shown(string _path) { GameObject lGo = HostScene.Find(_path); return lGo && lGo.activeInHierarchy; }
}
