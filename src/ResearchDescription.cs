/// <summary>
/// A research of the factory.
/// </summary>
public class ResearchDescription : ItemDescription
{
	public const string RESOURCES_PATH_RESEARCH_ICONS = "ResearchIcons/";

	public ResearchDescription(string _itemId) : base(_itemId)
	{
	}

	/// <summary>
	/// The player level needed, or nothing when none is.
	/// </summary>
	public string PlayerLvlStrNotZero()
	{
		return playerLvl > 0 ? Singleton.Int2Str(playerLvl) : string.Empty;
	}

	public override string ResourcesPath()
	{
		return RESOURCES_PATH_RESEARCH_ICONS;
	}
}
