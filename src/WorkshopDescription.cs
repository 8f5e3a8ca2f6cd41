/// <summary>
/// A workshop of the factory, built in its building time.
/// </summary>
public class WorkshopDescription : ItemDescription
{
	public const string RESOURCES_PATH_WORKSHOP_ICONS = "WorkshopIcons/";

	public int buildingTime;	//Время строительства, секунд

	public WorkshopDescription(string _itemId) : base(_itemId)
	{
	}

	public string BuildingTimeStr()
	{
		return " " + UIManager.Int2TimeStrWithNoDays(buildingTime);
	}

	public override string ResourcesPath()
	{
		return RESOURCES_PATH_WORKSHOP_ICONS;
	}
}
