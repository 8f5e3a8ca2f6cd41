// Stand-in for UnityEngine.SceneManagement and UnityEngine.Networking: a scene load that unloads
// the old scene on the next frame and lets the host build the new one, and a web request that
// sends a real HTTP POST. Not Unity's code.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		static string pending;
		// The scene loaded last, and the host's builder of a scene by name
		public static string loadedScene { get; private set; }
		public static Action<string> buildScene;

		public static void LoadScene(string _sceneName)
		{
			pending = _sceneName;
			Console.WriteLine("[LoadScene] " + _sceneName);
		}

		internal static void LoadPending()
		{
			if (pending == null) return;
			loadedScene = pending;
			pending = null;
			GameObject.DestroyScene();
			buildScene?.Invoke(loadedScene);
		}
	}
}

namespace UnityEngine.Networking
{
	public class DownloadHandler
	{
		public string text { get; internal set; }
	}

	public class UnityWebRequestAsyncOperation : AsyncOperation { }

	public class UnityWebRequest
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		string uri;
		WWWForm form;

		public DownloadHandler downloadHandler { get; } = new DownloadHandler();
		public bool isNetworkError { get; private set; }
		public bool isHttpError { get; private set; }

		public static UnityWebRequest Post(string _uri, WWWForm _formData)
		{
			return new UnityWebRequest { uri = _uri, form = _formData };
		}

		// Waits for the answer, so the operation is done when the routine next looks at it
		public UnityWebRequestAsyncOperation SendWebRequest()
		{
			try
			{
				HttpResponseMessage lResponse = client.PostAsync(uri, new FormUrlEncodedContent(form.fields)).GetAwaiter().GetResult();
				isHttpError = !lResponse.IsSuccessStatusCode;
				downloadHandler.text = lResponse.Content.ReadAsStringAsync().GetAwaiter().GetResult();
			}
			catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException || e is InvalidOperationException)
			{
				isNetworkError = true;
			}
			return new UnityWebRequestAsyncOperation { isDone = true };
		}

		// The answer is read whole in SendWebRequest, so nothing is left to release
		public void Dispose() { }
	}
}
