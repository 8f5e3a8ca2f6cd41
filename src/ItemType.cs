/// <summary>
/// The "no item" value of the match-3 targets: 0 compares with both CollectItems and Ingredients.
/// </summary>
public static class ItemType
{
	public const int NONE = 0;
}
