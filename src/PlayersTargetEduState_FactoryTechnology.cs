/*
 * Runs the factory-technology tutorial step, which becomes eligible once the machine-improvement
 * step is done. It shows no start text, only a completion text. Activation closes all windows,
 * sets the technology unlock flag and refreshes the view, while completion sets the technology
 * tutorial flag. For returning players, closing the completion message hands over to the
 * order-profit step.
 */
using UnityEngine;
using System;
[Serializable]
public class PlayersTargetEduState_FactoryTechnology : PlayersTargetEduState_V11
{
	//обучающие задания


	//конструктор класса
	public PlayersTargetEduState_FactoryTechnology(string _itemId) : base(_itemId)
	{
		type=TargetType.EduFactoryTechnology;
	}


	//ActivateTxt()
	public override string ActivateTxt()
    {
		return string.Empty;
    }
	//CompleteTxt()
	public override string  CompleteTxt()
    {
		return LangManager.Translate("LBLY0324");
	}
	//ValidateActivate()
	public override bool ValidateActivate()
    {
		return TargetIsDone(TargetType.EduMachineImprove) && !IsDone();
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
			Singleton.Instance.gameDataManager.isFactoryTechnologyEduDone=true;
		}
	}
	
	//Activate()
	public override void Activate(bool _activateOtherIfEmpty = true)
    {
		UIManager.CloseAllWindows();
		base.Activate(_activateOtherIfEmpty);


		if(Singleton.Instance.IsGameDataManagerNotNull())
        {
			Singleton.Instance.gameDataManager.isFactoryTechnologyUnlocked=true;
        }

        // This runs after the unlock flag is set, so the view is built with the technology already
        // unlocked.
        InitView();
	}

	//CloseMessageAction()
	public override void CloseMessageAction()
    {
		base.CloseMessageAction();

        //если задания выполнены и это не первая игра
        if(status==TargetStatus.Done  && !IsNewPlayer)
        {
			ActivateTarget(TargetType.OrderProfitEdu);
		}
    }
}
