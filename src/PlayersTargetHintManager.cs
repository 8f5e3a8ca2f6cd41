/*
 * Shows one-time tutorial hints through the main engineer message window. ShowHint reaches the
 * hint manager held by the game data manager. ShowHintByType skips any type already in shownList
 * or refused by CanShowHint. It then wraps the localized text from GetHintText in a throwaway
 * PlayersTargetHintState, shows it and records the type. PlayersTargetHintState only carries that
 * text and an OK button label, with no reward, level, or start and done rules.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
[Serializable]
public class PlayersTargetHintManager
{
	//***********************************************************************************
	//Вся механика подсказок

    //перечисление видов подсказок
    public enum HintType
    {
        [EnumDisplayTxtAttribute("LBLY0036")]
        SelectMachines4Order,
        [EnumDisplayTxtAttribute("LBLY0037")]
        MoveMachine,
        [EnumDisplayTxtAttribute("LBLY0038")]
        MachineBoxIsFull,
        [EnumDisplayTxtAttribute("LBLY0039")]
        FirstOrderIsTaken,
        [EnumDisplayTxtAttribute("LBLY0040")]
        FirstOrderIsDone,
        [EnumDisplayTxtAttribute("LBLY0041")]
        EmplListWindowInfo,
        [EnumDisplayTxtAttribute("LBLY0042")]
        NeedPaySalary,
        [EnumDisplayTxtAttribute("LBLY0043")]
        HintPaySalaryEngineers,
        [EnumDisplayTxtAttribute("LBLY0044")]
        ResearchesIsAivailable,
        [EnumDisplayTxtAttribute("LBLY0045")]
        MachineIsBroken,
        [EnumDisplayTxtAttribute("LBLY0046")]
        MachineIsFullDegradation,
        [EnumDisplayTxtAttribute("LBLY0047")]
        OrderInfoWindowHint,
        [EnumDisplayTxtAttribute("LBLY0048")]
        SaleMaterialToClearStore,
        [EnumDisplayTxtAttribute("LBLY0049")]
        TakeOwnOrder,
    }

	/// <summary>
	/// Holds the types already shown. A type is added only after its message is displayed, and the
	/// Contains check on this list stops it from showing again.
	/// </summary>
	public List<HintType> shownList = new List<HintType>();

	//конструктор класса
	public PlayersTargetHintManager()
    {

	}

	//GetHintText()
	public static string GetHintText(HintType _hintType)
    {
		// Each of the fourteen hint types has its own case; a value outside the enum falls through
		// and yields an empty string.
		string result = string.Empty;

		switch (_hintType)
		{
			case HintType.SelectMachines4Order:
				{
					result = LangManager.Translate("LBLY0333");
					break;
				}
			case HintType.MoveMachine:
				{
					result = LangManager.Translate("LBLY0334");

					break;
				}
			case HintType.MachineBoxIsFull:
				{
					result = LangManager.Translate("LBLY0335");

					break;
				}
			case HintType.FirstOrderIsTaken:
				{
					result = LangManager.Translate("LBLY0336");

					break;
				}
			case HintType.FirstOrderIsDone:
				{
					result = LangManager.Translate("LBLY0337");
	
					break;
				}
			case HintType.EmplListWindowInfo:
				{
					result = LangManager.Translate("LBLY0338");

					break;
				}
			case HintType.NeedPaySalary:
				{
					result = LangManager.Translate("LBLY0339");

					break;
				}
			case HintType.HintPaySalaryEngineers:
				{
					result = LangManager.Translate("LBLY0340");
					
					break;
				}
			case HintType.ResearchesIsAivailable:
				{
					result = LangManager.Translate("LBLY0341");
				
					break;
				}
			case HintType.MachineIsBroken:
				{
					result = LangManager.Translate("LBLY0342");

					break;
				}
			case HintType.MachineIsFullDegradation:
				{
					result = LangManager.Translate("LBLY0343");

					break;
				}
			case HintType.OrderInfoWindowHint:
				{
					result = LangManager.Translate("LBLY0344");
					
					break;
				}
			case HintType.SaleMaterialToClearStore:
				{
					result = LangManager.Translate("LBLY0345");

					break;
				}
			case HintType.TakeOwnOrder:
				{
					result = LangManager.Translate("LBLY0346");

					break;
				}
		}

		return result;
    }

	//CanShowHint()
	public static bool CanShowHint(HintType _hintType)
    {
		// Hints not listed below may always be shown. The research hint needs player level 5 or
		// higher, and the order-info hint is held back while education is active.
		bool result = true;

		switch (_hintType)
		{
			case HintType.ResearchesIsAivailable:
				{
					result =  Singleton.Instance.gameDataManager.playerState.Lvl>=5;
					break;
				}
			case HintType.OrderInfoWindowHint:
				{

					result =  !Singleton.Instance.gameDataManager.educationIsActive;
					break;
				}

		}

		return result;
	}

	//ConstructHintState()
	protected PlayersTargetState ConstructHintState(HintType _hintType)
    {
		// Only the message text is filled in; the state is not registered through FindOrCreate
		// here and serves just this one message.
		PlayersTargetHintState result=new PlayersTargetHintState(string.Empty);

		result.messageText=GetHintText(_hintType);



		return result;
    }

	//ShowHintByType()
	protected void ShowHintByType(HintType _hintType)
    {
        try
        {
			if(!shownList.Contains(_hintType) && CanShowHint(_hintType))
            {
				MainEngineerMessageWindowController.Instance.ShowMessage(ConstructHintState(_hintType), PlayersTargetState.MessageType.Activate);
				// The type is recorded only after ShowMessage returns, so if showing throws, the
				// catch logs it and the hint can be offered again on a later call.
				shownList.Add(_hintType);


				// The research hint also starts the CNC research tutorial, but only if that target
				// is still New or NotActive, and then sets InfoHintIsLoced on
				// BotButtonsController.
				if(_hintType== HintType.ResearchesIsAivailable)
                {
					PlayersTargetState target = PlayersTargetState.FindOrCreate(PlayersTargetState.TargetType.CNCResearchEdu);
					if(target!=null)
                    {
                        if (target.Status == PlayersTargetState.TargetStatus.New || target.Status == PlayersTargetState.TargetStatus.NotActive)
						{
							PlayersTargetState.ActivateTarget(PlayersTargetState.TargetType.CNCResearchEdu);
							BotButtonsController.Instance.InfoHintIsLoced=true;

						}
					}
				}

			}
		}
		catch
        {
			Debug.LogError("PlayersTargetHintManager.ShowHintByType() Ошибка отображения подсказки");
        }
      

	}

	//ShowHint
	public static void ShowHint(HintType _hintType)
    {
		// Relies on the hintManager instance held by the game data manager, whose shownList tracks
		// what has already been shown.
		Singleton.Instance.gameDataManager.hintManager.ShowHintByType(_hintType);
	}
}
[Serializable]
public class PlayersTargetHintState : PlayersTargetState
{
	public string  messageText;


	//конструктор класса
	public PlayersTargetHintState(string _itemId) : base(_itemId)
	{
		// Marked as an education target; the overrides below give it no description, level or
		// reward, and both its start and done checks return false.
		kind = TargetKind.Education;
	}


	//DescriptionTxt()
	public override string DescriptionTxt()
    {

		return string.Empty;

	}


	//PlayersLvl()
	public override int PlayersLvl()
    {

        return 0;
	}
	//CompleteTxt()
	public override string  CompleteTxt()
    {
		return  string.Empty;
	}
	//ValidateDone()
	public override bool ValidateDone()
    {

		return false;
	}
	//ValidateActivate()
	public override bool ValidateActivate()
    {
		return false;
	}
	//ProfitValue()
	public override int  ProfitValue()
    {
		return 0;
    }

    //ActivateTxt()
    public override string ActivateTxt()
	{
		
		// Both this and GetMessageByType return the same stored text whatever the message type, so
		// the window shows the hint text for any request.
		return messageText;
	}

	//OkButtonText()
	public override string  OkButtonText()
    {

		return LangManager.Translate("LBLY0313");
	}
	//GetMessageByType()
	public override string GetMessageByType(MessageType _messageType, bool _withProfitTex=false)
    {

		return messageText;
	}
}
