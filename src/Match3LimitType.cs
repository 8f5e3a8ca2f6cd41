/// <summary>
/// Limit of a match-3 level; the values are the first LIMIT number of the level files.
/// </summary>
public enum Match3LimitType
{
	MOVES,	//0
	TIME	//1
}
