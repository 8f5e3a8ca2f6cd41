/*
 * Runs the factory-fame tutorial step, which may start only after the factory-employees step is
 * done and outside level-up time. Activation closes every open window, runs base activation and
 * sets the fame unlock flag. Completion sets the fame tutorial flag, which ActivateIfReady checks
 * first. For returning players, closing the completion message moves on to the machine-improvement
 * step.
 */
using UnityEngine;
using System;
[Serializable]
public class PlayersTargetEduState_FactoryFame : PlayersTargetEduState_V11
{
	//обучающие задания


	//конструктор класса
	public PlayersTargetEduState_FactoryFame(string _itemId) : base(_itemId)
	{
		type=TargetType.EduFactoryFame;
	}


	//ActivateTxt()
	public override string ActivateTxt()
    {
		string result=string.Empty;

		if(IsNewPlayer)
		{
			result = LangManager.Translate("LBLY0325");
		}
        else
        {
			result = LangManager.Translate("LBLY0326");

		}

		return result;
    }
	//CompleteTxt()
	public override string  CompleteTxt()
    {
		string result= LangManager.Translate("LBLY0327");

		// Returning players get a different completion text from the default one.
		if(!IsNewPlayer)
		{
			result = LangManager.Translate("LBLY0328");
		}

		return result;
	}
	//ValidateActivate()
	public override bool ValidateActivate()
    {
		return TargetIsDone(TargetType.EduFactoryEmpls) && !Singleton.isLvlUpTime && !IsDone();
    }
	//ValidateDone()
	public override bool ValidateDone()
    {

		return false;
	}

	//SetDone()
	public override void SetDone(bool _showMessage=true, bool _activateIfEmpty = true)
    {
		base.SetDone(_showMessage,_activateIfEmpty);

		if(Singleton.Instance.IsGameDataManagerNotNull())
        {
			Singleton.Instance.gameDataManager.isFactoryFameEduDone=true;
		}
    }

    //Activate()
    public override void Activate(bool _activateOtherIfEmpty = true)
    {
		UIManager.CloseAllWindows();
		base.Activate(_activateOtherIfEmpty);


		if(Singleton.Instance.IsGameDataManagerNotNull())
        {
			Singleton.Instance.gameDataManager.isFactoryFameUnlocked=true;
        }
	}

	//ActivateIfReady()
	public static void ActivateIfReady()
    {
		// The stored done flag lets this return early without looking up the target. Otherwise the
		// target is fetched or created, and it is activated only if it is neither done nor already
		// active and its own start rules pass.
		if(Singleton.Instance.IsGameDataManagerNotNull() && !Singleton.Instance.gameDataManager.isFactoryFameEduDone)
        {
			PlayersTargetState target = PlayersTargetState.FindOrCreate(PlayersTargetState.TargetType.EduFactoryFame);

			if (!target.IsDone() && !target.IsActive() && target.ValidateActivate())
			{
				target.Activate();
			}
		}
	}

	//CloseMessageAction()
	public override void CloseMessageAction()
    {
		base.CloseMessageAction();

        //если задания выполнены и это не первая игра
        if(status==TargetStatus.Done && !IsNewPlayer)
        {
			ActivateTarget(TargetType.EduMachineImprove);
		}
    }
}
