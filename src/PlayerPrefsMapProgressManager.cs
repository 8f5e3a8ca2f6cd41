/*
 * Adapts IMapProgressManager to Match3DataManager, forwarding each load, save and clear of a
 * level's star count as one static call.
 */
using UnityEngine;

public class PlayerPrefsMapProgressManager : IMapProgressManager
{
    public int LoadLevelStarsCount(int level)
    {
        return Match3DataManager.GetLvlStars(level, 0);
    }

    public void SaveLevelStarsCount(int level, int starsCount)
    {
        Match3DataManager.SetLvlStarts(level, starsCount);
    }

    public void ClearLevelProgress(int level)
    {
        Match3DataManager.DeleteLvlStars(level);
    }
}
