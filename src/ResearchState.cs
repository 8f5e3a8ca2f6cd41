using System;
using UnityEngine;

/// <summary>
/// A research under way: started, it runs its total time in game time, then it is finished.
/// </summary>
[Serializable]
public class ResearchState : SceneObjectState
{
	public enum Status
	{
		None,
		Started,
		Finished
	}

	protected bool started;
	protected float startTime;
	protected float totalTime;

	public ResearchState(ResearchDescription _research, float _totalTime) : base(_research.ItemId)
	{
		itemDescription = _research;
		totalTime = _totalTime;
	}

	public void StartResearch()
	{
		started = true;
		startTime = Time.time;
		// A research started ends the research tutorial, and with it the info hint button's lock
		if (PlayersTargetState.TargetIsActive(PlayersTargetState.TargetType.CNCResearchEdu))
		{
			BotButtonsController.Instance.InfoHintIsLoced = false;
			PlayersTargetState.TargetSetDone(PlayersTargetState.TargetType.CNCResearchEdu);
		}
	}

	public Status CurrentStatus
	{
		get
		{
			if (!started)
			{
				return Status.None;
			}
			return ProcessedTime < totalTime ? Status.Started : Status.Finished;
		}
	}

	public float ProcessedTime
	{
		get { return started ? Math.Min(Time.time - startTime, totalTime) : 0f; }
	}

	public float TotalTime
	{
		get { return totalTime; }
	}

	/// <summary>
	/// The seconds left, rounded up.
	/// </summary>
	public int GetProcessedTime4WindowTile()
	{
		return Mathf.CeilToInt(totalTime - ProcessedTime);
	}
}
