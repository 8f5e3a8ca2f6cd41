/*
 * Exercises the match-3 level list window and the start and stop of a match-3 game. The list
 * builds rows of level tiles from stored stars. Clicking an open tile runs its level through
 * Match3Manager, and stopping the game hands the scene back to the factory. The tests use
 * HostCommands when a click must respect the button's state or a method is called by name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class Match3LevelListTests
{
	const string LIST = "Match3LvlListWindowController/scrollV/";
	const string TILE = LIST + "Match3LvlListItem_0/lvlTile_";

	[Fact]
	public void ShowListsOpenAndClosedTilesScrolledToTheLastOpenLevel()
	{
		Play.NewGame();
		// One star on levels 1 to 7 opens level 8. Level 1 sits at tile 1 of row 0 and level 8 at
		// tile 3 of row 1, so a row holds five tiles.
		for (int lLvl = 1; lLvl <= 7; lLvl++) Match3DataManager.SetLvlStarts(lLvl, 1);
		Match3LvlListWindowController.Instance.Show();
		Assert.Equal(20, HostScene.Find("Match3LvlListWindowController/scrollV").transform.childCount);
		Assert.Equal("1", Play.Get<Text>(TILE + "1/lvlNumText").text);
		Assert.True(Play.Shown(TILE + "1/star1"));
		Assert.False(Play.Shown(TILE + "1/star2"));
		Assert.True(Play.Shown(TILE + "1/scoreIconGO"));
		Assert.Equal("Items/Item3", Play.Get<Image>(TILE + "3/ingr1Image").sprite.name);
		Assert.False(Play.Shown(TILE + "3/ingr2Image"));
		// A tile for a level with stars gets this blue background.
		Assert.Equal(new Color(0.2f, 0.6f, 1f, 1f), Play.Get<Image>(TILE + "1/backGroundImage").color);
		Assert.True(Play.Get<Button>(LIST + "Match3LvlListItem_1/lvlTile_3/tileButton").enabled);
		Assert.False(Play.Shown(LIST + "Match3LvlListItem_1/lvlTile_4/lvlNumText"));
		Assert.False(Play.Get<Button>(LIST + "Match3LvlListItem_1/lvlTile_4/tileButton").enabled);
		// Level 8 is the last open one: line 1 of 20
		Assert.Equal(1f - 1f / 19f, Play.Get<ScrollRect>("Match3LvlListWindowController/scrollV").verticalNormalizedPosition, 4);

		Match3LvlListWindowController.Instance.ShowHelp();
		Assert.Equal("LBLY0362", Play.Get<Text>("MainEngineerMessageWindowController/messageText").text);
	}

	[Fact]
	public void ClosedTileCantBeClicked()
	{
		Play.NewGame();
		var lOutput = new System.IO.StringWriter();
		Match3LvlListWindowController.Instance.Show();
		// Unlike invoking onClick directly, the host's click command checks that the button can be
		// clicked. Level 2 is closed in a fresh game, so it reports "not clickable" and no game
		// canvas opens.
		new HostCommands(lOutput).Execute("click " + TILE + "2/tileButton");
		Assert.Contains("not clickable", lOutput.ToString());
		Assert.False(Play.Shown("Match3CanvasGlobal"));
	}

	[Fact]
	public void OpenTileStartsItsLevel()
	{
		Play.NewGame();
		Match3LvlListWindowController.Instance.Show();
		Play.Get<Button>(TILE + "1/tileButton").onClick.Invoke();
		LevelManager lLevel = LevelManager.THIS;
		Assert.True(Play.Shown("Match3CanvasGlobal/MenuPlay"));
		Assert.Equal(1, InitScript.openLevel);
		// Level 1 is a score level with 21 moves and star thresholds of 1010, 2020 and 3030.
		Assert.Equal(Match3Target.SCORE, lLevel.target);
		Assert.Equal(Match3LimitType.MOVES, lLevel.limitType);
		Assert.Equal(21, lLevel.limit);
		Assert.Equal(new[] { 1010, 2020, 3030 }, new[] { lLevel.star1, lLevel.star2, lLevel.star3 });
		// The moves label sprite follows the level; level 5 uses a different one.
		Assert.Equal("sprites0", Play.Get<Image>("Match3CanvasGlobal/MovesLabel").sprite.name);

		Match3Manager.Instance.RunMatch3Game(2);
		Assert.Equal(Match3Target.BLOCKS, lLevel.target);
		Assert.Equal(3, lLevel.TargetBlocks);
		Match3Manager.Instance.RunMatch3Game(5);
		Assert.Equal("sprites1", Play.Get<Image>("Match3CanvasGlobal/MovesLabel").sprite.name);
	}

	[Fact]
	public void PauseOnlyWhilePlayingAndPlayLoadsTheGameScene()
	{
		Play.NewGame();
		Match3Manager.Instance.RunMatch3Game(1);
		GUIEvents lGui = Play.Get<GUIEvents>("Match3CanvasGlobal/GUIEvents");
		// Pause is ignored until the field's opening animation ends, which the host command
		// triggers by name.
		lGui.Pause();
		Assert.False(Play.Shown("Match3CanvasGlobal/MenuPause"));
		new HostCommands(new System.IO.StringWriter()).Execute("call GameFieldAnim.EndAnimGamField");
		lGui.Pause();
		Assert.True(Play.Shown("Match3CanvasGlobal/MenuPause"));

		lGui.Play();
		Assert.True(Play.Shown("Match3CanvasGlobal/GUIEvents/Loading"));
		// Play shows the loading panel at once and loads the game scene one frame later.
		Play.Frames(1);
		Assert.Equal("game", SceneManager.loadedScene);
	}

	[Fact]
	public void SafeAreaMovesThePanels()
	{
		Play.NewGame();
		// A safe area inset by 80 pixels on each side moves the left panel by 40 and the right
		// panel by -40.
		Screen.safeArea = new Rect(80f, 0f, Screen.width - 160f, Screen.height);
		Match3Manager.Instance.RunMatch3Game(1);
		Play.Frames(1);
		Assert.Equal(40f, Play.Get<RectTransform>("Match3CanvasGlobal/Match3LevelController/leftPanelRectTransform").anchoredPosition.x);
		Assert.Equal(-40f, Play.Get<RectTransform>("Match3CanvasGlobal/Match3LevelController/rightPanelRectTransform").anchoredPosition.x);
	}

	[Fact]
	public void StopMainGameThenBackToTheFactory()
	{
		Play.NewGame();
		Singleton lGame = Singleton.Instance;
		Timer.Instance.StartTimer();
		Match3Manager.isExtraMovesBoosterAdvertBought = true;
		// Stopping the main game clears the extra-moves advert flag, stops the timer and hides the
		// factory UI.
		Match3Manager.Instance.StopMainGame();
		Assert.False(Match3Manager.isExtraMovesBoosterAdvertBought);
		Assert.False(Timer.Instance.IsRunning);
		Assert.False(lGame.uiManager.mainSceneUI.activeSelf);

		// Time scale, camera updates, camera position and workshop are changed so the test can see
		// which of them stopping the match-3 game restores; the chosen workshop is kept.
		Time.timeScale = 0.5f;
		lGame.camController.processUpdate = false;
		lGame.camController.transform.position = new Vector3(5f, 5f, 0f);
		lGame.workshopState = lGame.gameDataManager.workshopList[1];
		Match3Manager.Instance.StopMatch3Game();
		Assert.Equal(1f, Time.timeScale);
		Assert.True(lGame.camController.processUpdate);
		Assert.Equal(lGame.camController.defaultPosition, lGame.camController.transform.position);
		Assert.True(lGame.uiManager.mainSceneUI.activeSelf);
		Assert.Equal("Workshop2", lGame.workshopState.WorkshopId);
		Assert.True(Timer.Instance.IsRunning);
		Assert.True(Play.Shown("Match3LvlListWindowController"));
	}

	[Fact]
	public void MissingOrMalformedLevelFileGivesNoInfo()
	{
		Play.NewGame();
		// A level number beyond the last has no info, and loading it logs a "not found" error.
		Assert.Null(Match3Manager.Instance.GetLvlInfo(Match3LvlInfo.LAST_LVL_NUM + 1));
		Singleton.match3OpenLevel = Match3LvlInfo.LAST_LVL_NUM + 1;
		LevelManager.THIS.LoadLevel();
		Assert.Contains("not found", Debug.messages[Debug.messages.Count - 1]);

		// The malformed LIMIT line yields a limit of 0 and logs an error, while MODE 3 still sets
		// the blocks target.
		Match3LvlInfo lInfo = Match3LvlInfo.Construct("MODE 3\nLIMIT x/5", 7);
		Assert.Equal(Match3Target.BLOCKS, lInfo.Target);
		Assert.Equal(0, lInfo.Limit);
		Assert.StartsWith("[Error] Match3LevelInfo.Construct()", Debug.messages[Debug.messages.Count - 1]);
	}
}
