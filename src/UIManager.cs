using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The main scene's interface: its prefabs, the screen size and text helpers, and the windows.
/// </summary>
public class UIManager : MonoBehaviour
{
	public const float SMALL_SCREEN_ASPECT = 1.7f;	//Телефоны длиннее, планшеты короче
	public const string PROFIT_RUB_COLOR = "#1E7B1E";
	public const string PROFIT_GOLD_COLOR = "#C08A00";

	public GameObject mainSceneUI;
	public Button match3LvlListButton;

	public GameObject prefabArrowLeftUI;
	public GameObject prefabMatch3LvlList;
	public GameObject prefabWindowTileNewLvlInfo;
	public GameObject prefabWindowTileOrderInfoItem;
	public GameObject prefabWindowTileRecruitMan;

	/// <summary>
	/// A tablet: the long side less than 1.7 times the short one, e.g. 2048x1536.
	/// </summary>
	public static bool IsBigScreen()
	{
		return (float)Mathf.Max(Screen.width, Screen.height) / Mathf.Min(Screen.width, Screen.height) < SMALL_SCREEN_ASPECT;
	}

	/// <summary>
	/// Example: 90061 seconds give "25:01:01".
	/// </summary>
	public static string Int2TimeStrWithNoDays(int _sec)
	{
		return string.Format("{0:00}:{1:00}:{2:00}", _sec / 3600, _sec / 60 % 60, _sec % 60);
	}

	public static void SetButtonInteractable(Button _button, bool _value)
	{
		_button.interactable = _value;
	}

	public static void CloseAllWindows()
	{
		foreach (WindowController lWindow in Resources.FindObjectsOfTypeAll<WindowController>())
		{
			// The fraud lock stays: closing windows must not unlock the scene
			if (lWindow.gameObject.activeSelf && !(lWindow is FraudSceneLocker))
			{
				lWindow.CloseWindow();
			}
		}
	}

	/// <summary>
	/// Example: "&lt;color=#1E7B1E&gt;+500&lt;/color&gt;/&lt;color=#C08A00&gt;+2&lt;/color&gt;" with the plus signs.
	/// </summary>
	public static string BuildProfitOrderTextMultiColor(OrderDescription _order, string _separator, bool _withPlus)
	{
		string lPlus = _withPlus ? "+" : string.Empty;
		return string.Format("<color={0}>{1}{2}</color>{3}<color={4}>{1}{5}</color>", PROFIT_RUB_COLOR, lPlus, Singleton.Float2StrInt(_order.profitRub), _separator, PROFIT_GOLD_COLOR, Singleton.Float2StrInt(_order.profitGold));
	}

	public void SetEnabledMainSceneUI(bool _value)
	{
		mainSceneUI.SetActive(_value);
	}
}
