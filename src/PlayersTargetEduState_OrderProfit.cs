/*
 * Runs the order-profit tutorial step as a one-shot message: activating it marks it done at once.
 * It is eligible only during order-taking time, after the factory-technology step, at player level
 * 4 or higher, and while not yet done.
 */
using UnityEngine;
using System;
[Serializable]
public class PlayersTargetEduState_OrderProfit : PlayersTargetEduState_V11
{
	//обучающие задания


	//конструктор класса
	public PlayersTargetEduState_OrderProfit(string _itemId) : base(_itemId)
	{
		type=TargetType.OrderProfitEdu;
	}


	//ActivateTxt()
	public override string ActivateTxt()
    {
		return LangManager.Translate("LBLY0331");
	}
	//ValidateActivate()
	public override bool ValidateActivate()
    {
		return Singleton.isTakeOrderTime && TargetIsDone(TargetType.EduFactoryTechnology) &&  Singleton.Instance.IsGameDataManagerNotNull() && Singleton.Instance.gameDataManager.playerState.Lvl>=4 &&  !IsDone();
	}
	//ValidateDone()
	public override bool ValidateDone()
    {

		return false;
	}

	//InitView()
	public override void InitView()
    {

	}

	//Activate()
	public override void Activate(bool _activateOtherIfEmpty = true)
    {
		base.Activate(_activateOtherIfEmpty);

		// Completing straight away passes false both for the completion message and for the
		// activate-if-empty option.
		SetDone(false,false);
	}

	//ProcessThis
	public static void ProcessThis()
    {
		PlayersTargetState target = PlayersTargetState.FindOrCreate(PlayersTargetState.TargetType.OrderProfitEdu);
        if (target != null)
        {
            if (!target.IsDone() && target.ValidateActivate())
			{
				target.Activate(false);
				
			}

		}
	}
}
