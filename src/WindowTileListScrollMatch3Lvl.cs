using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The match-3 levels in rows of five, as far as the level files go.
/// </summary>
public class WindowTileListScrollMatch3Lvl : WindowTileListScroll
{
	public const int LVL_PER_LINE = 5;

	public static IList LvlTileList()
	{
		List<Match3LvlListItemDescription> lLines = new List<Match3LvlListItemDescription>();
		for (int lLvl = Match3LvlInfo.FIRST_LVL_NUM; lLvl <= Match3LvlInfo.LAST_LVL_NUM; lLvl++)
		{
			Match3LvlInfo lInfo = Match3Manager.Instance.GetLvlInfo(lLvl);
			if (lInfo == null)
			{
				break;
			}
			int lLine = (lLvl - Match3LvlInfo.FIRST_LVL_NUM) / LVL_PER_LINE;
			if (lLine == lLines.Count)
			{
				lLines.Add(new Match3LvlListItemDescription(lLine));
			}
			lLines[lLine].SetMatch3LvlInfo((lLvl - Match3LvlInfo.FIRST_LVL_NUM) % LVL_PER_LINE, lInfo);
		}
		return lLines;
	}
}
