using System;

/// <summary>
/// Hiring and paying the factory's people.
/// </summary>
public class HRManager
{
	/// <summary>
	/// The next daily payout, at the settings' SalaryHour.
	/// </summary>
	public static DateTime GetNextSalaryTime(DateTime _now)
	{
		DateTime lNext = _now.Date.AddHours(int.Parse(Singleton.Setting("SalaryHour")));
		return lNext > _now ? lNext : lNext.AddDays(1);
	}

	/// <summary>
	/// The worker joins the current workshop; with the advance, the pay up to the next payout is paid
	/// at once.
	/// </summary>
	public void RecruitMan(ManDescription _man, bool _overrideLimit, bool _advancePayment)
	{
		if (_advancePayment)
		{
			Singleton.Instance.gameDataManager.playerState.CommitBuyTrans(_man.salaryCurrency, -_man.AdvanceSalary(), (int)_man.lvlUpExp, true);
		}
		Singleton.Instance.workshopState.workersInsideList.Add(new ManState(_man));
	}
}
