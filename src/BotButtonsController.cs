using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The buttons at the bottom of the main screen.
/// </summary>
public class BotButtonsController : MonoBehaviour
{
	public Button infoHintButton;

	private static BotButtonsController instance;
	public static BotButtonsController Instance
	{
		get
		{
			if (!instance)
			{
				instance = Resources.FindObjectsOfTypeAll<BotButtonsController>()[0];
			}
			return instance;
		}
	}

	/// <summary>
	/// A locked info hint button can't be pressed.
	/// </summary>
	public bool InfoHintIsLoced
	{
		get { return !infoHintButton.interactable; }
		set { UIManager.SetButtonInteractable(infoHintButton, !value); }
	}
}
