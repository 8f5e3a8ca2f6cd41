/*
 * Runs the match-3 tutorial step on the older education base, choosing its start text by the V17
 * new-player flag. It never passes its own start check, reports itself done whenever asked, and
 * has no completion text. Activation and completion both rebuild the view, which removes the guide
 * arrows on the match-3 level-list button. Completion also sets the match-3 tutorial flag that
 * DoSetDoneSafe checks.
 */
using UnityEngine;
using System;
[Serializable]
public class PlayersTargetEduState_TimeToPlayMatch3 : PlayersTargetEduState
{
	//обучающие задания
	//конструктор класса
	public PlayersTargetEduState_TimeToPlayMatch3(string _itemId) : base(_itemId)
	{
		type=TargetType.TimeToPlayMatch3;
	}


	//ActivateTxt()
	public override string ActivateTxt()
    {
		string result=string.Empty;

		if (IsNewPlayerV17)
		{
			result=LangManager.Translate("LBLM0026");
		}
        else
        {
			result=LangManager.Translate("LBLM0027");
		}

        return result;
    }
	//CompleteTxt()
	public override string  CompleteTxt()
    {
		
		return string.Empty;
	}

	//SetDone()
	public override void SetDone(bool _showMessage=true,bool _activateIfEmpty = true)
    {
		base.SetDone(_showMessage,_activateIfEmpty);

		if(Singleton.Instance.IsGameDataManagerNotNull())
        {
			Singleton.Instance.gameDataManager.isMatch3EduDone=true;
		}
		InitView();
	}

	//ValidateActivate()
	public override bool ValidateActivate()
    {
		return false;
    }
	//ActivateIfReady()
	public static void ActivateIfReady()
    {
	}
	//Activate()
	public override void Activate(bool _activateOtherIfEmpty = true)
    {
		base.Activate(_activateOtherIfEmpty);
		InitView();
	}
	//ValidateDone()
	public override bool ValidateDone()
    {

		return true;
	}

	//InitView
	public override void InitView()
    {
		base.InitView();


		//скрытие стрелочек
		UIArrowController[] arrows = Resources.FindObjectsOfTypeAll<UIArrowController>();
		foreach (UIArrowController ar in arrows)
		{
			if (ar.transform.parent == Singleton.Instance.uiManager.match3LvlListButton.transform)
			{
				Singleton.Instance.gameManager.DestroyGOUI(ar.gameObject);
			}
		}

	}

	//DoSetDoneSafe()
	public static void DoSetDoneSafe()
    {
        try
        {
			// Once SetDone has set this flag, later calls do nothing, and no exception leaves this
			// method.
			if(Singleton.Instance.IsGameDataManagerNotNull() && !Singleton.Instance.gameDataManager.isMatch3EduDone)
            {
				TargetSetDoneSafe(TargetType.TimeToPlayMatch3);
			}
		}
        catch
        {

        }
      
    }
}
