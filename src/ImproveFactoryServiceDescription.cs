/// <summary>
/// A service that improves the factory in one direction.
/// </summary>
public class ImproveFactoryServiceDescription : ItemDescription
{
	public enum FactoryDirection
	{
		Employees,
		Fame,
		Technology
	}

	public const string RESOURCES_PATH_SERVICE_ICONS = "FactoryServiceIcons/";

	public FactoryDirection direction;

	public ImproveFactoryServiceDescription(string _itemId, FactoryDirection _direction) : base(_itemId)
	{
		direction = _direction;
	}

	public override string ResourcesPath()
	{
		return RESOURCES_PATH_SERVICE_ICONS;
	}
}
