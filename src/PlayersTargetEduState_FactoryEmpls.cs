/*
 * Runs the factory-employees tutorial step. It decides when the step may start and supplies its
 * start and finish texts. It also writes its unlock and completion into flags on the game data
 * manager. New players reach it only through order progress, while returning players may start it
 * at once. For returning players, closing the completion message leads straight into the
 * factory-fame step.
 */
using UnityEngine;
using System;
[Serializable]
public class PlayersTargetEduState_FactoryEmpls : PlayersTargetEduState_V11
{
	//обучающие задания



	//конструктор класса
	public PlayersTargetEduState_FactoryEmpls(string _itemId) : base(_itemId)
	{
		type=TargetType.EduFactoryEmpls;
	}


	//ActivateTxt()
	public override string ActivateTxt()
    {
		string result=string.Empty;

		if(IsNewPlayer)
        {
			result=LangManager.Translate("LBLY0321");
        }
        else
        {
			result=LangManager.Translate("LBLY0322");
		}

        return result;
    }
	//CompleteTxt()
	public override string  CompleteTxt()
    {
		return LangManager.Translate("LBLY0323");
	}
	//ValidateActivate()
	public override bool ValidateActivate()
    {
		bool result=false;
		

		if(IsNewPlayer)
        {
			if(Singleton.Instance.IsGameDataManagerNotNull())
            {
				// A new player needs at least one finished order and level 2 or higher, and the
				// step waits while a level-up is in progress.
				result=Singleton.Instance.gameDataManager.doneOrderCounter>0 && Singleton.Instance.gameDataManager.playerState.Lvl>=2 && !Singleton.isLvlUpTime;
			}
        }
        else
        {
			result = true;
		}

		// Both branches are vetoed once the step is done, so validation fails for a finished step.
		result=result && !IsDone();

		return result;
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
			Singleton.Instance.gameDataManager.isFactoryEmplsEduDone=true;
		}

        if(IsNewPlayer)
        {
			PlayersTargetHintManager.ShowHint(PlayersTargetHintManager.HintType.TakeOwnOrder);
		}
    }

	//Activate()
	public override void Activate(bool _activateOtherIfEmpty = true)
    {
		base.Activate(_activateOtherIfEmpty);


		if(Singleton.Instance.IsGameDataManagerNotNull())
        {
			Singleton.Instance.gameDataManager.isFactoryEmplsUnlocked=true;
        }
	}
	//CloseMessageAction()
	public override void CloseMessageAction()
    {
		base.CloseMessageAction();

        //если задания выполнены и это не первая игра
        if(status==TargetStatus.Done && !IsNewPlayer)
        {
			ActivateTarget(TargetType.EduFactoryFame);
		}
    }
}
