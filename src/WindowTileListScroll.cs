using System.Collections;

/// <summary>
/// Base of the lists that scrolled windows make tiles of: item descriptions, or states of items.
/// </summary>
public class WindowTileListScroll
{
	public IList itemList = new ArrayList();

	public void InitFromList(IList _list)
	{
		itemList = _list;
	}
}
