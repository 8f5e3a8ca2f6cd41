using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A target for the player, such as an education step: it is activated with a message, done with
/// another, and kept in the game data's target list, one for each type.
/// </summary>
[Serializable]
public class PlayersTargetState : SceneObjectState
{
	public enum TargetType
	{
		EduFactoryEmpls,
		EduFactoryFame,
		EduMachineImprove,
		EduFactoryTechnology,
		OrderProfitEdu,
		ReliabilityEdu,
		TimeToPlayMatch3,
		EduTakeOrder,
		CNCResearchEdu
	}

	public enum TargetStatus
	{
		New,
		NotActive,
		Active,
		Done
	}

	public enum TargetKind
	{
		Common,
		Education
	}

	public enum MessageType
	{
		Activate,
		Complete
	}

	protected TargetType type;
	protected TargetStatus status = TargetStatus.New;
	protected TargetKind kind = TargetKind.Common;

	public PlayersTargetState(string _itemId) : base(_itemId)
	{
	}

	public TargetStatus Status
	{
		get { return status; }
	}

	public bool IsActive()
	{
		return status == TargetStatus.Active;
	}

	public bool IsDone()
	{
		return status == TargetStatus.Done;
	}

	#region TEXTS
	// A type without a class of its own has no text, so its activation shows no message
	public virtual string ActivateTxt()
	{
		return string.Empty;
	}

	public virtual string CompleteTxt()
	{
		return string.Empty;
	}

	public virtual string DescriptionTxt()
	{
		return ActivateTxt();
	}

	public virtual string OkButtonText()
	{
		return LangManager.Translate("LBLY0313");
	}

	public virtual int PlayersLvl()
	{
		return 0;
	}

	public virtual int ProfitValue()
	{
		return 0;
	}

	/// <summary>
	/// The activate or complete text, with the profit on a line of its own when asked and there is
	/// one.
	/// </summary>
	public virtual string GetMessageByType(MessageType _messageType, bool _withProfitTex = false)
	{
		string lText = _messageType == MessageType.Activate ? ActivateTxt() : CompleteTxt();
		if (_withProfitTex && ProfitValue() > 0)
		{
			lText += "\n+" + Singleton.Int2Str(ProfitValue());
		}
		return lText;
	}
	#endregion

	public virtual bool ValidateActivate()
	{
		return false;
	}

	public virtual bool ValidateDone()
	{
		return false;
	}

	/// <summary>
	/// Education is active while an education target is.
	/// </summary>
	public virtual void InitView()
	{
		Singleton.Instance.gameDataManager.educationIsActive = Targets.Exists(x => x.kind == TargetKind.Education && x.IsActive());
	}

	/// <summary>
	/// Starts the target and shows its activate message, when it has a text.
	/// </summary>
	public virtual void Activate(bool _activateOtherIfEmpty = true)
	{
		status = TargetStatus.Active;
		InitView();
		if (!string.IsNullOrEmpty(ActivateTxt()))
		{
			MainEngineerMessageWindowController.Instance.ShowMessage(this, MessageType.Activate);
		}
	}

	/// <summary>
	/// Marks the target done and shows its complete message, when asked and it has a text; the
	/// next ready target starts when that message closes, or at once when there is none and it is
	/// asked for.
	/// </summary>
	public virtual void SetDone(bool _showMessage = true, bool _activateIfEmpty = true)
	{
		status = TargetStatus.Done;
		InitView();
		if (_showMessage && !string.IsNullOrEmpty(CompleteTxt()))
		{
			MainEngineerMessageWindowController.Instance.ShowMessage(this, MessageType.Complete);
		}
		else if (_activateIfEmpty)
		{
			ActivateReadyTarget();
		}
	}

	/// <summary>
	/// Runs when the target's message closes: a done target's message starts the next ready one.
	/// </summary>
	public virtual void CloseMessageAction()
	{
		InitView();
		if (IsDone())
		{
			ActivateReadyTarget();
		}
	}

	#region STATIC_METHODS
	protected static List<PlayersTargetState> Targets
	{
		get { return Singleton.Instance.gameDataManager.targetList; }
	}

	// While no target is active, the first type whose target is ready starts
	protected static void ActivateReadyTarget()
	{
		if (Targets.Exists(x => x.IsActive()))
		{
			return;
		}
		foreach (TargetType lType in Enum.GetValues(typeof(TargetType)))
		{
			PlayersTargetState lTarget = FindOrCreate(lType);
			if (!lTarget.IsDone() && lTarget.ValidateActivate())
			{
				lTarget.Activate();
				return;
			}
		}
	}

	protected static PlayersTargetState Find(TargetType _type)
	{
		return Targets.Find(x => x.type == _type);
	}

	public static bool TargetIsActive(TargetType _type)
	{
		PlayersTargetState lTarget = Find(_type);
		return lTarget != null && lTarget.IsActive();
	}

	public static bool TargetIsDone(TargetType _type)
	{
		PlayersTargetState lTarget = Find(_type);
		return lTarget != null && lTarget.IsDone();
	}

	public static void TargetSetDone(TargetType _type)
	{
		PlayersTargetState lTarget = Find(_type);
		if (lTarget != null)
		{
			lTarget.SetDone();
		}
	}

	/// <summary>
	/// Sets the target done, making it first if need be; a failure is logged, not thrown.
	/// </summary>
	protected static void TargetSetDoneSafe(TargetType _type)
	{
		try
		{
			PlayersTargetState lTarget = FindOrCreate(_type);
			if (!lTarget.IsDone())
			{
				lTarget.SetDone();
			}
		}
		catch (Exception e)
		{
			Debug.LogError(string.Format("PlayersTargetState.TargetSetDoneSafe() | {0}", e.Message));
		}
	}

	public static void ActivateTarget(TargetType _type)
	{
		PlayersTargetState lTarget = FindOrCreate(_type);
		if (!lTarget.IsDone() && !lTarget.IsActive())
		{
			lTarget.Activate();
		}
	}

	/// <summary>
	/// The target of that type; a missing one is made, of its own class where it has one.
	/// </summary>
	public static PlayersTargetState FindOrCreate(TargetType _type)
	{
		PlayersTargetState lTarget = Find(_type);
		if (lTarget == null)
		{
			string lId = _type.ToString();
			switch (_type)
			{
				case TargetType.EduFactoryEmpls:
					lTarget = new PlayersTargetEduState_FactoryEmpls(lId);
					break;
				case TargetType.EduFactoryFame:
					lTarget = new PlayersTargetEduState_FactoryFame(lId);
					break;
				case TargetType.EduFactoryTechnology:
					lTarget = new PlayersTargetEduState_FactoryTechnology(lId);
					break;
				case TargetType.OrderProfitEdu:
					lTarget = new PlayersTargetEduState_OrderProfit(lId);
					break;
				case TargetType.ReliabilityEdu:
					lTarget = new PlayersTargetEduState_Reliability(lId);
					break;
				case TargetType.TimeToPlayMatch3:
					lTarget = new PlayersTargetEduState_TimeToPlayMatch3(lId);
					break;
				default:
					lTarget = new PlayersTargetEduState(lId);
					lTarget.type = _type;
					break;
			}
			Targets.Add(lTarget);
		}
		return lTarget;
	}
	#endregion
}
