using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A content panel of the chief engineer's message: the item's icon, its buy buttons with prices
/// and the lock when the item is not yet available.
/// </summary>
public class MEMessageContentController : MonoBehaviour
{
	public const float ICON_SCALE = 1.2f;

	public Image itemIcon;
	public GameObject lockGO;
	public Button buyRUBButton;
	public Button buyGoldButton;
	public int messageNum;	//Тип сообщения PlayersTargetState.MessageType

	protected ItemDescription itemDescription;

	public virtual void InitView(ItemDescription _itemDescription, bool _visibleBuyButtons = true, SceneObjectState _sceneObjectState = null)
	{
		itemDescription = _itemDescription;
		buyRUBButton.gameObject.SetActive(_visibleBuyButtons && _itemDescription != null);
		buyGoldButton.gameObject.SetActive(_visibleBuyButtons && _itemDescription != null);
		itemIcon.gameObject.SetActive(_itemDescription != null);
		lockGO.SetActive(false);
		if (_itemDescription != null)
		{
			InitBuyButtons(_itemDescription);
			InitItemIcon(_itemDescription, _itemDescription.ScaleIcon());
			LockTile(!_itemDescription.IsAvailable());
		}
	}

	/// <summary>
	/// A currency without a price shows the lock text on its button.
	/// </summary>
	public virtual void InitBuyButtons(ItemDescription _itemDescription)
	{
		InitBuyButton(buyRUBButton, _itemDescription, Singleton.Currency.RUB);
		InitBuyButton(buyGoldButton, _itemDescription, Singleton.Currency.Gold);
	}

	protected void InitBuyButton(Button _button, ItemDescription _itemDescription, Singleton.Currency _currency)
	{
		float lPrice = _itemDescription.PriceValue(_currency);
		SetTextButton(_button, lPrice > 0 ? Singleton.Float2StrInt(lPrice) : WindowTileIniter.LOCK_BUTTON_TXT);
		_button.onClick.RemoveAllListeners();
		_itemDescription.AddShopTileButtonListeners(_button, null, _currency);
	}

	protected void InitItemIcon(ItemDescription _itemDescription, bool _scaleIcon)
	{
		itemIcon.sprite = Resources.Load<Sprite>(_itemDescription.FullIconFileName());
		float lScale = _scaleIcon ? ICON_SCALE : 1f;
		itemIcon.transform.localScale = new Vector3(lScale, lScale, lScale);
	}

	public virtual void LockTile(bool _lock)
	{
		lockGO.SetActive(_lock);
		UIManager.SetButtonInteractable(buyRUBButton, !_lock && !WindowTileIniter.IsLockButtonTxt(WindowTileIniter.GetTextButton(buyRUBButton)));
		UIManager.SetButtonInteractable(buyGoldButton, !_lock && !WindowTileIniter.IsLockButtonTxt(WindowTileIniter.GetTextButton(buyGoldButton)));
	}

	protected void SetTextButton(Button _button, string _text)
	{
		_button.GetComponentInChildren<Text>(true).text = _text;
	}

	public virtual void CloseWindowAction()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Keeps the lock in step with the player's level while the message shows.
	/// </summary>
	protected virtual void Update()
	{
		if (itemDescription != null)
		{
			LockTile(!itemDescription.IsAvailable());
		}
	}
}
