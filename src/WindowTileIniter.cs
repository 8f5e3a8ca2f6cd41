using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of the tiles that show an item in a window.
/// </summary>
public class WindowTileIniter : MonoBehaviour
{
	public const string LOCK_BUTTON_TXT = "---";	//Текст кнопки валюты без цены

	public ItemDescription itemDescription;

	/// <summary>
	/// The tile takes its item's id as its name.
	/// </summary>
	public virtual void Init()
	{
		gameObject.name = itemDescription.ItemId;
	}

	public static string GetTextButton(Button _button)
	{
		return _button.GetComponentInChildren<Text>(true).text;
	}

	public static bool IsLockButtonTxt(string _buttonText)
	{
		return _buttonText == LOCK_BUTTON_TXT;
	}

	protected void SetSpriteImage(Image _image, string _fileName)
	{
		_image.sprite = Resources.Load<Sprite>(_fileName);
	}

	public virtual void ShowMainEngineerMessage(bool _visibleBuyButtons = true)
	{
		itemDescription.ShowMainEngineerMessage(_visibleBuyButtons);
	}

	protected void ShowMainEngineerMessageFromOrderInfo(OrderDescription _orderDescription, bool _visibleBuyButtons = true)
	{
		itemDescription.ShowMainEngineerMessageFromOrderInfo(_orderDescription, _visibleBuyButtons);
	}
}
