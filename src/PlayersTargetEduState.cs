using System;

/// <summary>
/// An education target.
/// </summary>
[Serializable]
public class PlayersTargetEduState : PlayersTargetState
{
	public const int NEW_PLAYER_VERSION_17 = 17;

	public PlayersTargetEduState(string _itemId) : base(_itemId)
	{
		kind = TargetKind.Education;
	}

	/// <summary>
	/// A player who began with version 17 or later.
	/// </summary>
	protected bool IsNewPlayerV17
	{
		get { return Singleton.Instance.gameDataManager.startVersion >= NEW_PLAYER_VERSION_17; }
	}
}
