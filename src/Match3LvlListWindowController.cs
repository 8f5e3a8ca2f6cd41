/*
 * Opens the match-3 level list window. The scroll list of level tiles is built once; on each show
 * it is re-initialised and scrolled to the line holding the last opened level. Errors while
 * building or showing are caught and only logged.
 */
using UnityEngine;
using UnityEngine.UI;

public class Match3LvlListWindowController : WindowController
{
	public WindowContentScrollVController scrollV;

	protected bool isContentListInited;
	protected WindowTabContentScrollV windowTabContentScrollV = new WindowTabContentScrollV();

	public const int LINE_PER_SCREEN = 3;

	private static Match3LvlListWindowController instance;
	public static Match3LvlListWindowController Instance
	{
		get
		{
			if (instance == null)
			{
				// FindObjectsOfTypeAll also returns inactive objects, so a hidden window is found;
				// if none exists, indexing [0] throws.
				instance = Resources.FindObjectsOfTypeAll<Match3LvlListWindowController>()[0];
			}
			return instance;
		}
	}

	public void Show()
	{
		ShowWindow(0);
	}

	protected override void ShowWindow(int _activeTabNum = 0)
	{
		try
		{
			BuildLvlList();

			InfoPanelController.Instance().PlayerStatusTextAnimationEnable(false);
			base.ShowWindow(_activeTabNum);
		}
		catch
		{
			Debug.LogError("PlayerStatusWindowController.ShowWindow() error");
		}
	}

	protected void BuildLvlList()
	{
		try
		{
			if (!isContentListInited)
			{
				windowTabContentScrollV.scrollItemList = new WindowTileListScrollMatch3Lvl();
				windowTabContentScrollV.scrollItemList.InitFromList(WindowTileListScrollMatch3Lvl.LvlTileList());
				isContentListInited = true;
			}
			// Set on every show so scrollV rebuilds its view from the cached tile list.
			windowTabContentScrollV.needReinit = true;
			scrollV.Init(this, windowTabContentScrollV);
			scrollV.SetScrollPosition(CalcCurrentLine());
		}
		catch
		{
			Debug.LogError("Match3LvlListWindowController.BuildLvlList() error");
		}
	}

	protected int CalcCurrentLine()
	{
		return Mathf.Max(Match3DataManager.Instance.GetLastOpendLvlNum() - 1, 0) / WindowTileListScrollMatch3Lvl.LVL_PER_LINE;
	}

	public void ShowHelp()
	{
		MainEngineerMessageWindowController.Instance.ShowOnlyTextMessage(LangManager.Translate("LBLM0028"), LangManager.Translate("LBLY0362"));
	}
}
