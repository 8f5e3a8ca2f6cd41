/*
 * Checks what follows the end of a match-3 round: stars, scores and ruble rewards on a win,
 * advert-paid doubling, continue offers and goal marks on a loss, saved progress across a restart,
 * the loop that begins once every level has three stars, and the tutorial pages and hand. Play3
 * starts a level, forces its score and game state, and advances one frame so the level manager
 * reacts. Level 1's star thresholds of 1010, 2020 and 3030 and the 10000 RUB of a new game
 * underlie most numbers below.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class Match3ResultsTests
{
	const string CANVAS = "Match3CanvasGlobal/";
	const string COMPLETE = CANVAS + "Match3MenuCompleteController/";
	const string PREFAILED = CANVAS + "MenuPreFailed/";
	const string FAILED = CANVAS + "MenuFailedController/";
	const string TUTORIAL = CANVAS + "Tutorial/";

	static float Money() { return Singleton.Instance.gameDataManager.playerState.GetMoneyValue(Singleton.Currency.RUB); }

	static void Play3(int _lvl, int _score, Match3GameState _state)
	{
		Match3Manager.Instance.RunMatch3Game(_lvl);
		LevelManager.Score = _score;
		LevelManager.THIS.gameStatus = _state;
		Play.Frames(1);
	}

	[Fact]
	public void WinSavesRewardsAndTheAdvertPaysOnce()
	{
		Play.NewGame();
		// 2500 lies between 2020 and 3030, so the win stores 2 stars and pays 200 (10000 + 200 =
		// 10200), with an x2 advert offer.
		Play3(1, 2500, Match3GameState.Win);
		Assert.Equal(2, new PlayerPrefsMapProgressManager().LoadLevelStarsCount(1));
		Assert.Equal(2500, Match3DataManager.GetLvlScore(1));
		Assert.Equal(10200f, Money());
		Assert.Equal("+200", Play.Get<Text>(COMPLETE + "rewardText").text);
		Assert.Equal("x2", Play.Get<Text>(COMPLETE + "adverrtFactorText").text);
		Assert.True(Play.Shown(COMPLETE + "rewardAdvertImage"));

		// A skipped or failed advert only shows a dialog and pays nothing.
		Advertisement.nextResult = ShowResult.Skipped;
		Play.Get<Button>(COMPLETE + "rewardAdvertImage").onClick.Invoke();
		Assert.Equal("LBLY0637", Play.Get<Text>("InfoActionDialogController/messageText").text);
		Advertisement.nextResult = ShowResult.Failed;
		Play.Get<Button>(COMPLETE + "rewardAdvertImage").onClick.Invoke();
		Assert.Equal("LBLY0448", Play.Get<Text>("InfoActionDialogController/messageText").text);
		Assert.Equal(10200f, Money());

		Advertisement.nextResult = ShowResult.Finished;
		Play.Get<Button>(COMPLETE + "rewardAdvertImage").onClick.Invoke();
		// The finished result arrives through both the click and a direct RewardAdvert call, yet
		// the total grows by a single 200 to 10400, and the advert images hide.
		Play.Get<Match3MenuCompleteController>(CANVAS + "Match3MenuCompleteController").RewardAdvert(ShowResult.Finished);
		Play.Frames(10);
		Assert.Equal(10400f, Money());
		Assert.Equal("+400", Play.Get<Text>(COMPLETE + "rewardText").text);
		Assert.False(Play.Shown(COMPLETE + "rewardAdvertImage"));
		Assert.False(Play.Shown(COMPLETE + "rewardAdvertBackgroundImage"));
	}

	[Fact]
	public void LossMarksTheGoalsAndTheAdvertGoesOn()
	{
		Play.NewGame();
		Match3Manager.Instance.RunMatch3Game(3);
		// Four of the first ingredient remain and none of the second; these decide the goal marks
		// on game over below.
		LevelManager.THIS.ingrCountTarget = new[] { 4, 0 };
		LevelManager.Score = 500;
		LevelManager.THIS.gameStatus = Match3GameState.PreFailed;
		Play.Frames(1);
		Assert.Equal("9", Play.Get<Text>(PREFAILED + "continueGamePriceText").text);
		Assert.Equal("buyButtons0", Play.Get<Image>(PREFAILED + "buyButton").sprite.name);
		Assert.Equal("+5", Play.Get<Text>(PREFAILED + "advertDescriptionText").text);
		Play.Get<Button>(PREFAILED + "rewardAdvertImage").onClick.Invoke();
		// The advert adds 5 moves, giving 28, and resumes play with the menu closed.
		Assert.Equal(28, LevelManager.THIS.limit);
		Assert.Equal(Match3GameState.Playing, LevelManager.THIS.gameStatus);
		Assert.False(Play.Shown(CANVAS + "MenuPreFailed"));

		// Failed once more: no advert until the boosters are reset
		LevelManager.THIS.gameStatus = Match3GameState.PreFailed;
		Play.Frames(1);
		Assert.False(Play.Shown(PREFAILED + "rewardAdvertImage"));
		// Once the advert has been used, calling the prefail advert again adds nothing; the limit
		// stays 28.
		Play.Get<MenuFailedController>(CANVAS + "MenuPreFailed").ShowAdvertPrefail();
		Assert.Equal(28, LevelManager.THIS.limit);

		LevelManager.THIS.gameStatus = Match3GameState.GameOver;
		// The first ingredient, still 4 short, is marked failed with its text. The second, at 0,
		// is marked done without text. The score of 500 is below the first star, so the score goal
		// is marked failed.
		Assert.True(Play.Shown(FAILED + "ingr1CheckFailed"));
		Assert.True(Play.Shown(FAILED + "ingr1Text"));
		Assert.True(Play.Shown(FAILED + "ingr2CheckTrue"));
		Assert.False(Play.Shown(FAILED + "ingr2Text"));
		Assert.True(Play.Shown(FAILED + "starCheckFailed"));
		Assert.True(Play.Shown(FAILED + "starText"));

		Play3(2, 0, Match3GameState.GameOver);
		Assert.True(Play.Shown(FAILED + "singleTargetCheckFailed"));
		Assert.True(Play.Shown(FAILED + "singleTrgetText"));
		// On level 1, a score of 1500 reaches the first star, so the score goal is marked done.
		Play3(1, 1500, Match3GameState.GameOver);
		Assert.True(Play.Shown(FAILED + "scoreCheckTrue"));
		Assert.False(Play.Shown(FAILED + "scoreText"));

		HostScene.Find(CANVAS + "MenuPreFailed").SetActive(false);
		// The advert is offered again only after the menu is hidden and the bought boosters are
		// reset.
		Match3Manager.ResetBoosterBought();
		Play3(5, 0, Match3GameState.PreFailed);
		Assert.Equal("+30", Play.Get<Text>(PREFAILED + "advertDescriptionText").text);
		Assert.Equal("buyButtons1", Play.Get<Image>(PREFAILED + "buyButton").sprite.name);
		Assert.True(Play.Shown(PREFAILED + "rewardAdvertImage"));
		Play.Get<Button>(PREFAILED + "rewardAdvertImage").onClick.Invoke();
		// Level 5's advert adds 30 moves, bringing the limit to 90.
		Assert.Equal(90, LevelManager.THIS.limit);
	}

	[Fact]
	public void ProgressOutlivesARestartOnTheMapAndTheList()
	{
		Play.NewGame();
		Play3(1, 2500, Match3GameState.Win);
		Match3DataManager.BuyBoost(BoostType.Hand, 3);
		Match3DataManager.SpendBoost(BoostType.Hand);
		// Three hands bought and one spent leave 2, stored in encrypted form.
		Assert.Equal(PlayerState.Encrypt(2), Match3DataManager.Instance.boostDict[(int)BoostType.Hand]);

		// After a restart, the stars, boosts and map locks survive: level 2 opens after winning
		// level 1, and level 3 stays locked.
		Play.Restart();
		Assert.Equal(2, Match3DataManager.CountBoost(BoostType.Hand));
		Assert.True(Play.Shown("Map/Level1/Star2"));
		Assert.False(Play.Shown("Map/Level1/Star3"));
		Assert.False(Play.Shown("Map/Level2/lockimage"));
		Assert.Equal("2", Play.Get<Text>("Map/Level2/label").text);
		Assert.True(Play.Shown("Map/Level3/lockimage"));
		Assert.Equal("3", Play.Get<Text>("Map/Level3/Button/Number").text);
		Match3LvlListWindowController.Instance.Show();
		Assert.True(Play.Shown("Match3LvlListWindowController/scrollV/Match3LvlListItem_0/lvlTile_1/star2"));

		Match3DataManager.InitFromCloud();
		Assert.Equal(2500, Match3DataManager.GetLvlScore(1));
		// Clearing saved data and loading again resets scores and boosts to zero.
		Match3DataManager.ClearSavedData();
		Match3DataManager.InitFromCloud();
		Assert.Equal(0, Match3DataManager.GetLvlScore(1));
		Assert.Equal(0, Match3DataManager.CountBoost(BoostType.Hand));
	}

	static void AllThreeStars()
	{
		// Stops before the last level, which each caller wins or sets itself.
		for (int lLvl = 1; lLvl < Match3LvlInfo.LAST_LVL_NUM; lLvl++) Match3DataManager.SetLvlStarts(lLvl, 3);
	}

	[Fact]
	public void ThreeStarsEverywhereStartTheNextLoop()
	{
		Play.NewGame();
		AllThreeStars();
		// Winning the last level while all others hold three stars starts loop 1, clears the stars
		// and sets the loop factor to 0.1; level 1's 21 moves shrink to 19.
		Play3(Match3LvlInfo.LAST_LVL_NUM, 6500, Match3GameState.Win);
		Assert.Equal(1, Match3DataManager.Instance.loopCounter);
		Assert.Empty(Match3DataManager.Instance.lvlStarsDict);
		Assert.Equal(0.1f, Match3DataManager.GetLoopFactor(), 4);
		Match3Manager.Instance.RunMatch3Game(1);
		Assert.Equal(19, LevelManager.THIS.limit);
		Match3LvlListWindowController.Instance.Show();
		Assert.Equal(new Color(0.3f, 0.8f, 0.3f, 1f), Play.Get<Image>("Match3LvlListWindowController/scrollV/Match3LvlListItem_0/lvlTile_1/backGroundImage").color);
	}

	[Fact]
	public void TutorialPagesAndTheHand()
	{
		Play.NewGame();
		HostScene.Find("Match3CanvasGlobal").SetActive(true);
		HostScene.Find(CANVAS + "Tutorial").SetActive(true);
		Play.Frames(1);
		Image lImage = Play.Get<Image>(TUTORIAL + "image");
		Assert.Equal("m3tutorial_1", lImage.sprite.name);
		Assert.False(Play.Get<Button>(TUTORIAL + "backButton").interactable);
		Sprite lFirst = lImage.sprite;
		for (int i = 0; i < 8; i++) Play.Get<Button>(TUTORIAL + "nextButton").onClick.Invoke();
		// A destroyed Unity object tests false, so paging releases the first sprite; closing the
		// tutorial releases the current one as well.
		Assert.False(lFirst);
		Assert.Equal("m3tutorial_9", lImage.sprite.name);
		Assert.False(Play.Get<Button>(TUTORIAL + "nextButton").interactable);
		Play.Get<Button>(TUTORIAL + "backButton").onClick.Invoke();
		Assert.Equal("m3tutorial_8", lImage.sprite.name);
		Assert.True(Play.Get<Button>(TUTORIAL + "nextButton").interactable);
		HostScene.Find(CANVAS + "Tutorial").SetActive(false);
		Assert.False(lImage.sprite);

		AI.THIS.tipItem.transform.position = new Vector3(1f, 1f, 0f);
		AI.THIS.vDirection = new Vector3(0f, 2f, 0f);
		Transform lHand = HostScene.Find(CANVAS + "HandTutorial").transform;
		lHand.gameObject.SetActive(true);
		Play.Frames(50);
		Assert.Equal(1.5f, lHand.position.x, 3);
		Assert.Equal(1f, lHand.position.y, 3);
		Play.Frames(50);
		Assert.Equal(2f, lHand.position.y, 3);
		Play.Frames(3);
		Assert.Equal(0f, lHand.position.y, 3);
	}

	[Fact]
	public void MissingTutorialBundleGivesNoSprite()
	{
		Play.NewGame();
		// Asking for a page beyond the tutorial's sprite count gives null.
		Assert.Null(BundleAssetManager.Instance.GetMatch3TutorialSprite(Tutorial.TUTORIAL_SPRITE_COUNT + 1));
	}

	[Fact]
	public void CorruptSaveGivesAnEmptyOne()
	{
		Play.NewGame();
		// An unreadable save is replaced by empty data and the load error is logged.
		PlayerPrefs.SetString(Match3DataManager.PPREFS_NAME_KEY, "not saved data");
		Match3DataManager.InitFromCloud();
		Assert.Empty(Match3DataManager.Instance.scoreDict);
		Assert.Equal(0, Match3DataManager.Instance.loopCounter);
		Assert.StartsWith("[Error] Match3DataManager.Load()", Debug.messages[Debug.messages.Count - 1]);
	}

	[Fact]
	public void LoopCounterStopsAtItsCap()
	{
		Play.NewGame();
		Match3DataManager.Instance.loopCounter = Match3DataManager.MAX_LOOP_CNT;
		AllThreeStars();
		Match3DataManager.SetLvlStarts(Match3LvlInfo.LAST_LVL_NUM, 3);
		// At the cap, IncLoop neither raises the counter nor clears the stars, so all LAST_LVL_NUM
		// entries remain.
		Match3DataManager.IncLoop();
		Assert.Equal(Match3DataManager.MAX_LOOP_CNT, Match3DataManager.Instance.loopCounter);
		Assert.Equal(Match3LvlInfo.LAST_LVL_NUM, Match3DataManager.Instance.lvlStarsDict.Count);
	}

	[Fact]
	public void WinBelowStarOneGivesNoStarsNorAdvert()
	{
		Play.NewGame();
		// 500 is below the first threshold of 1010, so the win gives no stars, no money and no
		// advert offer.
		Play3(1, 500, Match3GameState.Win);
		Assert.Equal(0, Match3DataManager.GetLvlStars(1));
		Assert.Equal(10000f, Money());
		Assert.Equal("+0", Play.Get<Text>(COMPLETE + "rewardText").text);
		Assert.False(Play.Shown(COMPLETE + "rewardAdvertImage"));
	}
}
