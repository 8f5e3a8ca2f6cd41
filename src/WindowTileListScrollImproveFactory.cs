using System.Collections;

/// <summary>
/// The factory services of one direction.
/// </summary>
public class WindowTileListScrollImproveFactory : WindowTileListScroll
{
	/// <summary>
	/// Given a direction, the list holds that direction's services.
	/// </summary>
	public ImproveFactoryServiceDescription.FactoryDirection direction
	{
		set { InitFromList(StateList(value)); }
	}

	public static IList StateList(ImproveFactoryServiceDescription.FactoryDirection _direction)
	{
		return Singleton.Instance.factoryServiceList.FindAll(x => x.direction == _direction);
	}
}
