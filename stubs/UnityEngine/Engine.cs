// Stand-in for the Unity engine's runtime services: the frame loop that the host steps (Start,
// Update and coroutines), Time, Debug, Application, Screen, SystemInfo, PlayerPrefs kept in a
// file, Resources read from the build's Resources folder, asset bundles, camera, audio and
// renderer components. It lets the game's scripts run outside Unity; it is not Unity's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	// The player loop: the host calls Step once a frame
	public static class EngineLoop
	{
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		public static int frameCount { get; private set; }

		public static void Step(float _seconds)
		{
			frameCount++;
			Time.deltaTime = _seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			SceneManagement.SceneManager.LoadPending();
			List<Behaviour> lBehaviours = Object.all.OfType<Behaviour>().Where(b => b.isActiveAndEnabled).ToList();
			foreach (Behaviour lB in lBehaviours)
				if (!lB.started && lB.isActiveAndEnabled) { lB.started = true; lB.Send("Start"); }
			foreach (Behaviour lB in lBehaviours)
				if (lB.isActiveAndEnabled) lB.Send("Update");
			foreach (Coroutine lC in coroutines.ToList())
				if (lC.Ready()) lC.Resume();
			coroutines.RemoveAll(c => c.done);
		}

		internal static void StopCoroutines(Behaviour _owner)
		{
			foreach (Coroutine lC in coroutines) if (lC.owner == _owner) lC.done = true;
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale { get; set; } = 1f;
	}

	public static class Debug
	{
		// What was logged, for the host and the tests to read
		public static readonly List<string> messages = new List<string>();

		static void Write(string _text)
		{
			messages.Add(_text);
			Console.WriteLine(_text);
		}

		public static void Log(object _message) { Write("[Log] " + _message); }
		public static void LogError(object _message) { Write("[Error] " + _message); }
		public static void LogException(Exception _exception) { Write(string.Format("[Exception] {0}: {1}", _exception.GetType().Name, _exception.Message)); }
	}

	public enum SystemLanguage { English, Russian, Unknown }

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		static string persistentPath = Path.Combine(AppContext.BaseDirectory, "PersistentData");

		public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
		public static string persistentDataPath
		{
			get { return persistentPath; }
			set { persistentPath = value; PlayerPrefs.Reload(); }
		}
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static SystemLanguage systemLanguage { get; set; } =
			CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ru" ? SystemLanguage.Russian : SystemLanguage.English;

		// What the game asked the device to open, and whether it asked to quit
		public static readonly List<string> openedURLs = new List<string>();
		public static bool quitRequested { get; private set; }

		public static void OpenURL(string _url)
		{
			openedURLs.Add(_url);
			Console.WriteLine("[OpenURL] " + _url);
		}

		public static void Quit()
		{
			quitRequested = true;
			Console.WriteLine("[Quit]");
		}
	}

	public static class Screen
	{
		static Rect? safe;
		public static int width { get; set; } = 1920;
		public static int height { get; set; } = 1080;
		public static Rect safeArea { get { return safe ?? new Rect(0f, 0f, width, height); } set { safe = value; } }
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier
		{
			get { return Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant(); }
		}
	}

	// Kept as JSON in a file under Application.persistentDataPath, written on every change
	public static class PlayerPrefs
	{
		static Dictionary<string, string> prefs;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		internal static void Reload() { prefs = null; }

		static Dictionary<string, string> Prefs
		{
			get
			{
				if (prefs == null)
					prefs = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
				return prefs;
			}
		}

		static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Prefs));
		}

		static void Set(string _key, string _value)
		{
			Prefs[_key] = _value;
			Save();
		}

		static string Get(string _key, char _type)
		{
			return Prefs.TryGetValue(_key, out string lValue) && lValue[0] == _type ? lValue.Substring(2) : null;
		}

		public static bool HasKey(string _key) { return Prefs.ContainsKey(_key); }
		public static void DeleteKey(string _key) { if (Prefs.Remove(_key)) Save(); }
		public static void DeleteAll() { Prefs.Clear(); Save(); }
		public static void SetInt(string _key, int _value) { Set(_key, "i:" + _value.ToString(CultureInfo.InvariantCulture)); }
		public static int GetInt(string _key, int _defaultValue = 0)
		{
			string lValue = Get(_key, 'i');
			return lValue == null ? _defaultValue : int.Parse(lValue, CultureInfo.InvariantCulture);
		}
		public static void SetString(string _key, string _value) { Set(_key, "s:" + _value); }
		public static string GetString(string _key, string _defaultValue = "") { return Get(_key, 's') ?? _defaultValue; }
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public class Sprite : Object { }

	public class AudioClip : Object { }

	// Files under the build's Resources folder: a text file is a TextAsset; a Sprite is a blank
	// placeholder named after its path, as the game's art is not part of this project
	public static class Resources
	{
		public static T[] FindObjectsOfTypeAll<T>() where T : Object
		{
			return Object.all.OfType<T>().ToArray();
		}

		public static Object Load(string _path) { return Load<TextAsset>(_path); }

		public static T Load<T>(string _path) where T : Object
		{
			if (typeof(T) == typeof(Sprite)) return (T)(Object)new Sprite { name = _path };
			string lFile = Path.Combine(AppContext.BaseDirectory, "Resources", _path + ".txt");
			if (typeof(T) != typeof(TextAsset) || !File.Exists(lFile)) return null;
			return (T)(Object)new TextAsset { name = Path.GetFileName(_path), text = File.ReadAllText(lFile) };
		}
	}

	// A bundle is a file under StreamingAssets; its assets are blank placeholders named as asked
	public class AssetBundle : Object
	{
		static GameObject assetRoot;
		readonly List<Object> assets = new List<Object>();

		public static AssetBundle LoadFromFile(string _path)
		{
			return File.Exists(_path) ? new AssetBundle { name = Path.GetFileName(_path) } : null;
		}

		public T LoadAsset<T>(string _name) where T : Object
		{
			Object lAsset;
			if (typeof(T) == typeof(GameObject))
			{
				if (!assetRoot)
				{
					assetRoot = new GameObject("[Assets]");
					assetRoot.SetActive(false);
					DontDestroyOnLoad(assetRoot);
				}
				GameObject lGo = new GameObject(_name);
				lGo.transform.SetParent(assetRoot.transform);
				lAsset = lGo;
			}
			else
			{
				lAsset = (Object)Activator.CreateInstance(typeof(T));
				lAsset.name = _name;
			}
			assets.Add(lAsset);
			return (T)lAsset;
		}

		public void Unload(bool _unloadAllLoadedObjects)
		{
			destroyed = true;
			if (_unloadAllLoadedObjects) foreach (Object lAsset in assets) Destroy(lAsset);
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main { get { return Object.all.OfType<Camera>().FirstOrDefault(c => c.isActiveAndEnabled); } }
	}

	// Plays nothing: the device's audio is not part of this stand-in; it says what it would play
	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip _clip) { Console.WriteLine("[Sound] " + (_clip ? _clip.name : "none")); }
	}

	public class Renderer : Component
	{
		public int sortingLayerID { get; set; }
		public int sortingOrder { get; set; }
	}

	[RequireComponent(typeof(Renderer))]
	public class ParticleSystem : Component { }

	public class TextGenerator
	{
		public int fontSizeUsedForBestFit { get; internal set; }
	}

	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string _fieldName, string _value) { fields.Add(new KeyValuePair<string, string>(_fieldName, _value)); }
	}
}
