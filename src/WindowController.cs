using UnityEngine;

/// <summary>
/// Base of the game's windows: a window is shown by activating its object and closed by hiding it.
/// </summary>
public class WindowController : MonoBehaviour
{
	public GameObject contentPlace;	//Содержимое окна

	protected virtual void ShowWindow(int _activeTabNum = 0)
	{
		gameObject.SetActive(true);
	}

	public virtual void CloseWindow()
	{
		gameObject.SetActive(false);
	}

	protected virtual void Start()
	{
		// A window without a separate content place is its own content
		if (!contentPlace)
		{
			contentPlace = gameObject;
		}
	}

	/// <summary>
	/// Runs every frame while the window is shown; the windows add their own work.
	/// </summary>
	protected virtual void Update()
	{
	}
}
