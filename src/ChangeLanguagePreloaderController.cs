/*
 * A splash that shows a message while LangManager switches language. Show stores the target and
 * raises a flag, and the next Update calls ChangeLanguage once. Later frames hide the splash when
 * the current language matches the target or the timer passes timeout.
 */
using UnityEngine;
using UnityEngine.UI;

// сплеш для для смены языка между сессиями
public class ChangeLanguagePreloaderController : MonoBehaviour
{	
	public Text messageText;

	public float timeout = 3f;
	protected float timeOutCounter;
	protected SystemLanguage targetLanguage = SystemLanguage.Unknown;

	protected bool changeLanguage;

	private static ChangeLanguagePreloaderController instance;

	public static ChangeLanguagePreloaderController Instance
	{
		get
		{
			if (!instance)
			{
				// FindObjectsOfTypeAll also returns inactive objects, so a splash that starts
				// hidden can still be found; the first match is used.
				ChangeLanguagePreloaderController[] objs = Resources.FindObjectsOfTypeAll<ChangeLanguagePreloaderController>();
				if (objs.Length > 0)
				{
					instance = objs[0];
				}
				else
				{
					Debug.LogError("ChangeLanguagePreloaderController не найден");
				}
			}
			return instance;
		}
	}

	private void Update()
	{
		if (changeLanguage)
		{
			// Unknown means no target is pending, which is the state Hide restores.
			if (targetLanguage != SystemLanguage.Unknown)
			{
				LangManager.Instance.ChangeLanguage(targetLanguage);
			}
			changeLanguage = false;
		}

		// With timeout 3, the splash hides on the first frame the counter exceeds 3 seconds. If
		// CurrentLanguage already reports the target right after ChangeLanguage, it hides in that
		// same frame.
		if (timeOutCounter > timeout || targetLanguage == LangManager.Instance.CurrentLanguage)
		{
			Hide();
		}
		else
		{
			timeOutCounter += Time.deltaTime;
		}
	}

	protected void ResetTimeOut()
	{
		timeOutCounter = 0f;
	}

	public void Show(string _message, SystemLanguage _targetLanguage)
	{
		// A request for the language already in use shows nothing.
		if (_targetLanguage == LangManager.Instance.CurrentLanguage)	return;

		ResetTimeOut();
		messageText.text = _message;
		targetLanguage = _targetLanguage;
		changeLanguage = true;
		gameObject.SetActive(true);
	}

	public void Hide()
	{		
		// Clearing the flag here cancels a change that Update has not yet started.
		changeLanguage = false;
		targetLanguage = SystemLanguage.Unknown;
		ResetTimeOut();
		gameObject.SetActive(false);
	}

	public bool IsActive()
	{
		return gameObject.activeSelf;
	}

	public void HideIfActive()
	{
		if (IsActive())
		{
			Hide();
		}
	}
}
