using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The factory game's rules for buying, moving between workshops and the objects made while
/// playing.
/// </summary>
public class GameManager : MonoBehaviour
{
	/// <summary>
	/// Objects made while playing the factory (the guide arrows among them); cleared before the
	/// match-3 game.
	/// </summary>
	public List<GameObject> dynamicGOList = new List<GameObject>();

	/// <summary>
	/// True when the item has a price in that currency, the player has the money and the item's
	/// level; otherwise the message shows what is missing and nothing is bought.
	/// </summary>
	public bool ValidateBuy(ItemDescription _item, Singleton.Currency _currency, string _message)
	{
		PlayerState lPlayer = Singleton.Instance.gameDataManager.playerState;
		float lPrice = _item.PriceValue(_currency);
		List<string> lMissing = new List<string>();
		if (lPrice <= 0)
		{
			//Нет цены в этой валюте
			lMissing.Add(_currency.ToDescription());
		}
		else if (lPrice > lPlayer.GetMoneyValue(_currency))
		{
			lMissing.Add(string.Format("{0} {1}", Singleton.Float2StrInt(lPrice - lPlayer.GetMoneyValue(_currency)), _currency.ToDescription()));
		}
		if (lPlayer.Lvl < _item.playerLvl)
		{
			lMissing.Add(string.Format("Lvl {0}", Singleton.Int2Str(_item.playerLvl)));
		}

		if (lMissing.Count > 0)
		{
			InfoActionDialogController.Instance().ShowMessage(_message + "\n" + string.Join("\n", lMissing));
			return false;
		}
		return true;
	}

	public void GoToWorkshop(string _workshopId, bool _showPreloader, bool _resetCamera)
	{
		WorkshopState lWorkshop = Singleton.Instance.gameDataManager.workshopList.Find(x => x.WorkshopId == _workshopId);
		if (lWorkshop != null)
		{
			Singleton.Instance.workshopState = lWorkshop;
		}
	}

	public void ClearDynamicGOList()
	{
		foreach (GameObject lGo in dynamicGOList)
		{
			Destroy(lGo);
		}
		dynamicGOList.Clear();
	}

	public void DestroyGOUI(GameObject _go)
	{
		dynamicGOList.Remove(_go);
		Destroy(_go);
	}
}
