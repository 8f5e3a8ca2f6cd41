/// <summary>
/// Goal of a match-3 level; the values are the MODE numbers of the level files.
/// </summary>
public enum Match3Target
{
	SCORE,		//0
	COLLECT,	//1
	INGREDIENT,	//2
	BLOCKS		//3
}
