using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A window's vertical scroll view: a tile for each item of the tab's list, made from the item's
/// tile prefab, and the scroll position by tile index.
/// </summary>
[RequireComponent(typeof(ScrollRect))]
public class WindowContentScrollVController : MonoBehaviour
{
	protected virtual Transform TilesPlace
	{
		get { return transform; }
	}

	protected virtual ScrollRect ScrollRect
	{
		get { return GetComponent<ScrollRect>(); }
	}

	// The list that the tiles were made of
	protected IList drawnList;

	/// <summary>
	/// The tiles are made again when the tab asks for it or holds another list than the one drawn.
	/// </summary>
	public virtual void Init(WindowController _window, WindowTabContentScrollV _content)
	{
		if (!_content.needReinit && drawnList == _content.scrollItemList.itemList)
		{
			return;
		}
		_content.needReinit = false;
		drawnList = _content.scrollItemList.itemList;
		foreach (Transform lTile in TilesPlace)
		{
			Destroy(lTile.gameObject);
		}
		foreach (object lItem in _content.scrollItemList.itemList)
		{
			ItemDescription lItemDescription = lItem as ItemDescription ?? ((SceneObjectState)lItem).ItemDescription;
			WindowTileIniter lTile = Instantiate(lItemDescription.GetTilePrefab(), TilesPlace).GetComponent<WindowTileIniter>();
			lTile.itemDescription = lItemDescription;
			lTile.Init();
		}
	}

	/// <summary>
	/// Index 0 is the top: of 20 tiles, index 19 gives position 0 and index 5 gives 1 - 5/19.
	/// </summary>
	public void SetScrollPosition(int _index)
	{
		int lLast = TilesPlace.childCount - 1;
		ScrollRect.verticalNormalizedPosition = lLast > 0 ? 1f - (float)Mathf.Clamp(_index, 0, lLast) / lLast : 1f;
	}
}
