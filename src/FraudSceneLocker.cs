/// <summary>
/// A window that locks the scene, with static Show and Hide that do nothing when no
/// FraudSceneLocker is loaded, and two buttons: one quits the application and one sends a support
/// email.
/// </summary>
public class FraudSceneLocker : WindowController
{
	public static FraudSceneLocker Instance
	{
		get
		{
			if (!instance)
			{
				var objs = UnityEngine.Resources.FindObjectsOfTypeAll<FraudSceneLocker>();
				// Instance stays null when no object is found, so the static callers must check
				// it.
				if(objs.Length > 0)
					instance = objs[0];
			}
			return instance;
		}
	}

	public static void Show()
	{
		if (Instance)
		{
			Instance.ShowWindow(0);
		}
	}

	public static void Hide()
	{
		if (Instance)
		{
			Instance.CloseWindow();
		}
	}

	public void ExitApplicationOnClick()
	{
		UnityEngine.Application.Quit();
	}

	public void SupportOnClick()
	{
		Singleton.SendSupportEmail();
	}



	private static FraudSceneLocker instance;
}
