/*
 * xUnit tests that walk the education steps and hints through a fresh game from Play.NewGame and
 * check the message window text, the unlock and done flags in the game data, the recorded hints
 * and the tutorial arrows. Several tests advance the chain only by pressing the message window's
 * close button. Static Singleton flags that a test sets are cleared in finally, because they
 * outlive the test.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Type = PlayersTargetState.TargetType;
using Hint = PlayersTargetHintManager.HintType;

public class EducationTests
{
	/// <summary>
	/// Replace("_1", "_2") gives the second tile's path, because "_1" occurs only in the last part.
	/// </summary>
	const string TILE_1 = "Match3LvlListWindowController/scrollV/Match3LvlListItem_0/lvlTile_1";

	static GameDataManager Data { get { return Singleton.Instance.gameDataManager; } }
	static string Message { get { return Play.Get<Text>("MainEngineerMessageWindowController/playersTargetContent/messageText").text; } }
	static bool MessageShown { get { return Play.Shown("MainEngineerMessageWindowController"); } }
	/// <summary>
	/// UnityEvent.Invoke runs the close button's listeners as a click would, with no check of
	/// whether the button is shown or interactable.
	/// </summary>
	static void CloseMessage() { Play.Get<Button>("MainEngineerMessageWindowController/closeButton").onClick.Invoke(); }
	// Experience that raises the level: 10 gives 2, 60 gives 4, 100 gives 5
	static void AddExp(int _exp) { Data.playerState.CommitBuyTrans(Singleton.Currency.RUB, 0, _exp, false); }
	/// <summary>
	/// Inactive arrows count too, so a hidden arrow still adds to the number.
	/// </summary>
	static int ArrowsUnder(string _path) { return HostScene.Find(_path).GetComponentsInChildren<UIArrowController>(true).Length; }

	[Fact]
	public void NewPlayerStartsEmployeesAfterAnOrderAtLevel2AndEndsWithTheTakeOwnOrderHint()
	{
		Play.NewGame();
		try
		{
			PlayersTargetState lEmpls = PlayersTargetState.FindOrCreate(Type.EduFactoryEmpls);
			Assert.IsType<PlayersTargetEduState_FactoryEmpls>(lEmpls);
			Assert.False(lEmpls.ValidateActivate());
			// One done order and level 2 (10 experience) make the step ready, yet while
			// isLvlUpTime is set it may still not start; the asserts check both states.
			Data.doneOrderCounter = 1;
			AddExp(10);
			Singleton.isLvlUpTime = true;
			Assert.False(lEmpls.ValidateActivate());
			Singleton.isLvlUpTime = false;
			Assert.True(lEmpls.ValidateActivate());

			lEmpls.Activate();
			Assert.Equal("LBLY0321", Message);
			Assert.True(Data.isFactoryEmplsUnlocked);
			Assert.True(Data.educationIsActive);

			// On this path the done message comes with the TakeOwnOrder hint recorded, and closing
			// it does not start the fame step.
			lEmpls.SetDone();
			Assert.True(lEmpls.IsDone());
			Assert.True(Data.isFactoryEmplsEduDone);
			Assert.False(Data.educationIsActive);
			Assert.Equal("LBLY0346", Message);
			Assert.Contains(Hint.TakeOwnOrder, Data.hintManager.shownList);
			CloseMessage();
			Assert.False(PlayersTargetState.TargetIsActive(Type.EduFactoryFame));
		}
		finally { Singleton.isLvlUpTime = false; }
	}

	[Fact]
	public void ReturningPlayerClosingEachDoneMessageStartsTheNextStep()
	{
		Play.NewGame();
		// With startVersion 10 the texts differ from the new-player test, no hint is recorded, and
		// each CloseMessage starts the next step.
		Data.startVersion = 10;
		PlayersTargetState.ActivateTarget(Type.EduFactoryEmpls);
		Assert.Equal("LBLY0322", Message);
		PlayersTargetState.TargetSetDone(Type.EduFactoryEmpls);
		Assert.Equal("LBLY0323", Message);
		Assert.Empty(Data.hintManager.shownList);
		CloseMessage();
		Assert.Equal("LBLY0326", Message);
		Assert.True(Data.isFactoryFameUnlocked);

		PlayersTargetState.TargetSetDone(Type.EduFactoryFame);
		Assert.Equal("LBLY0328", Message);
		Assert.True(Data.isFactoryFameEduDone);
		CloseMessage();
		Assert.True(PlayersTargetState.TargetIsActive(Type.EduMachineImprove));
		Assert.False(MessageShown);

		// Buying an improvement ends machine improvement, which starts technology
		Match3LvlListWindowController.Instance.Show();
		// Buying a Performance improvement with gold must succeed, and the purchase alone finishes
		// the step, unlocks technology and closes the list window opened above.
		MachineState lMachine = new MachineState(new MachineDescription(MachineDescription.KindOfMachine.Turning, MachineDescription.TypeOfMachine.CT16k20));
		Assert.True(MachineImprovementDescription.Construct(lMachine, MachineImprovementDescription.ImprovementType.Performance).BuyMethod(Singleton.Currency.Gold));
		Assert.True(PlayersTargetState.TargetIsDone(Type.EduMachineImprove));
		Assert.True(PlayersTargetState.TargetIsActive(Type.EduFactoryTechnology));
		Assert.True(Data.isFactoryTechnologyUnlocked);
		Assert.False(Play.Shown("Match3LvlListWindowController"));

		PlayersTargetState.TargetSetDone(Type.EduFactoryTechnology);
		Assert.Equal("LBLY0324", Message);
		Assert.True(Data.isFactoryTechnologyEduDone);
		// Closing the technology message starts the order-profit step, which is done at once and
		// shows its own message.
		CloseMessage();
		Assert.Equal("LBLY0331", Message);
		Assert.True(PlayersTargetState.TargetIsDone(Type.OrderProfitEdu));
	}

	[Fact]
	public void FameStartsOnceAndNotWhileALevelUpShows()
	{
		Play.NewGame();
		try
		{
			// Fame is not ready before the employees step is done, and once it is, a level-up
			// still blocks it.
			PlayersTargetEduState_FactoryFame.ActivateIfReady();
			Assert.False(PlayersTargetState.TargetIsActive(Type.EduFactoryFame));
			Singleton.isLvlUpTime = true;
			PlayersTargetState.FindOrCreate(Type.EduFactoryEmpls).SetDone(false);
			PlayersTargetEduState_FactoryFame.ActivateIfReady();
			Assert.False(PlayersTargetState.TargetIsActive(Type.EduFactoryFame));

			Singleton.isLvlUpTime = false;
			PlayersTargetEduState_FactoryFame.ActivateIfReady();
			Assert.Equal("LBLY0325", Message);
			Assert.True(Data.isFactoryFameUnlocked);
			CloseMessage();
			// A second call after closing shows nothing, so the step starts only once.
			PlayersTargetEduState_FactoryFame.ActivateIfReady();
			Assert.False(MessageShown);

			PlayersTargetState.TargetSetDone(Type.EduFactoryFame);
			Assert.Equal("LBLY0327", Message);
			CloseMessage();
			// Unlike the returning-player path, closing the fame done message here starts no
			// machine improvement, and fame does not restart.
			Assert.False(PlayersTargetState.TargetIsActive(Type.EduMachineImprove));
			PlayersTargetEduState_FactoryFame.ActivateIfReady();
			Assert.False(MessageShown);
		}
		finally { Singleton.isLvlUpTime = false; }
	}

	[Fact]
	public void OrderProfitStartsAtTheTakeOrderMomentFromLevel4AfterTechnologyAndEndsAtOnce()
	{
		Play.NewGame();
		try
		{
			// Three conditions are turned on one at a time: level 4 (60 experience), a done
			// technology step and the take-order moment, and the step finishes only when all three
			// hold.
			AddExp(60);
			Singleton.isTakeOrderTime = true;
			PlayersTargetEduState_OrderProfit.ProcessThis();
			Assert.False(PlayersTargetState.TargetIsDone(Type.OrderProfitEdu));
			Singleton.isTakeOrderTime = false;
			PlayersTargetState.FindOrCreate(Type.EduFactoryTechnology).SetDone(false);
			PlayersTargetEduState_OrderProfit.ProcessThis();
			Assert.False(PlayersTargetState.TargetIsDone(Type.OrderProfitEdu));
			Assert.False(MessageShown);

			Singleton.isTakeOrderTime = true;
			PlayersTargetEduState_OrderProfit.ProcessThis();
			Assert.True(PlayersTargetState.TargetIsDone(Type.OrderProfitEdu));
			Assert.Equal("LBLY0331", Message);
		}
		finally { Singleton.isTakeOrderTime = false; }
	}

	[Fact]
	public void ThirdRepairStartsTheReliabilityStepWhichEndsAtOnce()
	{
		Play.NewGame();
		// Each call is treated as one repair: the first two leave the step undone and silent, and
		// the third finishes it at once with its message.
		PlayersTargetEduState_Reliability.ActivateIfReady();
		PlayersTargetEduState_Reliability.ActivateIfReady();
		Assert.False(PlayersTargetState.TargetIsDone(Type.ReliabilityEdu));
		Assert.False(MessageShown);
		PlayersTargetEduState_Reliability.ActivateIfReady();
		Assert.True(PlayersTargetState.TargetIsDone(Type.ReliabilityEdu));
		Assert.Equal("LBLY0332", Message);
		CloseMessage();
		PlayersTargetEduState_Reliability.ActivateIfReady();
		Assert.False(MessageShown);
	}

	[Fact]
	public void Match3EducationPutsAnArrowOnLevel1UntilItIsDoneOnce()
	{
		Play.NewGame();
		PlayersTargetState.ActivateTarget(Type.TimeToPlayMatch3);
		Assert.Equal("LBLM0026", Message);
		// A start version of 16 switches the activation text, which is read through ActivateTxt
		// without showing the message again.
		Data.startVersion = 16;
		Assert.Equal("LBLM0027", PlayersTargetState.FindOrCreate(Type.TimeToPlayMatch3).ActivateTxt());
		CloseMessage();

		Match3LvlListWindowController.Instance.Show();
		Assert.True(Play.Shown(TILE_1 + "/ArrowLeft(Clone)"));
		Assert.Equal(0, ArrowsUnder(TILE_1.Replace("_1", "_2")));
		GameObject lButton = Singleton.Instance.uiManager.match3LvlListButton.gameObject;
		// An arrow is put on the list button so that DoSetDoneSafe can be seen removing it while
		// marking the step done.
		UIArrowController.CreateArrow(lButton, Singleton.Instance.uiManager.prefabArrowLeftUI);
		PlayersTargetEduState_TimeToPlayMatch3.DoSetDoneSafe();
		Assert.True(Data.isMatch3EduDone);
		Assert.True(PlayersTargetState.TargetIsDone(Type.TimeToPlayMatch3));
		Assert.Equal(0, ArrowsUnder("Singleton/uiManager/match3LvlListButton"));

		// Done once: a later call leaves a new arrow alone
		UIArrowController.CreateArrow(lButton, Singleton.Instance.uiManager.prefabArrowLeftUI);
		PlayersTargetEduState_TimeToPlayMatch3.DoSetDoneSafe();
		Assert.Equal(1, ArrowsUnder("Singleton/uiManager/match3LvlListButton"));
		Match3LvlListWindowController.Instance.Show();
		Assert.Equal(0, ArrowsUnder(TILE_1));
	}

	[Fact]
	public void HintsShowOnceByTheirRulesAndTheResearchHintStartsItsEducation()
	{
		Play.NewGame();
		PlayersTargetHintManager.ShowHint(Hint.MoveMachine);
		Assert.Equal("LBLY0334", Message);
		CloseMessage();
		PlayersTargetHintManager.ShowHint(Hint.MoveMachine);
		Assert.False(MessageShown);

		PlayersTargetHintManager.ShowHint(Hint.ResearchesIsAivailable);
		Assert.False(MessageShown);
		// The research hint needs level 5 (100 experience), and showing it also starts the CNC
		// research step and locks the info hint button.
		AddExp(100);
		PlayersTargetHintManager.ShowHint(Hint.ResearchesIsAivailable);
		Assert.Equal("LBLY0341", Message);
		Assert.True(PlayersTargetState.TargetIsActive(Type.CNCResearchEdu));
		Assert.True(BotButtonsController.Instance.InfoHintIsLoced);
		CloseMessage();

		// The order info hint waits until the CNC research step is done.
		PlayersTargetHintManager.ShowHint(Hint.OrderInfoWindowHint);
		Assert.False(MessageShown);
		PlayersTargetState.TargetSetDone(Type.CNCResearchEdu);
		PlayersTargetHintManager.ShowHint(Hint.OrderInfoWindowHint);
		Assert.Equal("LBLY0344", Message);
		// Each hint is recorded once, in the order it was first shown.
		Assert.Equal(new[] { Hint.MoveMachine, Hint.ResearchesIsAivailable, Hint.OrderInfoWindowHint }, Data.hintManager.shownList);
	}

	[Fact]
	public void DoneStepNeverStartsAgain()
	{
		Play.NewGame();
		Data.startVersion = 10;
		PlayersTargetState lEmpls = PlayersTargetState.FindOrCreate(Type.EduFactoryEmpls);
		Assert.True(lEmpls.ValidateActivate());
		// The step is marked done without a message, and afterwards neither ValidateActivate nor
		// ActivateTarget brings it back.
		lEmpls.SetDone(false, false);
		Assert.False(lEmpls.ValidateActivate());
		PlayersTargetState.ActivateTarget(Type.EduFactoryEmpls);
		Assert.True(lEmpls.IsDone());
		Assert.False(MessageShown);
	}

	[Fact]
	public void ThrowWhileShowingLeavesTheHintUnshown()
	{
		Play.NewGame();
		MainEngineerMessageWindowController lWindow = MainEngineerMessageWindowController.Instance;
		MEMessagePlayersTargetController lContent = lWindow.playersTargetContent;
		// Without the content object, showing the hint fails inside ShowHintByType: the error is
		// logged and the hint is not recorded, so once the content is back the same hint shows
		// normally.
		lWindow.playersTargetContent = null;
		PlayersTargetHintManager.ShowHint(Hint.MoveMachine);
		Assert.Empty(Data.hintManager.shownList);
		Assert.StartsWith("[Error] PlayersTargetHintManager.ShowHintByType()", Debug.messages[Debug.messages.Count - 1]);

		lWindow.playersTargetContent = lContent;
		PlayersTargetHintManager.ShowHint(Hint.MoveMachine);
		Assert.Equal("LBLY0334", Message);
	}
}
