/*
 * Keeps a catalogue's items in a list and finds one by id with a linear scan, logging a miss
 * unless asked not to.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the catalogues of items.
/// </summary>
public class ItemRepository
{
	protected List<ItemDescription> itemList = new List<ItemDescription>();

	protected ItemDescription Find(string _id, bool _showError = true)
	{
		ItemDescription lItem = itemList.Find(x => x.ItemId == _id);
		if (lItem == null && _showError)
		{
			Debug.LogError(string.Format("ItemRepository.Find() | {0} not found", _id));
		}
		return lItem;
	}
}
