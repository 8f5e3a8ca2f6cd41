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

	/// <summary>
	/// Bought, the research starts when its panel shows its state, and the panel shows it started.
	/// </summary>
	public override bool BuyMethod(Singleton.Currency _currency)
	{
		if (!base.BuyMethod(_currency))
		{
			return false;
		}
		MEMessageResearchController lPanel = MainEngineerMessageWindowController.Instance.researchContent;
		if (lPanel.ResearchState != null && lPanel.ResearchState.ItemDescription == this)
		{
			lPanel.ResearchState.StartResearch();
			lPanel.InitViewByState();
		}
		return true;
	}
}
