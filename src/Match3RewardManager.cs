/// <summary>
/// The roubles won in the match-3 game: the settings' reward per star of the last won level.
/// </summary>
public class Match3RewardManager
{
	protected int lastReward;
	protected bool advertRewarded;	//Награда за рекламу уже выдана

	private static Match3RewardManager instance;
	public static Match3RewardManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new Match3RewardManager();
			}
			return instance;
		}
	}

	public int LastReward
	{
		get { return lastReward; }
	}

	/// <summary>
	/// The reward with what the advert paid, e.g. 200 becomes 400 after the advert.
	/// </summary>
	public int FullReward()
	{
		return advertRewarded ? lastReward * 2 : lastReward;
	}

	public void RewardPlayer(int _stars)
	{
		lastReward = _stars * int.Parse(Singleton.Setting("Match3RewardPerStar"));
		advertRewarded = false;
		Singleton.Instance.gameDataManager.playerState.CommitBuyTrans(Singleton.Currency.RUB, lastReward, 0, false);
	}

	public void RewardPlayerAdvert()
	{
		advertRewarded = true;
		Singleton.Instance.gameDataManager.playerState.CommitBuyTrans(Singleton.Currency.RUB, lastReward, 0, false);
	}
}
