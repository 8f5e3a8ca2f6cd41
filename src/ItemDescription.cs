using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Description of something the player can buy or use: its id, prices, the player level it needs,
/// texts and icon.
/// </summary>
public class ItemDescription
{
	// Every description by id, so that a state saved with an id finds its description again
	protected static Dictionary<string, ItemDescription> allById = new Dictionary<string, ItemDescription>();

	protected string itemId;
	public float priceRUB;
	public float priceGold;
	public float priceCrystal;
	public int playerLvl;	//Уровень игрока, с которого доступно
	public int expUp;	//Опыт за покупку
	public string description = string.Empty;
	public string tileTxt = string.Empty;
	public bool isSpecOffer;

	protected ItemDescription(string _itemId)
	{
		itemId = _itemId;
		// A later description with the same id replaces the earlier one; nothing is ever removed.
		allById[_itemId] = this;
	}

	public string ItemId
	{
		get { return itemId; }
	}

	public static ItemDescription FindById(string _itemId)
	{
		ItemDescription lItem;
		allById.TryGetValue(_itemId, out lItem);
		// Null for an unknown id.
		return lItem;
	}

	public float PriceValue(Singleton.Currency _currency)
	{
		switch (_currency)
		{
			case Singleton.Currency.Gold:
				return priceGold;
			case Singleton.Currency.Crystal:
				return priceCrystal;
			// Every currency other than Gold and Crystal reads the RUB price.
			default:
				return priceRUB;
		}
	}

	public virtual bool IsAvailable()
	{
		return Singleton.Instance.gameDataManager.playerState.Lvl >= playerLvl;
	}

	public virtual string Name()
	{
		// tileTxt wins over the translation. An untranslated id is shown as the id itself.
		return string.IsNullOrEmpty(tileTxt) ? LangManager.Translate(itemId) : tileTxt;
	}

	public virtual string ResourcesPath()
	{
		return string.Empty;
	}

	/// <summary>
	/// Example: "MaterialIcons/SteelRod".
	/// </summary>
	public string FullIconFileName()
	{
		return ResourcesPath() + itemId;
	}

	public string ExpUpStr()
	{
		return "+" + Singleton.Int2Str(expUp);
	}

	public virtual bool ScaleIcon()
	{
		return true;
	}

	public virtual bool ShowInLvlInfoWindow()
	{
		return true;
	}

	public virtual int SortNum()
	{
		return 0;
	}

	public virtual GameObject GetTilePrefab(ItemPrefabType _prefabType = ItemPrefabType.Default)
	{
		UIManager lUIManager = Singleton.Instance.uiManager;
		// Every type other than OrderInfoItem, Default included, gets the new-level info prefab.
		return _prefabType == ItemPrefabType.OrderInfoItem ? lUIManager.prefabWindowTileOrderInfoItem : lUIManager.prefabWindowTileNewLvlInfo;
	}

	public virtual void AddShopTileButtonListeners(Button _button, WindowTileIniter _shopTileIniter, Singleton.Currency _currency)
	{
		_button.onClick.AddListener(delegate () {
			BuyMethod(_currency);
		});
	}

	/// <summary>
	/// Pays the price in that currency and gives the experience, when GameManager.ValidateBuy
	/// allows it.
	/// </summary>
	public virtual bool BuyMethod(Singleton.Currency _currency)
	{
		if (!Singleton.Instance.gameManager.ValidateBuy(this, _currency, Name()))
		{
			return false;
		}
		// The price is negated into a payment, e.g. 100 gold becomes -100, and expUp is given with
		// it.
		Singleton.Instance.gameDataManager.playerState.CommitBuyTrans(_currency, -PriceValue(_currency), expUp, true);
		return true;
	}

	public virtual void ShowMainEngineerMessage(bool _visibleBuyButtons = true, bool _allowBigScreen = true)
	{
		// Set before ShowMessage, because ShowContent reads it when it scales the window.
		MainEngineerMessageWindowController.Instance.allowBigScreen = _allowBigScreen;
		MainEngineerMessageWindowController.Instance.ShowMessage(this, _visibleBuyButtons);
	}

	public virtual void ShowMainEngineerMessageFromOrderInfo(OrderDescription _orderDescription, bool _visibleBuyButtons = true)
	{
		// The base ignores the order and shows the plain message.
		ShowMainEngineerMessage(_visibleBuyButtons);
	}
}
