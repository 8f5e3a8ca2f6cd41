// The tests' start: a fresh scene built as the host builds it, on a clean device and clock.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Firebase.Analytics;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
	static Play()
	{
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);
	}

	// A new scene and game, with nothing saved
	public static void NewGame()
	{
		GameObject.DestroyAll();
		PlayerPrefs.DeleteAll();
		Debug.messages.Clear();
		Application.openedURLs.Clear();
		FirebaseAnalytics.SetAnalyticsCollectionEnabled(false);
		FirebaseAnalytics.SetUserId(null);
		FirebaseAnalytics.userProperties.Clear();
		FirebaseAnalytics.events.Clear();
		foreach (Type lType in typeof(Singleton).Assembly.GetTypes())
			lType.GetField("instance", BindingFlags.Static | BindingFlags.NonPublic)?.SetValue(null, null);
		Match3Manager.ResetBoosterBought();
		Screen.safeArea = new Rect(0f, 0f, Screen.width, Screen.height);
		HostScene.Build();
		Frames(1);
	}

	public static void Frames(int _count, float _seconds = 0.02f)
	{
		for (int i = 0; i < _count; i++) EngineLoop.Step(_seconds);
	}

	public static T Get<T>(string _path) where T : Component { return HostScene.Get<T>(_path); }
	public static bool Shown(string _path) { GameObject lGo = HostScene.Find(_path); return lGo && lGo.activeInHierarchy; }
}
