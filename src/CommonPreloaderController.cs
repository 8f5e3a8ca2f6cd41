/*
 * A loading overlay with a message. Show activates it and restarts the timer. Hide only records
 * the request, and Update deactivates the overlay and runs the stored callback once the timer has
 * passed timeOut; forceHide skips this wait.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class CommonPreloaderController : MonoBehaviour
{
	public const float TIMEOUT_DEFAULT = 0.8f;

	public Text preloaderText;

    protected float timeOut = TIMEOUT_DEFAULT;

	protected float timeOutCounter;
	protected bool needHide;
	

	protected UnityEngine.Events.UnityAction hideAction;

	private static CommonPreloaderController instance;

	public static CommonPreloaderController Instance
	{
		get
		{
			if (!instance)
			{
				try
				{
					// An empty result makes the index throw, and the empty catch lets the null
					// reach the error log below.
					instance = Resources.FindObjectsOfTypeAll<CommonPreloaderController>()[0];
				}
				catch{}

				if (!instance)
				{
					Debug.LogError("CommonPreloaderController не найден");
				}
			}
			return instance;
		}
	}

	protected void ResetTimeOut()
	{
		timeOutCounter = 0f;
	}

	public void Hide(UnityEngine.Events.UnityAction _hideAction = null, bool _forceHide = false)
	{
		needHide = true;
		// A later Hide replaces the callback from an earlier call, and null removes it.
		hideAction = _hideAction;

		if (_forceHide)
		{
			DoHide();
		}
	}

	protected void DoHide()
	{
		needHide = false;
		gameObject.SetActive(false);

		// The callback runs after deactivation, so it may call Show again.
		if (hideAction != null)
		{
			hideAction();
		}
	}

	public void Show(string _message, float _timeOut = TIMEOUT_DEFAULT)
	{
		preloaderText.text = _message;
		timeOut = _timeOut;
		needHide = false;
		ResetTimeOut();
		gameObject.SetActive(true);
	}

	public bool IsActive()
	{
		return gameObject.activeSelf;
	}

	private void Update()
	{
		// For example, after Show with a timeout of 0.8 and Hide at 0.3 seconds, the overlay hides
		// on the first frame the counter passes 0.8.
		if (timeOutCounter > timeOut && needHide)
		{
			DoHide();
		}
		else
		{
			timeOutCounter += Time.deltaTime;
		}
	}
}
