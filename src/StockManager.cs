/*
 * Exposes the offer values of the settings file as properties; the stock offer's time left and
 * purchases left are worked out on each call.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The offers of the settings file: the gift advert, the price factors, the match-3 prices and the
/// stock offer with its end time and purchase limit.
/// </summary>
public class StockManager
{
	public const string PREFS_KEY_STOCK_PURCH_COUNTER = "StockPurchCounter";

	private static StockManager instance;
	public static StockManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new StockManager();
			}
			return instance;
		}
	}

	protected StockManager()
	{
		// The offers are read once, on first use of Instance; a missing key or an unparsable value
		// throws here, and StockEndTime is parsed with the invariant culture.
		GiftAdvertId = int.Parse(Singleton.Setting("GiftAdvertId"));
		// Only the exact value "1" turns going to the URL on.
		GiftAdvertGoToURL = Singleton.Setting("GiftAdvertGoToURL") == "1";
		ImproveMachinePriceRubFactor = Singleton.SettingFloat("ImproveMachinePriceRubFactor");
		ImproveMachinePriceGoldFactor = Singleton.SettingFloat("ImproveMachinePriceGoldFactor");
		CrystalCurrencyRate = Singleton.SettingFloat("CrystalCurrencyRate");
		Match3LoopLimitFactor = Singleton.SettingFloat("Match3LoopLimitFactor");
		Match3PriceContinueGame = int.Parse(Singleton.Setting("Match3PriceContinueGame"));
		StockProductId = Singleton.Setting("StockProductId");
		StockOldPriceProductId = Singleton.Setting("StockOldPriceProductId");
		StockEndTime = DateTime.Parse(Singleton.Setting("StockEndTime"), CultureInfo.InvariantCulture);
		StockPurchaseLimit = int.Parse(Singleton.Setting("StockPurchaseLimit"));
	}

	public int GiftAdvertId { get; set; }
	public bool GiftAdvertGoToURL { get; set; }
	public float ImproveMachinePriceRubFactor { get; private set; }
	public float ImproveMachinePriceGoldFactor { get; private set; }
	public float CrystalCurrencyRate { get; private set; }
	public float Match3LoopLimitFactor { get; private set; }
	public int Match3PriceContinueGame { get; private set; }
	public string StockProductId { get; private set; }
	public string StockOldPriceProductId { get; private set; }
	public DateTime StockEndTime { get; set; }
	public int StockPurchaseLimit { get; private set; }

	public bool StockEnabled
	{
		// The offer lasts until the local time reaches StockEndTime.
		get { return Singleton.CurrentDateTime < StockEndTime; }
	}

	public string GetTimeStateStr()
	{
		// Clamped at 0, so an ended offer shows "00:00:00" instead of a negative time; hours are
		// not split into days.
		return UIManager.Int2TimeStrWithNoDays(Math.Max(0, (int)(StockEndTime - Singleton.CurrentDateTime).TotalSeconds));
	}

	public string GetPurchCounterStr()
	{
		// Purchases left are the limit minus the PlayerPrefs counter, which reads 0 when unset,
		// e.g. limit 3 with 1 bought gives "2".
		return Singleton.Int2Str(StockPurchaseLimit - PlayerPrefs.GetInt(PREFS_KEY_STOCK_PURCH_COUNTER));
	}
}
