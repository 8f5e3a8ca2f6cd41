/// <summary>
/// Keeps the stars of the match-3 levels.
/// </summary>
public interface IMapProgressManager
{
	int LoadLevelStarsCount(int level);
	void SaveLevelStarsCount(int level, int starsCount);
	void ClearLevelProgress(int level);
}
