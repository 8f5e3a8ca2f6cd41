using System;
using UnityEngine;

/// <summary>
/// The match-3 level being played: its goal, limit and stars from the level file, and what a win
/// or a loss leads to.
/// </summary>
public class LevelManager : MonoBehaviour
{
	public const string STARS_STR = "STARS";
	public const string ITEMS_SPRITE_PATH = "Items/";

	public static LevelManager THIS;
	public static int Score;
	public static event Action OnLevelLoaded;

	public GameObject menuComplete;
	public GameObject menuPreFailed;
	public GameObject menuFailed;

	public Match3Target target;
	public Match3LimitType limitType;
	public int limit;	//Ходов или секунд
	public int star1;
	public int star2;
	public int star3;
	public int TargetBlocks;	//Блоков осталось
	public int[] ingrCountTarget = new int[2];	//Осталось собрать по слотам

	protected Match3GameState gameState = Match3GameState.Map;
	protected string levelText = string.Empty;
	protected IMapProgressManager mapProgressManager = new PlayerPrefsMapProgressManager();

	/// <summary>
	/// Win saves and rewards the level and shows the complete menu; PreFailed and GameOver show
	/// their menus, the failed one with each goal marked.
	/// </summary>
	public Match3GameState gameStatus
	{
		get { return gameState; }
		set
		{
			gameState = value;
			switch (value)
			{
				case Match3GameState.Win:
					OnWin();
					break;
				case Match3GameState.PreFailed:
					menuPreFailed.SetActive(true);
					break;
				case Match3GameState.GameOver:
					menuFailed.SetActive(true);
					menuFailed.GetComponent<MenuFailedController>().InitViewText();
					break;
			}
		}
	}

	void Awake()
	{
		THIS = this;
	}

	public void MenuPlayEvent()
	{
		Score = 0;
		gameStatus = Match3GameState.PrepareGame;
	}

	/// <summary>
	/// Loads level Singleton.match3OpenLevel; each loop of the levels takes its share off the
	/// limit.
	/// </summary>
	public void LoadLevel()
	{
		int lLvl = Singleton.match3OpenLevel;
		Match3LvlInfo lInfo = Match3Manager.Instance.GetLvlInfo(lLvl);
		if (lInfo == null)
		{
			Debug.LogError(string.Format("LevelManager.LoadLevel() | level {0} not found", lLvl));
			return;
		}
		levelText = ((TextAsset)Resources.Load(Match3LvlInfo.LVL_RESOURCE_PATH + lLvl)).text;
		target = lInfo.Target;
		limitType = lInfo.LimitType;
		limit = lInfo.Limit - Match3DataManager.GetLessLimitLoopFactor(lInfo.Limit);
		ingrCountTarget[0] = lInfo.CollectCount1;
		ingrCountTarget[1] = lInfo.CollectCount2;
		foreach (string lLine in levelText.Split(Match3LvlInfo.LINE_DELIMITER))
		{
			if (lLine.StartsWith(STARS_STR))
			{
				string[] lStars = lLine.Substring(STARS_STR.Length).Trim().Split(Match3LvlInfo.BLOCKS_DELIMITER);
				star1 = int.Parse(lStars[0]);
				star2 = int.Parse(lStars[1]);
				star3 = int.Parse(lStars[2]);
			}
		}
		if (OnLevelLoaded != null)
		{
			OnLevelLoaded();
		}
	}

	/// <summary>
	/// Counts the blocks of the level's field: the lines of "cell/block" squares, a block above 0.
	/// </summary>
	public void InitBlocks()
	{
		TargetBlocks = 0;
		foreach (string lLine in levelText.Split(Match3LvlInfo.LINE_DELIMITER))
		{
			if (lLine.Length == 0 || !char.IsDigit(lLine[0]))
			{
				continue;
			}
			foreach (string lSquare in lLine.Trim().Split(Match3LvlInfo.SPACE_STR))
			{
				if (int.Parse(lSquare.Split(Match3LvlInfo.BLOCKS_DELIMITER)[1]) > 0)
				{
					TargetBlocks++;
				}
			}
		}
	}

	public int GetIngrCountTarget(int _slot)
	{
		return ingrCountTarget[_slot];
	}

	public Sprite GetItemSprite(CollectItems _item)
	{
		return Resources.Load<Sprite>(ITEMS_SPRITE_PATH + _item);
	}

	public Sprite GetItemSprite(Ingredients _item)
	{
		return Resources.Load<Sprite>(ITEMS_SPRITE_PATH + _item);
	}

	/// <summary>
	/// Stars by the thresholds (below star 1 gives none); a better result is saved, then the next
	/// loop may begin and the player is rewarded.
	/// </summary>
	protected void OnWin()
	{
		int lLvl = Singleton.match3OpenLevel;
		int lStars = Score >= star3 ? 3 : Score >= star2 ? 2 : Score >= star1 ? 1 : 0;
		if (lStars > mapProgressManager.LoadLevelStarsCount(lLvl))
		{
			mapProgressManager.SaveLevelStarsCount(lLvl, lStars);
		}
		if (Score > Match3DataManager.GetLvlScore(lLvl))
		{
			Match3DataManager.SetLvlScore(lLvl, Score);
		}
		Match3DataManager.IncLoop();
		Match3RewardManager.Instance.RewardPlayer(lStars);
		menuComplete.SetActive(true);
	}
}
