using System;

/// <summary>
/// An education target of the chain that came with version 11.
/// </summary>
[Serializable]
public class PlayersTargetEduState_V11 : PlayersTargetEduState
{
	public const int NEW_PLAYER_VERSION_11 = 11;

	public PlayersTargetEduState_V11(string _itemId) : base(_itemId)
	{
	}

	/// <summary>
	/// A player who began with version 11 or later.
	/// </summary>
	protected bool IsNewPlayer
	{
		get { return Singleton.Instance.gameDataManager.startVersion >= NEW_PLAYER_VERSION_11; }
	}
}
