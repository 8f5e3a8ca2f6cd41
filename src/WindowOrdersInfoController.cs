using UnityEngine;

/// <summary>
/// An order's needs: a tile for each machine, worker and material that the order needs.
/// </summary>
public class WindowOrdersInfoController : WindowController
{
	private static WindowOrdersInfoController instance;
	public static WindowOrdersInfoController Instance()
	{
		if (!instance)
		{
			instance = Resources.FindObjectsOfTypeAll<WindowOrdersInfoController>()[0];
		}
		return instance;
	}

	public void ShowOrderInfoWindowAll(OrderDescription _order)
	{
		foreach (Transform lTile in contentPlace.transform)
		{
			Destroy(lTile.gameObject);
		}
		foreach (ItemDescription lItem in _order.needList.Keys)
		{
			WindowTileIniterOrderInfoItem lTile = Instantiate(lItem.GetTilePrefab(ItemPrefabType.OrderInfoItem), contentPlace.transform).GetComponent<WindowTileIniterOrderInfoItem>();
			lTile.orderDescription = _order;
			lTile.itemDescription = lItem;
			lTile.Init();
		}
		ShowWindow(0);
	}
}
