/*
 * Runs the reliability tutorial step, whose own start check always refuses; instead a count of
 * calls to ActivateIfReady triggers it. Activating it completes it immediately, with no completion
 * message.
 */
using UnityEngine;
using System;
[Serializable]
public class PlayersTargetEduState_Reliability : PlayersTargetEduState_V11
{
	//обучающие задания
	public int repairCounter;

	//конструктор класса
	public PlayersTargetEduState_Reliability(string _itemId) : base(_itemId)
	{
		type=TargetType.ReliabilityEdu;
	}


	//ActivateTxt()
	public override string ActivateTxt()
    {
		return LangManager.Translate("LBLY0332");
	}
	//ValidateActivate()
	public override bool ValidateActivate()
    {
		return false;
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

		SetDone(false,false);
	}

	//ActivateIfReady()
	public static void ActivateIfReady()
	{
		PlayersTargetEduState_Reliability target = (PlayersTargetEduState_Reliability)PlayersTargetState.FindOrCreate(PlayersTargetState.TargetType.ReliabilityEdu);
		if (target != null)
		{
            if (!target.IsDone() )
			{
				// Each call adds one while the step is not done. For example, the first two calls
				// leave the counter at 1 and 2, and the third reaches 3 and activates the step.
				target.repairCounter++;
				if (target.repairCounter>=3)
				{
					target.Activate();
				}
			}
		}
	}
}
