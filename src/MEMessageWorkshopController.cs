/*
 * Shows a workshop item in a message panel: icon, lock state, type text, and a description with
 * the building time appended. A big gold buy button takes the place of the regular RUB and gold
 * buttons whenever the RUB button's text counts as a lock text.
 */
using UnityEngine;
using UnityEngine.UI;

public class MEMessageWorkshopController : MEMessageContentController
{
	public Text workshopTypeText;
	public Text workshopDescriptionText;
	public Button buyGoldButtonBig;

	public override void InitView(ItemDescription _itemDescription, bool _visibleBuyButtons = true, SceneObjectState _sceneObjectState = null)
	{
		base.InitView(_itemDescription, _visibleBuyButtons, _sceneObjectState);

		WorkshopDescription workshopDescription = (WorkshopDescription)_itemDescription;

		InitBuyButtons(workshopDescription);
		InitItemIcon(workshopDescription, true);
		LockTile(!workshopDescription.IsAvailable());

		workshopTypeText.text = workshopDescription.tileTxt;
		workshopDescriptionText.text = workshopDescription.description + workshopDescription.BuildingTimeStr();
	}

	public override void InitBuyButtons(ItemDescription _itemDescription)
	{
		base.InitBuyButtons(_itemDescription);

		// Here buyGoldButtonBig has no null check, so it must be assigned or this throws.
		SetTextButton(buyGoldButtonBig, Singleton.Float2StrInt(_itemDescription.priceGold));
		// Clearing listeners first keeps repeated InitBuyButtons calls from stacking purchase
		// handlers.
		buyGoldButtonBig.onClick.RemoveAllListeners();
		_itemDescription.AddShopTileButtonListeners(buyGoldButtonBig, null, Singleton.Currency.Gold);


		bool isLockWin = WindowTileIniter.IsLockButtonTxt(WindowTileIniter.GetTextButton(buyRUBButton));
		buyRUBButton.gameObject.SetActive(!isLockWin);
		buyGoldButton.gameObject.SetActive(!isLockWin);
		buyGoldButtonBig.gameObject.SetActive(isLockWin);
	}

	public override void LockTile(bool _lock)
	{
		base.LockTile(_lock);

		UIManager.SetButtonInteractable(buyGoldButtonBig, !_lock && !WindowTileIniter.IsLockButtonTxt(WindowTileIniter.GetTextButton(buyGoldButtonBig)));
	}
}
