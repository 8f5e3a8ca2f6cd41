/*
 * Shows rewarded adverts with Unity Ads under one fixed placement and keeps the time of the last
 * advert, taken from Singleton.CurrentDateTime, on one lazily created instance.
 */
using System;
using UnityEngine.Advertisements;

/// <summary>
/// Rewarded adverts.
/// </summary>
public class AdvertManager
{
	public const string REWARDED_PLACEMENT_ID = "rewardedVideo";

	public DateTime advertLastTime;	//Время последней рекламы

	private static AdvertManager instance;
	public static AdvertManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new AdvertManager();
			}
			return instance;
		}
	}

	public void ShowRewardedAdvert(Action<ShowResult> _callback, bool _isMatch3Reward)
	{
		Advertisement.Show(REWARDED_PLACEMENT_ID, _callback);
	}

	public void SetAdvertLastTimeCurrent()
	{
		advertLastTime = Singleton.CurrentDateTime;
	}
}
