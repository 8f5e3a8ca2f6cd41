/// <summary>
/// State of a match-3 level; LevelManager reacts when it becomes Win, PreFailed or GameOver.
/// </summary>
public enum Match3GameState
{
	Map,
	PrepareGame,
	Playing,
	PreFailed,
	GameOver,
	Win
}
