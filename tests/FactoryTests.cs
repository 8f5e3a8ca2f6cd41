/*
 * Drives the factory side of the game through its UI. Each test starts a new game and looks up or
 * builds descriptions of machines, materials, workers, research, workshops and orders. It then
 * opens their message windows or tiles, clicks buttons by hierarchy path, and reads back texts,
 * colours and player state. The helpers work on the shared singleton state: Player reads the
 * current player state on every call, and AddLathe puts a lathe straight into the current
 * workshop's machine list. A new game holds 10000 RUB, and the money assertions count down from
 * that.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ImpType = MachineImprovementDescription.ImprovementType;

public class FactoryTests
{
	/// <summary>
	/// Path prefixes into the scene hierarchy for the main engineer message window, the yes/no info
	/// dialog and the content list of the order info window; TextOf, Click and Play.Get join them
	/// with child names.
	/// </summary>
	const string ME = "MainEngineerMessageWindowController/";
	const string DIALOG = "InfoActionDialogController/";
	const string INFO = "WindowOrdersInfoController/contentPlace/";

	static PlayerState Player { get { return Singleton.Instance.gameDataManager.playerState; } }
	/// <summary>
	/// Invokes the onClick event directly, so its listeners run even if the button is not
	/// interactable; tests that expect a locked button check interactable instead.
	/// </summary>
	static void Click(string _path) { Play.Get<Button>(_path).onClick.Invoke(); }
	static string TextOf(string _path) { return Play.Get<Text>(_path).text; }

	static List<ItemDescription> Items(ItemRepository _repository)
	{
		// Reads the private itemList field by reflection; if that field is renamed, GetField
		// returns null and GetValue throws a NullReferenceException, failing every test that
		// counts repository items.
		return (List<ItemDescription>)typeof(ItemRepository).GetField("itemList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_repository);
	}

	// A lathe in the current workshop, as the missing shop would hand it in
	static MachineState AddLathe()
	{
		MachineDescription lLathe = new MachineDescription(MachineDescription.KindOfMachine.Turning, MachineDescription.TypeOfMachine.CT16k20);
		lLathe.priceRUB = 5000;
		lLathe.priceGold = 10;
		MachineState lState = new MachineState(lLathe);
		Singleton.Instance.workshopState.machinesInsideList.Add(lState);
		return lState;
	}

	[Fact]
	public void MachineRepositoryHoldsTheMachinesWithTheirRepairs()
	{
		Play.NewGame();
		MachineItemRepository lMachines = Singleton.Instance.machineItemRepository;
		Assert.Equal(35, Items(lMachines).Count);
		// Each of the 35 machines must have maxRepair equal to lifeTime divided by
		// LIFE_TIME_PER_REPAIR; for the lathe CT16k20 this comes out at 3.
		Assert.All(Items(lMachines), i => Assert.Equal(((MachineDescription)i).lifeTime / MachineDescription.LIFE_TIME_PER_REPAIR, ((MachineDescription)i).maxRepair));
		MachineDescription lFound = lMachines.FindMachine("CT16k20");
		// The machine repository and the general item lookup must return the same instance, not
		// equal copies.
		Assert.Same(lFound, ItemDescription.FindById("CT16k20"));
		Assert.Equal(MachineDescription.TypeOfMachine.CT16k20, lFound.typeOfMachine);
		Assert.Equal(3, lFound.maxRepair);
	}

	[Fact]
	public void ImprovementShowsItsLevelAndItsBuyButtonRaisesTheMachine()
	{
		Play.NewGame();
		MachineState lState = AddLathe();
		MachineImprovementDescription lImp = MachineImprovementDescription.Construct(lState, ImpType.Performance);
		Assert.StartsWith("Performance improvement(lvl. 1", lImp.Name());
		// 5000 * 0.05 = 250, down to the hundreds; gold 10 * 0.05 at least 1; crystals at the rate of 10
		Assert.Equal(new[] { 200f, 1f, 5f }, new[] { lImp.priceRUB, lImp.priceGold, lImp.priceCrystal });
		Assert.Equal("Increases the machine's performance by 5%.", lImp.description);

		// With the improvement tutorial target active, the test can check that a purchase
		// completes the target and closes the message window.
		PlayersTargetState.ActivateTarget(PlayersTargetState.TargetType.EduMachineImprove);
		lImp.ShowMainEngineerMessage();
		Assert.Equal("200", TextOf(ME + "defaultContent/buyRUBButton/Text"));
		// Console output is captured to catch the sound log line, and the finally block restores
		// the console even if the click throws.
		TextWriter lConsole = Console.Out;
		StringWriter lSounds = new StringWriter();
		Console.SetOut(lSounds);
		try { Click(ME + "defaultContent/buyRUBButton"); }
		finally { Console.SetOut(lConsole); }
		// 10000 RUB minus the 200 improvement price leaves 9800.
		Assert.Equal(9800f, Player.GetMoneyValue(Singleton.Currency.RUB));
		Assert.Equal(1, lState.PerformanceLvl);
		Assert.Contains("[Sound] machineImprovement", lSounds.ToString());
		Assert.True(PlayersTargetState.TargetIsDone(PlayersTargetState.TargetType.EduMachineImprove));
		Assert.False(Play.Shown("MainEngineerMessageWindowController"));
		// Level 2: 5000 * 0.15 = 750, down to the hundreds
		Assert.Equal(700f, MachineImprovementDescription.Construct(lState, ImpType.Performance).priceRUB);

		// Capping the factory's improvement level at 1, the level the lathe has just reached,
		// makes the next improvement unavailable.
		Singleton.Instance.gameDataManager.factoryState.maxMachineImproveLvl = 1;
		Assert.False(MachineImprovementDescription.Construct(lState, ImpType.Performance).IsAvailable());
	}

	[Fact]
	public void MaterialMessageBuysIntoTheStockAndCountsForAnOrder()
	{
		Play.NewGame();
		// A new game loads 20 materials.
		Assert.Equal(20, Items(Singleton.Instance.materialItemRepository).Count);
		MaterialDescription lSteel = (MaterialDescription)ItemDescription.FindById("SteelRod");
		lSteel.ShowMainEngineerMessage();
		Assert.Equal("Steel wedge (steel rod)", TextOf(ME + "materialContent/materialTypeText"));
		Assert.Equal("+1", TextOf(ME + "materialContent/expUpText"));
		Assert.Equal("400", TextOf(ME + "materialContent/buyRUBButton/Text"));
		Assert.Equal("1", TextOf(ME + "materialContent/buyGoldButton/Text"));

		// The rubles button opens a confirmation dialog first; only its yes button pays 400 (10000
		// - 400 = 9600) and puts one rod in stock.
		Click(ME + "materialContent/buyRUBButton");
		Assert.Equal("Steel wedge (steel rod): 400 RUB", TextOf(DIALOG + "messageText"));
		Click(DIALOG + "yesButton");
		Assert.Equal(9600f, Player.GetMoneyValue(Singleton.Currency.RUB));
		Assert.Equal(1, Singleton.Instance.gameDataManager.materialStock["SteelRod"]);

		OrderDescription lOrder = new OrderDescription("Order2");
		lOrder.needList.Add(lSteel, 3);
		// Opened from an order's info, the message shows stock against need: 1 rod held of 3
		// needed gives "1/3".
		lSteel.ShowMainEngineerMessageFromOrderInfo(lOrder);
		Assert.Equal("1/3", TextOf(ME + "messageText"));
	}

	[Fact]
	public void WorkerIsFoundPaidInAdvanceAndHiredIntoTheWorkshop()
	{
		Play.NewGame();
		ManDescription lEngineer = ManDescription.Find(ManState.ManType.Engineer, 1);
		Assert.Same(lEngineer, ManDescription.Find("Engineer1"));
		Assert.Equal("1000 RUB / day", lEngineer.SalaryText());
		Assert.Equal("5%", lEngineer.DefectsPrcentText());
		Assert.Equal("80%", lEngineer.EfficiencyPercentStr());
		// With the repair and research speed factor set to 0.5, the engineer is expected to
		// restore 1.5 per second.
		Singleton.Instance.gameDataManager.repairResearchSpreedFactor = 0.5f;
		Assert.Equal(1.5f, lEngineer.RestorePerSec);

		// The day's 1000 for the seconds left before the next payout, rounded up
		double lLeft = (HRManager.GetNextSalaryTime(Singleton.CurrentDateTime) - Singleton.CurrentDateTime).TotalSeconds;
		int lAdvance = lEngineer.AdvanceSalary();
		// The range accepts one less than the ceiling, covering time that passes between measuring
		// lLeft and the call. For example, with 43200 seconds left, 1000 * 43200 / 86400 = 500.
		Assert.InRange(lAdvance, (int)Math.Ceiling(1000 * lLeft / 86400) - 1, (int)Math.Ceiling(1000 * lLeft / 86400));
		Assert.Equal(1, new ManDescription(ManState.ManType.Worker, 9).AdvanceSalary());

		// Leaves 1 RUB, too little for the advance, so hiring shows the loan message; the next
		// transaction restores the 10000.
		Player.CommitBuyTrans(Singleton.Currency.RUB, -9999, 0, false);
		lEngineer.ShowMainEngineerMessage();
		Click(ME + "defaultContent/buyRUBButton");
		Assert.Equal("Not enough money to hire the employee - a loan will be available to you.", TextOf(DIALOG + "messageText"));
		Player.CommitBuyTrans(Singleton.Currency.RUB, 9999, 0, false);
		Click(ME + "defaultContent/buyRUBButton");
		Assert.Equal("You will have to pay the employee's salary for today. Do you want to hire?", TextOf(DIALOG + "messageText"));
		Click(DIALOG + "yesButton");
		// A confirmed hire adds the same description as the first worker in the current workshop,
		// and the money spent matches the advance within one.
		Assert.Same(lEngineer, Singleton.Instance.workshopState.workersInsideList[0].ManDescription);
		Assert.InRange(10000f - Player.GetMoneyValue(Singleton.Currency.RUB), lAdvance - 1, lAdvance);

		// Prefabs are found by the lower-case id; worker8 has none, so the result is null and a
		// bundle error event is logged to analytics.
		Assert.Equal("engineer1", lEngineer.Prefab.name);
		Assert.Null(new ManDescription(ManState.ManType.Worker, 8).Prefab);
		Assert.Contains("bundle_error prefab_id=worker8", Firebase.Analytics.FirebaseAnalytics.events);
	}

	[Fact]
	public void ResearchMessageFollowsItsStateAndWorkshopMessageItsPrices()
	{
		Play.NewGame();
		const string R = ME + "researchContent/";
		// The research hint starts the research tutorial, its message closed with the target's OK text
		Player.CommitBuyTrans(Singleton.Currency.RUB, 0, 100, false);
		PlayersTargetHintManager.ShowHint(PlayersTargetHintManager.HintType.ResearchesIsAivailable);
		Assert.Equal("LBLY0313", TextOf(ME + "closeButton/Text"));
		// The tutorial locks the info hint button until the research is bought.
		Assert.True(BotButtonsController.Instance.InfoHintIsLoced);
		Click(ME + "closeButton");

		ResearchDescription lResearch = new ResearchDescription("CNCResearch") { tileTxt = "CNC", description = "Opens CNC.", priceRUB = 3000, priceGold = 6, playerLvl = 1, expUp = 5 };
		// The research state's 120 seconds drive the progress checks below.
		ResearchState lState = new ResearchState(lResearch, 120f);
		MainEngineerMessageWindowController.Instance.ShowMessage(lState);
		Assert.Equal(new[] { "CNC", "Opens CNC.", "1", "+5" }, new[] { TextOf(R + "researchTypeText"), TextOf(R + "researchDescriptionText"), TextOf(R + "needPlayerLvlText"), TextOf(R + "expUpText") });
		Assert.True(Play.Shown(R + "buyRUBButton") && Play.Shown(R + "buyGoldButton"));
		// Before the research is bought, only the two buy buttons are visible, with no progress
		// bar or done text.
		Assert.False(Play.Shown(R + "progressBackGround") || Play.Shown(R + "doneTxt"));

		// Bought from its panel, the research starts and ends the tutorial
		float lRub = Player.GetMoneyValue(Singleton.Currency.RUB);
		Click(R + "buyRUBButton");
		Assert.Equal(ResearchState.Status.Started, lState.CurrentStatus);
		Assert.Equal(lRub - 3000, Player.GetMoneyValue(Singleton.Currency.RUB));
		Assert.True(PlayersTargetState.TargetIsDone(PlayersTargetState.TargetType.CNCResearchEdu));
		Assert.False(BotButtonsController.Instance.InfoHintIsLoced);
		// After 30 one-second frames, the bar fills 30 / 120 = 0.25 and 90 seconds remain, shown
		// as 00:01:30; 90 frames later the research is done.
		Play.Frames(30, 1f);
		Assert.False(Play.Shown(R + "buyRUBButton") || Play.Shown(R + "buyGoldButton"));
		Assert.Equal(0.25f, Play.Get<Image>(R + "progressBackGround/progressFull").fillAmount, 3);
		Assert.Equal("00:01:30", TextOf(R + "progressBackGround/progressText"));
		Play.Frames(90, 1f);
		Assert.True(Play.Shown(R + "doneTxt"));
		Assert.False(Play.Shown(R + "progressBackGround") || Play.Shown(R + "buyRUBButton"));

		// Without a state, as from a new-level tile: no bar, no done text, nothing thrown
		int lLogs = Debug.messages.Count;
		lResearch.ShowMainEngineerMessage();
		Play.Frames(2);
		Assert.False(Play.Shown(R + "progressBackGround") || Play.Shown(R + "doneTxt") || Play.Shown(R + "buyGoldButtonBig"));
		Assert.Equal(lLogs, Debug.messages.Count);

		const string W = ME + "workshopContent/";
		WorkshopDescription lWorkshop = (WorkshopDescription)ItemDescription.FindById("Workshop2");
		lWorkshop.ShowMainEngineerMessage();
		Assert.Equal("Second workshop", TextOf(W + "workshopTypeText"));
		Assert.Equal("A second workshop, room for more machines. Building time: 24:00:00", TextOf(W + "workshopDescriptionText"));
		// Workshop2 offers both small buy buttons and hides the big gold one; LockTile(true) then
		// disables both small buttons.
		Assert.True(Play.Get<Button>(W + "buyRUBButton").interactable && Play.Shown(W + "buyGoldButton"));
		Assert.False(Play.Shown(W + "buyGoldButtonBig"));
		MainEngineerMessageWindowController.Instance.workshopContent.LockTile(true);
		Assert.False(Play.Get<Button>(W + "buyRUBButton").interactable || Play.Get<Button>(W + "buyGoldButton").interactable);

		// Workshop3 swaps the small buttons for the big gold button, priced 500 and not
		// interactable.
		ItemDescription.FindById("Workshop3").ShowMainEngineerMessage();
		Assert.False(Play.Shown(W + "buyRUBButton") || Play.Shown(W + "buyGoldButton"));
		Assert.Equal("500", TextOf(W + "buyGoldButtonBig/Text"));
		Assert.False(Play.Get<Button>(W + "buyGoldButtonBig").interactable);
	}

	// An order for the lathe, seven engineer units and three steel rods
	static OrderDescription NewOrder(string _id)
	{
		OrderDescription lOrder = new OrderDescription(_id) { custName = "Uralmash", description = "Shafts.", profitRub = 1500, profitGold = 3 };
		lOrder.needList.Add(ItemDescription.FindById("CT16k20"), 1);
		lOrder.needList.Add(ManDescription.Find("Engineer1"), 7);
		lOrder.needList.Add(ItemDescription.FindById("SteelRod"), 3);
		return lOrder;
	}

	[Fact]
	public void OrderTileShowsItsOrderAndOpensItsNeeds()
	{
		Play.NewGame();
		AddLathe();
		// One rod in stock and one engineer hired, so of NewOrder's needs only the lathe is fully
		// met.
		Singleton.Instance.gameDataManager.materialStock["SteelRod"] = 1;
		Singleton.Instance.hrManager.RecruitMan(ManDescription.Find("Engineer1"), true, false);
		WindowTileIniterOrderListAll lTile = Play.Get<WindowTileIniterOrderListAll>("WindowTileIniterOrderListAll");
		lTile.itemDescription = NewOrder("Order1");
		lTile.Init();
		// Without the take-order tutorial target active, the get-order button gets no blink
		// component.
		Assert.Null(lTile.getOrderButton.GetComponent<ColorBlink>());

		// During the take-order education: another order doesn't blink and goes to the stop list and back
		PlayersTargetState.ActivateTarget(PlayersTargetState.TargetType.EduTakeOrder);
		lTile.itemDescription = NewOrder("Order3");
		lTile.Init();
		Assert.Null(lTile.getOrderButton.GetComponent<ColorBlink>());
		// After Init the tile answers to its order id as a path. The stop-list button adds the id
		// to the game's stop list and swaps to the white-list button, which removes the id and
		// swaps back.
		Click("Order3/orderToStopListButton");
		Assert.Contains("Order3", Singleton.Instance.gameDataManager.orderStopList);
		Assert.True(lTile.orderToWhiteListButton.gameObject.activeSelf && !lTile.orderToStopListButton.gameObject.activeSelf);
		Click("Order3/orderToWhiteListButton");
		Assert.Empty(Singleton.Instance.gameDataManager.orderStopList);
		Assert.True(lTile.orderToStopListButton.gameObject.activeSelf && !lTile.orderToWhiteListButton.gameObject.activeSelf);

		lTile.itemDescription = NewOrder("Order1");
		lTile.Init();
		// With the tutorial target active, Order1's button blinks, unlike Order3's above.
		Assert.True(lTile.getOrderButton.GetComponent<ColorBlink>().enabled);
		// Profit is rich text, with rubles and gold each in its own colour, separated by a slash.
		Assert.Equal(new[] { "Uralmash", "Shafts.", "<color=#1E7B1E>1500</color>/<color=#C08A00>3</color>" }, new[] { lTile.custNameText.text, lTile.orderDescriptionText.text, lTile.profitText.text });
		// The lathe is present, but one engineer of seven and one rod of three are not enough, so
		// only the machine icon is valid.
		Assert.Equal(new[] { "validIcon", "invalidIcon", "invalidIcon" }, new[] { lTile.validMachineIcon.sprite.name, lTile.validEmplIcon.sprite.name, lTile.validMaterialIcon.sprite.name });
		Assert.False(lTile.orderToStopListButton.gameObject.activeSelf || lTile.orderToWhiteListButton.gameObject.activeSelf);

		Click("Order1/getOrderButton");
		// The info window shows one child per need, named by the need's id.
		Assert.Equal(3, HostScene.Find(INFO.TrimEnd('/')).transform.childCount);
		Assert.Equal("1/1", TextOf(INFO + "CT16k20/itemCountText"));
		// Seven units, six missing: two of the three service engineers
		Assert.Equal("1/3", TextOf(INFO + "Engineer1/itemCountText"));
		// The rods, 1 of 3, get the invalid text colour, while the complete lathe need gets the
		// valid outline colour.
		Assert.Equal(Singleton.ParseHexStringColor(WindowTileIniterOrderInfoItem.INVALID_COLOR), Play.Get<Text>(INFO + "SteelRod/itemCountText").color);
		Assert.Equal(Singleton.ParseHexStringColor(WindowTileIniterOrderInfoItem.VALID_COLOR), Play.Get<Outline>(INFO + "CT16k20").effectColor);

		Singleton.Instance.gameDataManager.materialStock["SteelRod"] = 3;
		// After the stock changes to 3, this call refreshes the availability icons of the active
		// order tiles.
		WindowTileIniterOrderListAll.UpdateStateAvailableAllActive();
		Assert.Equal("validIcon", lTile.validMaterialIcon.sprite.name);
		((OrderDescription)lTile.itemDescription).isActive = true;
		Click("Order1/getOrderButton");
		Assert.Equal(new[] { "1", "3", "3" }, new[] { TextOf(INFO + "CT16k20/itemCountText"), TextOf(INFO + "Engineer1/itemCountText"), TextOf(INFO + "SteelRod/itemCountText") });
		Assert.Equal(Color.white, Play.Get<Text>(INFO + "SteelRod/itemCountText").color);
	}

	[Fact]
	public void OrderDoneMessageAndNewLevelTile()
	{
		Play.NewGame();
		new OrderDescription("Order2");
		// The done rate 0.125 is shown as 13%, the profit with a plus sign and the negative value
		// as is, one per line.
		OrderDoneState.ShowOrderDoneMessage("Order2", 0.125f, 1500f, -5f);
		Assert.Equal("Order2", TextOf(ME + "headerText"));
		Assert.Equal("13%\n+1500\n-5", TextOf(ME + "messageText"));

		int lHeight = Screen.height;
		// Screen height is forced to 1536 for the window-scaling check, and restored in finally so
		// other tests see the real height.
		Screen.height = 1536;
		try
		{
			WindowTileIniterNewLvlInfo lTile = Play.Get<WindowTileIniterNewLvlInfo>("WindowTileIniterNewLvlInfo");
			lTile.itemDescription = AddLathe().ItemDescription;
			lTile.Init();
			Assert.Equal("MachineIcons/CT16k20", lTile.productIcon.sprite.name);
			// The new-level tile is named after the machine id; clicking it opens that machine's
			// message at normal scale, with the big-screen mode off.
			Click("CT16k20");
			Assert.Equal("CT16k20", TextOf(ME + "headerText"));
			Assert.False(MainEngineerMessageWindowController.Instance.allowBigScreen);
			Assert.Equal(new Vector3(1f, 1f, 1f), MainEngineerMessageWindowController.Instance.contentPlace.transform.localScale);
		}
		finally { Screen.height = lHeight; }
	}

	[Fact]
	public void MissingMoneyOrLevelShowsWhatIsMissingAndPaysNothing()
	{
		Play.NewGame();
		MachineState lState = AddLathe();
		lState.AddPerformanceLvl();
		// At improvement level 1, the next price is 700 while the player keeps 500 (10000 - 9500),
		// so the dialog names the 200 missing and the level stays 1.
		Player.CommitBuyTrans(Singleton.Currency.RUB, -9500, 0, false);
		MachineImprovementDescription.Construct(lState, ImpType.Performance).ShowMainEngineerMessage();
		Click(ME + "defaultContent/buyRUBButton");
		Assert.Equal("To improve the machine you need:\n200 RUB", TextOf(DIALOG + "messageText"));
		Assert.Equal(1, lState.PerformanceLvl);

		Player.CommitBuyTrans(Singleton.Currency.RUB, 9500, 0, false);
		// The aluminium rod needs player level 2, so confirming the purchase only shows the name
		// and required level; nothing enters the stock and no money is taken.
		Singleton.Instance.materialManager.BuyMaterialDialog((MaterialDescription)ItemDescription.FindById("AluminumRod"), Singleton.Currency.RUB);
		Click(DIALOG + "yesButton");
		Assert.Equal("Aluminium wedge (aluminium rod)\nLvl 2", TextOf(DIALOG + "messageText"));
		Assert.Empty(Singleton.Instance.gameDataManager.materialStock);
		Assert.Equal(10000f, Player.GetMoneyValue(Singleton.Currency.RUB));
	}

	[Fact]
	public void CurrencyWithNoPriceIsLockedAndRefused()
	{
		Play.NewGame();
		MachineState lState = AddLathe();
		// After four raises the next improvement has no RUB price. The button shows the lock text
		// and is disabled, BuyMethod refuses it, and the dialog names the currency with no amount.
		for (int i = 0; i < 4; i++) lState.AddPerformanceLvl();
		MachineImprovementDescription lImp = MachineImprovementDescription.Construct(lState, ImpType.Performance);
		lImp.ShowMainEngineerMessage();
		Assert.Equal(WindowTileIniter.LOCK_BUTTON_TXT, TextOf(ME + "defaultContent/buyRUBButton/Text"));
		Assert.False(Play.Get<Button>(ME + "defaultContent/buyRUBButton").interactable);
		Assert.False(lImp.BuyMethod(Singleton.Currency.RUB));
		Assert.Equal("To improve the machine you need:\nRUB", TextOf(DIALOG + "messageText"));
		Assert.Equal(4, lState.PerformanceLvl);
	}

	[Fact]
	public void UnknownIdsAreLoggedAndFindNothing()
	{
		Play.NewGame();
		Assert.Null(Singleton.Instance.machineItemRepository.FindMachine("NoMachine"));
		// Failed lookups log through Debug; the last logged message carries the unknown id.
		Assert.Equal("[Error] ItemRepository.Find() | NoMachine not found", Debug.messages[Debug.messages.Count - 1]);
		Assert.Null(ManDescription.Find("Welder1"));
		Assert.Null(ManDescription.Find(ManState.ManType.Worker, 7));
		Assert.Contains("Worker7", Debug.messages[Debug.messages.Count - 1]);
	}

	[Fact]
	public void OrderWithNothingAvailableShowsEveryNeedMissing()
	{
		Play.NewGame();
		OrderDescription lOrder = new OrderDescription("Order4");
		// A new game has none of these: no CT16k25 machine, no hired worker and no brass pipes, so
		// every count reads 0/need and every icon is invalid.
		lOrder.needList.Add(Singleton.Instance.machineItemRepository.FindMachine("CT16k25"), 2);
		lOrder.needList.Add(ManDescription.Find("Worker1"), 1);
		lOrder.needList.Add(ItemDescription.FindById("BrassPipe"), 5);
		WindowTileIniterOrderListAll lTile = Play.Get<WindowTileIniterOrderListAll>("WindowTileIniterOrderListAll");
		lTile.itemDescription = lOrder;
		lTile.Init();
		Assert.Equal(new[] { "invalidIcon", "invalidIcon", "invalidIcon" }, new[] { lTile.validMachineIcon.sprite.name, lTile.validEmplIcon.sprite.name, lTile.validMaterialIcon.sprite.name });
		Click("Order4/getOrderButton");
		Assert.Equal(new[] { "0/2", "0/1", "0/5" }, new[] { TextOf(INFO + "CT16k25/itemCountText"), TextOf(INFO + "Worker1/itemCountText"), TextOf(INFO + "BrassPipe/itemCountText") });
		Assert.Equal(Singleton.ParseHexStringColor(WindowTileIniterOrderInfoItem.INVALID_COLOR_OUTLINE), Play.Get<Outline>(INFO + "BrassPipe").effectColor);
	}
}
