/// <summary>
/// Which tile prefab an item is shown with.
/// </summary>
public enum ItemPrefabType
{
	Default,
	OrderInfoItem,
	NewLvlInfo
}
