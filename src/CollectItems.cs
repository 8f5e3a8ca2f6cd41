/// <summary>
/// Items to collect in COLLECT levels; the values are those of the level files.
/// </summary>
public enum CollectItems
{
	None,
	Item1,
	Item2,
	Item3,
	Item4,
	Item5,
	Item6
}
