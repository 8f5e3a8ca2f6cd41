/*
 * Drives the gift advert, stock offer, fraud and preloader windows through the scene that
 * Play.NewGame builds, advancing simulated time with Play.Frames and reading widgets by path. Each
 * test starts its own game, so singletons, PlayerPrefs and the opened-URL list begin fresh. Tests
 * that talk to the gift server wrap their steps in a using block on NewServer, so the server is
 * disposed at the end. The gift tests set StockManager's gift id and commit a purchase to bring
 * the player to the gift's level. They then press the window's get button and check money, read
 * marks and the info dialog text.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class OffersTests
{
	/// <summary>
	/// Path prefixes for widgets under the gift and stock windows, joined to a child name for
	/// Play.Get and Play.Shown.
	/// </summary>
	const string GIFT = "GiftAdvertWindowController/";
	const string STOCK = "StockWindowController/";

	/// <summary>
	/// Builds the gift server from the ServerURL setting and the gifts.txt file beside the test
	/// binaries; callers dispose it when done.
	/// </summary>
	static GameServer NewServer() { return new GameServer(Singleton.Setting("ServerURL"), Path.Combine(AppContext.BaseDirectory, "gifts.txt")); }

	// A new game whose player is at the gift's level, with the gift id set
	static PlayerState GiftGame(int _giftId)
	{
		Play.NewGame();
		// Set after NewGame, because NewGame clears every static instance field and would drop a
		// value set earlier.
		StockManager.Instance.GiftAdvertId = _giftId;
		PlayerState lPlayer = Singleton.Instance.gameDataManager.playerState;
		// The zero-cost commit with 100 as its third argument is what brings the player to the
		// gift's level; before it, the gift is not requested.
		lPlayer.CommitBuyTrans(Singleton.Currency.RUB, 0, 100, false);
		return lPlayer;
	}

	/// <summary>
	/// Text of the shared info dialog, where the gift and stock flows report their results.
	/// </summary>
	static string Dialog() { return Play.Get<Text>("InfoActionDialogController/messageText").text; }

	[Fact]
	public void GiftIsAskedEvery30SecondsFromLevel5AndGetCreditsIt()
	{
		using (NewServer())
		{
			Play.NewGame();
			StockManager.Instance.GiftAdvertId = 5;
			GiftAdvertManager.ShowGift();
			// One 30-second frame passes the ask interval, but at the starting level no window
			// appears.
			Play.Frames(1, 30f);
			Assert.False(Play.Shown("GiftAdvertWindowController"));

			PlayerState lPlayer = Singleton.Instance.gameDataManager.playerState;
			lPlayer.CommitBuyTrans(Singleton.Currency.RUB, 0, 100, false);
			Play.Frames(1);
			Assert.False(Play.Shown("GiftAdvertWindowController"));
			// A frame right after reaching the level shows nothing; the window needs the next
			// 30-second tick and then one more frame.
			Play.Frames(1, 30f);
			Play.Frames(1);
			Assert.True(Play.Shown("GiftAdvertWindowController"));
			Assert.Equal("Thanks for playing!", Play.Get<Text>(GIFT + "messageText").text);
			// Gift 5 is a gold gift, so only the gold line is filled and the RUB line is hidden.
			Assert.Equal("+100 Gold", Play.Get<Text>(GIFT + "goldGiftText").text);
			Assert.False(Play.Shown(GIFT + "rubGiftText"));

			Play.Get<Button>(GIFT + "getButton").onClick.Invoke();
			// Gold goes from the starting 20 to 120 when the 100 of the gift is added on get.
			Assert.Equal(120f, lPlayer.GetMoneyValue(Singleton.Currency.Gold));
			// Getting the gift marks its id read, so the gift is not offered again.
			Assert.True(GiftAdvertManager.GiftIdIsRead(5));
			Assert.False(Play.Shown("GiftAdvertWindowController"));
			Assert.Equal("LBLY0460", Dialog());
		}
	}

	[Fact]
	public void GoToUrlGiftNeedsNetworkOpensThePageAndIsCreditedOnTheNextShow()
	{
		using (NewServer())
		{
			PlayerState lPlayer = GiftGame(6);
			// With the go-to-URL flag, the get button opens the gift page instead of crediting the
			// gift from the window.
			StockManager.Instance.GiftAdvertGoToURL = true;
			GiftAdvertManager.ShowGift();
			Play.Frames(1);
			Assert.Equal("+5000 RUB", Play.Get<Text>(GIFT + "rubGiftText").text);
			Assert.False(Play.Shown(GIFT + "goldGiftText"));
			try
			{
				// NewGame does not reset reachability, so the finally block restores it and later
				// tests are not left offline.
				Application.internetReachability = NetworkReachability.NotReachable;
				Play.Get<Button>(GIFT + "getButton").onClick.Invoke();
			}
			finally { Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork; }
			// Offline, the press only shows a dialog: the id stays unread and no URL is opened.
			Assert.Equal("LBLY0448", Dialog());
			Assert.False(GiftAdvertManager.GiftIdIsRead(6));
			Assert.Empty(Application.openedURLs);

			// ResetGift lets ShowGift open the window again for the same id.
			GiftAdvertManager.ResetGift();
			GiftAdvertManager.ShowGift();
			Play.Frames(1);
			Play.Get<Button>(GIFT + "getButton").onClick.Invoke();
			// The opened page carries the gift id, the language name and the device id.
			Assert.Equal("http://gifts.example/getGift.php?id=6&lang=English&deviceId=" + SystemInfo.deviceUniqueIdentifier, Assert.Single(Application.openedURLs));
			Assert.True(GiftAdvertManager.GiftIdIsRead(6));
			// The first credit of 5000 brings RUB to 10000.
			Assert.Equal(10000f, lPlayer.GetMoneyValue(Singleton.Currency.RUB));

			// The next ShowGift credits the saved gift once more, giving 15000, and a further call
			// adds nothing.
			GiftAdvertManager.ShowGift();
			Assert.Equal(15000f, lPlayer.GetMoneyValue(Singleton.Currency.RUB));
			GiftAdvertManager.ShowGift();
			Assert.Equal(15000f, lPlayer.GetMoneyValue(Singleton.Currency.RUB));

			// A saved gift shown before the game's data exists is credited once it does
			GiftAdvertManager.SaveLastGift(6, Singleton.Currency.RUB, 5000);
			GameDataManager lData = Singleton.Instance.gameDataManager;
			// With the data manager cleared, ShowGift cannot credit the saved gift. Once the
			// manager is restored, the next call brings RUB from 15000 to 20000.
			Singleton.Instance.gameDataManager = null;
			GiftAdvertManager.ShowGift();
			Singleton.Instance.gameDataManager = lData;
			GiftAdvertManager.ShowGift();
			Assert.Equal(20000f, lPlayer.GetMoneyValue(Singleton.Currency.RUB));
		}
	}

	[Fact]
	public void NetworkErrorKeepsAsking()
	{
		// The game asks before any server runs, so the first request fails and the window stays
		// hidden.
		GiftGame(5);
		GiftAdvertManager.ShowGift();
		Play.Frames(1);
		Assert.False(Play.Shown("GiftAdvertWindowController"));
		// Once the server is up, the next 30-second ask succeeds, so a failed request leaves the
		// gift to be asked again.
		using (NewServer())
		{
			Play.Frames(1, 30f);
			Play.Frames(1);
		}
		Assert.True(Play.Shown("GiftAdvertWindowController"));
	}

	[Fact]
	public void NoGiftAnswerMarksItReadAndMalformedOneShowsNothing()
	{
		using (NewServer())
		{
			// Gift 7 ends marked read without a window. Gift 8 shows nothing, stays unread and
			// leaves gold at its starting 20.
			GiftGame(7);
			GiftAdvertManager.ShowGift();
			Play.Frames(1);
			Assert.True(GiftAdvertManager.GiftIdIsRead(7));

			PlayerState lPlayer = GiftGame(8);
			GiftAdvertManager.ShowGift();
			Play.Frames(1);
			Assert.False(Play.Shown("GiftAdvertWindowController"));
			Assert.False(GiftAdvertManager.GiftIdIsRead(8));
			Assert.Equal(20f, lPlayer.GetMoneyValue(Singleton.Currency.Gold));
		}
	}

	[Fact]
	public void StockOfferShowsTheProductFailsUnpaidAndClosesWhenItEnds()
	{
		Play.NewGame();
		// The window needs an initialized store to find its product; the next test shows the case
		// without one.
		CodelessIAPStoreListener.Initialize();
		// The half second over the hour absorbs the frame time that passes, so the timer still
		// reads 01:00:00.
		StockManager.Instance.StockEndTime = Singleton.CurrentDateTime.AddSeconds(3600.5);
		StockWindowController.Instance.ShowStockWindow();
		Assert.True(Play.Shown("StockWindowController"));
		Assert.Equal("Gold Pack ", Play.Get<Text>(STOCK + "itemNameText").text);
		Assert.Equal("$1.99", Play.Get<Text>(STOCK + "priceText").text);
		Assert.Equal("$4.99", Play.Get<Text>(STOCK + "oldPriceText").text);
		Assert.Equal("01:00:00", Play.Get<Text>(STOCK + "timeStateText").text);
		// The purchase counter starts at 3 and drops by one for each paid purchase.
		Assert.Equal("3", Play.Get<Text>(STOCK + "countPurchText").text);
		Assert.Equal("LBLY0654", Play.Get<Text>(STOCK + "buyButtonText").text);
		Button lBuy = Play.Get<Button>(STOCK + "iapButton");
		Assert.True(lBuy.IsInteractable());

		Play.Frames(1);
		// A plain click goes through the test store, which declines it. Gold stays at 20, and the
		// dialog shows the product name and the reason.
		lBuy.onClick.Invoke();
		Assert.Equal("Gold Pack (Stock): PaymentDeclined", Dialog());
		PlayerState lPlayer = Singleton.Instance.gameDataManager.playerState;
		Assert.Equal(20f, lPlayer.GetMoneyValue(Singleton.Currency.Gold));

		// Completing a paid purchase adds 100 gold; the counter and timer refresh on the next
		// frame.
		lBuy.GetComponent<IAPButton>().CompletePaidPurchaseForTest();
		Assert.Equal(120f, lPlayer.GetMoneyValue(Singleton.Currency.Gold));
		Assert.Equal("LBLY0460", Dialog());
		StockManager.Instance.StockEndTime = Singleton.CurrentDateTime.AddSeconds(60.5);
		Play.Frames(1);
		Assert.Equal("2", Play.Get<Text>(STOCK + "countPurchText").text);
		Assert.Equal("00:01:00", Play.Get<Text>(STOCK + "timeStateText").text);

		// An end time in the past closes the window on the next frame.
		StockManager.Instance.StockEndTime = Singleton.CurrentDateTime.AddSeconds(-1);
		Play.Frames(1);
		Assert.False(Play.Shown("StockWindowController"));
	}

	[Fact]
	public void StockOfferWithoutStoreOrProduct()
	{
		Play.NewGame();
		// Without an initialized store, the window stays hidden and a dialog is shown instead.
		StockWindowController.Instance.ShowStockWindow();
		Assert.False(Play.Shown("StockWindowController"));
		Assert.Equal("LBLY0656", Dialog());

		CodelessIAPStoreListener.Initialize();
		// The host command sets the product id by its member path. With the store up, the window
		// opens with the buy button disabled, an empty name and the old price still filled.
		new HostCommands(new StringWriter()).Execute("set StockManager.Instance.StockProductId gold_500");
		StockWindowController.Instance.ShowStockWindow();
		Assert.True(Play.Shown("StockWindowController"));
		Assert.False(Play.Get<Button>(STOCK + "iapButton").IsInteractable());
		Assert.Equal("LBLY0655", Play.Get<Text>(STOCK + "buyButtonText").text);
		Assert.Equal("", Play.Get<Text>(STOCK + "itemNameText").text);
		Assert.Equal("$4.99", Play.Get<Text>(STOCK + "oldPriceText").text);
	}

	[Fact]
	public void FraudWindowAndSceneLocker()
	{
		Play.NewGame();
		// Show takes the message first and the header second.
		FraudMessageWindow.Instance.Show("Cheating found", "Warning");
		Assert.Equal("Warning", Play.Get<Text>("FraudMessageWindow/headerText").text);
		Assert.Equal("Cheating found", Play.Get<Text>("FraudMessageWindow/messageText").text);
		// After one frame, the content is scaled to 1.3 and the close button to 0.75.
		Play.Frames(1);
		Assert.Equal(new Vector3(1.3f, 1.3f, 1.3f), FraudMessageWindow.Instance.contentPlace.transform.localScale);
		Assert.Equal(new Vector3(0.75f, 0.75f, 0.75f), FraudMessageWindow.Instance.closeButton.transform.localScale);

		FraudSceneLocker.Show();
		Assert.True(Play.Shown("FraudSceneLocker"));
		// The support button opens a mail link whose subject is the device id.
		Play.Get<Button>("FraudSceneLocker/supportButton").onClick.Invoke();
		Assert.Equal("mailto:support@example.com?subject=" + SystemInfo.deviceUniqueIdentifier, Assert.Single(Application.openedURLs));
		Play.Get<Button>("FraudSceneLocker/exitButton").onClick.Invoke();
		// The exit button requests that the application quit.
		Assert.True(Application.quitRequested);
		FraudSceneLocker.Hide();
		Assert.False(Play.Shown("FraudSceneLocker"));
	}

	[Fact]
	public void SceneLockerNotInTheSceneDoesNothing()
	{
		Play.NewGame();
		// With the locker removed from the scene, Show and Hide do nothing and log nothing.
		UnityEngine.Object.Destroy(HostScene.Find("FraudSceneLocker"));
		FraudSceneLocker.Show();
		FraudSceneLocker.Hide();
		Assert.Empty(Debug.messages);
	}

	[Fact]
	public void CommonPreloaderStaysItsTimeOutThenHidesAndRunsTheAction()
	{
		Play.NewGame();
		int lHidden = 0;
		CommonPreloaderController lPreloader = CommonPreloaderController.Instance;
		lPreloader.Show("Loading");
		Assert.Equal("Loading", lPreloader.preloaderText.text);
		Play.Frames(15);
		// Hide is called after 15 frames, yet the preloader stays for 15 more. Within the next 30
		// frames it closes and runs the action once.
		lPreloader.Hide(() => lHidden++);
		Play.Frames(15);
		Assert.True(lPreloader.IsActive());
		Assert.Equal(0, lHidden);
		Play.Frames(30);
		Assert.False(lPreloader.IsActive());
		Assert.Equal(1, lHidden);

		lPreloader.Show("Loading");
		// Passing true hides the preloader at once and runs the action right away.
		lPreloader.Hide(() => lHidden++, true);
		Assert.False(lPreloader.IsActive());
		Assert.Equal(2, lHidden);
	}

	[Fact]
	public void ChangeLanguagePreloaderSwitchesTheLanguageAndTheLogo()
	{
		Play.NewGame();
		ChangeLanguagePreloaderController lPreloader = ChangeLanguagePreloaderController.Instance;
		// Show does not switch the language itself; the switch happens on the next frame.
		lPreloader.Show("Смена языка", SystemLanguage.Russian);
		Assert.True(lPreloader.IsActive());
		Assert.Equal(SystemLanguage.English, LangManager.Instance.CurrentLanguage);
		Play.Frames(1);
		Assert.Equal(SystemLanguage.Russian, LangManager.Instance.CurrentLanguage);
		Assert.Equal("ДА", Play.Get<Text>("LangTextLabel").text);
		Assert.False(lPreloader.IsActive());

		// With Unknown, the preloader is still open after 150 frames and closed within 2 more.
		lPreloader.Show("...", SystemLanguage.Unknown);
		Play.Frames(150);
		Assert.True(lPreloader.IsActive());
		Play.Frames(2);
		Assert.False(lPreloader.IsActive());

		LoadScenePreloaderController.Instance.Show();
		// The logo follows the current language, which is Russian here.
		Assert.Equal("logoSpriteRU", Play.Get<Image>("LoadScenePreloaderController/logoImage").sprite.name);
		// The load preloader is still shown after 199 frames and gone within 2 more.
		Play.Frames(199);
		Assert.True(Play.Shown("LoadScenePreloaderController"));
		Play.Frames(2);
		Assert.False(Play.Shown("LoadScenePreloaderController"));

		LangManager.Instance.ChangeLanguage(SystemLanguage.English);
		Assert.Equal("YES", Play.Get<Text>("LangTextLabel").text);
		LoadScenePreloaderController.Instance.Show();
		Assert.Equal("logoSpriteEN", Play.Get<Image>("LoadScenePreloaderController/logoImage").sprite.name);
		// HidePreloader on the progress controller hides the load preloader without waiting.
		Play.Get<LoadSceneProgressController>("LoadSceneProgressController").HidePreloader();
		Assert.False(Play.Shown("LoadScenePreloaderController"));
	}

	[Fact]
	public void LabelsShowTheirTextFromTheStartInTheSavedLanguage()
	{
		Play.NewGame();
		Assert.Equal("YES", Play.Get<Text>("LangTextLabel").text);
		LangManager.Instance.ChangeLanguage(SystemLanguage.Russian);
		// Restart keeps PlayerPrefs, so the label starts in the saved Russian.
		Play.Restart();
		Assert.Equal("ДА", Play.Get<Text>("LangTextLabel").text);
	}
}
