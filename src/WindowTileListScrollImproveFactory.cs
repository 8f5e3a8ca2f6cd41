using System.Collections;

/// <summary>
/// The factory services of one direction.
/// </summary>
public class WindowTileListScrollImproveFactory : WindowTileListScroll
{
	public ImproveFactoryServiceDescription.FactoryDirection direction;

	public static IList StateList(ImproveFactoryServiceDescription.FactoryDirection _direction)
	{
		return Singleton.Instance.factoryServiceList.FindAll(x => x.direction == _direction);
	}
}
