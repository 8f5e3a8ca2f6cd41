using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A customer's order: what it needs (machines, workers, materials) and its profit.
/// </summary>
public class OrderDescription : ItemDescription
{
	public const string RESOURCES_PATH_ORDER_ICONS = "OrderIcons/";
	public const string FIRST_ORDER_ID = "Order1";	//Заказ обучения
	public const int ENGINEER_UNITS_PER_SERVICE = 3;	//Единиц работы инженера на обслуживание станка

	public string custName;
	public float profitRub;
	public float profitGold;
	public bool isActive;	//Заказ взят
	public Dictionary<ItemDescription, int> needList = new Dictionary<ItemDescription, int>();

	public OrderDescription(string _orderId) : base(_orderId)
	{
	}

	public override string ResourcesPath()
	{
		return RESOURCES_PATH_ORDER_ICONS;
	}

	public bool IsActive()
	{
		return isActive;
	}

	public bool IsFirstOrder()
	{
		return itemId == FIRST_ORDER_ID;
	}

	public bool IsInStopList()
	{
		return Singleton.Instance.gameDataManager.orderStopList.Contains(itemId);
	}

	public void AddToStopList()
	{
		if (!IsInStopList())
		{
			Singleton.Instance.gameDataManager.orderStopList.Add(itemId);
		}
		InitOrderTiles();
	}

	public void RemoveFromStopList()
	{
		Singleton.Instance.gameDataManager.orderStopList.Remove(itemId);
		InitOrderTiles();
	}

	// The order's tiles show its new place in the lists
	protected void InitOrderTiles()
	{
		foreach (WindowTileIniterOrderListAll lTile in Object.FindObjectsOfType<WindowTileIniterOrderListAll>())
		{
			if (lTile.itemDescription == this)
			{
				lTile.Init();
			}
		}
	}

	public int GetNeededQtyItem(ItemDescription _item, bool _byMachineService)
	{
		int lQty;
		needList.TryGetValue(_item, out lQty);
		return lQty;
	}

	/// <summary>
	/// The workers of that type that the order needs; by machine service, the service workers,
	/// one for each ENGINEER_UNITS_PER_SERVICE of them, e.g. 7 give 3.
	/// </summary>
	public int GetNeededEmpls(ManState.ManType _type, bool _byMachineService)
	{
		int lQty = 0;
		foreach (KeyValuePair<ItemDescription, int> lNeed in needList)
		{
			ManDescription lMan = lNeed.Key as ManDescription;
			if (lMan != null && lMan.ManType == _type)
			{
				lQty += lNeed.Value;
			}
		}
		return _byMachineService ? Mathf.CeilToInt(lQty / (float)ENGINEER_UNITS_PER_SERVICE) : lQty;
	}

	/// <summary>
	/// The current workshop's workers of the man's type: of his level or higher, or of any level.
	/// </summary>
	public int CountManAvailable(ManDescription _man, bool _fromManLvl = true)
	{
		return Singleton.Instance.workshopState.workersInsideList.FindAll(x => x.ManDescription.ManType == _man.ManType && (!_fromManLvl || x.ManDescription.Lvl >= _man.Lvl)).Count;
	}

	/// <summary>
	/// Machines and workers in the current workshop, materials in the stock.
	/// </summary>
	public int CountItemAvailable(ItemDescription _item)
	{
		if (_item is ManDescription)
		{
			return CountManAvailable((ManDescription)_item);
		}
		if (_item is MachineDescription)
		{
			return Singleton.Instance.workshopState.machinesInsideList.FindAll(x => x.ItemDescription == _item).Count;
		}
		int lCount;
		Singleton.Instance.gameDataManager.materialStock.TryGetValue(_item.ItemId, out lCount);
		return lCount;
	}

	public bool MachinesIsAivailable()
	{
		return NeedsAvailable<MachineDescription>();
	}

	public bool EmplsIsAivailable()
	{
		return NeedsAvailable<ManDescription>();
	}

	public bool MaterialsIsAivailable()
	{
		return NeedsAvailable<MaterialDescription>();
	}

	protected bool NeedsAvailable<T>()
	{
		foreach (KeyValuePair<ItemDescription, int> lNeed in needList)
		{
			if (lNeed.Key is T && CountItemAvailable(lNeed.Key) < lNeed.Value)
			{
				return false;
			}
		}
		return true;
	}
}
