using UnityEngine;

/// <summary>
/// The player's info panel on the main screen.
/// </summary>
public class InfoPanelController : MonoBehaviour
{
	public GameObject playerStatusTextAnimation;

	private static InfoPanelController instance;
	public static InfoPanelController Instance()
	{
		if (!instance)
		{
			instance = Resources.FindObjectsOfTypeAll<InfoPanelController>()[0];
		}
		return instance;
	}

	public void PlayerStatusTextAnimationEnable(bool _enable)
	{
		playerStatusTextAnimation.SetActive(_enable);
	}
}
