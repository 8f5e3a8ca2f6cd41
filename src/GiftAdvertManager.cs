/*
 * Fetches a one-off gift from the server for the current gift-advert id and shows it, and credits
 * any gift saved in PlayerPrefs by an earlier session. ShowGift first credits the saved gift.
 * BuildGiftRequest then stores the id in giftIdGlobal and starts a single polling coroutine. Every
 * DELAY seconds, once the player level reaches START_LVL, the coroutine posts that id. A reply is
 * parsed once: it is shown through GiftAdvertWindowController, or the id is marked read when the
 * reply is empty or "0", and polling is then stopped. Read ids are kept both in PlayerPrefs and in
 * the game data's gotten list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class GiftAdvertManager : MonoBehaviour 
{
	public const int GIFT_ID_NULL = 0;
	public const int DELAY = 30;
	public const int START_LVL = 5;
	public const string GIFT_ID_KEY = "GIFTADKEY_";
	public const char SPLITTER = '|';
	public const string NULL_TXT = "0";
	public const string CURRENCY_COINS_STR = "1";

	public const string PREFS_KYE_LAST_GIFT_ID 	    = "PREFS_KYE_LAST_GIFT_ID";
	public const string PREFS_KYE_LAST_GIFT_CURRENCY= "PREFS_KYE_LAST_GIFT_CURRENCY";
	public const string PREFS_KYE_LAST_GIFT_AMOUNT 	= "PREFS_KYE_LAST_GIFT_AMOUNT";

	protected string giftIdGlobal = string.Empty; 
	protected string giftIdTmp = string.Empty; 
	protected bool giftWasRead = false;
	protected bool isCoroutineStarted = false;
	private Coroutine readServerGiftCoroutine;

	/// <summary>
	/// Lazily finds the first GiftAdvertManager with Resources.FindObjectsOfTypeAll, which also
	/// returns inactive objects. If none exists it returns null, and any exception is logged rather
	/// than thrown.
	/// </summary>
	public static GiftAdvertManager Instance
	{
		get 
		{
			try
			{
				if(instance == null)
				{
					GiftAdvertManager[] instances = Resources.FindObjectsOfTypeAll<GiftAdvertManager>();
					if(instances.Length > 0)
						instance  = instances[0];
				}
			}
			catch(Exception e)
			{
				Debug.LogError(string.Format("GiftAdvertManager.Instance | {0}", e.Message));
			}

			return instance;		
		}
	}
	private static GiftAdvertManager instance;

	public static void ShowGift()
	{
		// Runs before the checks below, so a saved gift is credited even when no new request can
		// be built.
		GetLastGift();
		if(Instance != null && Singleton.Instance.IsGameDataManagerNotNull() && !GiftAdvertWindowController.IsActive())
			Instance.BuildGiftRequest();
	}

	public static void ResetGift()
	{
		if(Instance != null)
			Instance.DoResetGift();
	}


	/// <summary>
	/// Clearing giftWasRead lets a later BuildGiftRequest fetch again. It neither stops a running
	/// poller nor resets isCoroutineStarted.
	/// </summary>
	protected void DoResetGift()
	{
		giftWasRead = false;
		giftIdGlobal = string.Empty; 
		giftIdTmp = string.Empty; 
	}
	
	protected void BuildGiftRequest() 
	{
		try
		{
			if(!giftWasRead && StockManager.Instance != null && StockManager.Instance.GiftAdvertId != GIFT_ID_NULL 
				&& Singleton.Instance.IsGameDataManagerNotNull() && !GiftIdIsRead(StockManager.Instance.GiftAdvertId))
			{
				giftIdGlobal = Singleton.Int2Str(StockManager.Instance.GiftAdvertId); 
				// Guards against a second poller. A repeated call only refreshes giftIdGlobal for
				// the coroutine that is already running.
				if(!isCoroutineStarted)
				{
					isCoroutineStarted = true;
					readServerGiftCoroutine = StartCoroutine(ReadServerGift());
				}
					                     
			}
		}
		catch (Exception e)
		{
			Debug.LogError(string.Format("GiftAdvertManager.BuildNewsIdList() | {0}", e.Message));
		}
	}

	/// <summary>
	/// An id counts as read if either store holds its key. For example, id 42 gives "GIFTADKEY_42".
	/// </summary>
	public static bool GiftIdIsRead(int _id)
	{
		if(PlayerPrefs.HasKey(BuildGiftIdStr(_id))
			|| (Singleton.Instance.IsGameDataManagerNotNull() && Singleton.Instance.gameDataManager.giftAdvertGottenList != null
				&& Singleton.Instance.gameDataManager.giftAdvertGottenList.Contains(BuildGiftIdStr(_id))))
			return true;
		else
			return false;
	}

	/// <summary>
	/// Writes to both stores. The list add does not check whether the key is already present.
	/// </summary>
	public static void SetGiftIdAsRead(int _id)
	{
		PlayerPrefs.SetInt(BuildGiftIdStr(_id), 1);
		if(Singleton.Instance.IsGameDataManagerNotNull() && Singleton.Instance.gameDataManager.giftAdvertGottenList != null)
			Singleton.Instance.gameDataManager.giftAdvertGottenList.Add(BuildGiftIdStr(_id));

	}

	public static string BuildGiftIdStr(int _id)
	{
		return string.Format("{0}{1}", GIFT_ID_KEY, _id);
	}
		
	/// <summary>
	/// The first check runs at once, then one every DELAY seconds, until ParseGift stops the
	/// coroutine. While a request is in flight giftIdGlobal is empty, so polls skip it instead of
	/// sending it again.
	/// </summary>
	private IEnumerator<WaitForSeconds> ReadServerGift()
	{
		while(true)
		{
			if(!string.IsNullOrEmpty(giftIdGlobal) && Singleton.Instance.IsGameDataManagerNotNull() 
				&& Singleton.Instance.gameDataManager.playerState.Lvl >= START_LVL)
			{
				RequestGift();
			}

			yield return new WaitForSeconds(DELAY);
		}
	}

	protected void RequestGift()
    {
        StartCoroutine(DoRequestGift());
	}

    private IEnumerator DoRequestGift()
    {
        // Moving the id into giftIdTmp keeps the poller from sending the same request twice.
        giftIdTmp = giftIdGlobal;
        giftIdGlobal = string.Empty;

        WWWForm form = new WWWForm();
        form.AddField("giftId", giftIdTmp);
        form.AddField("giftLang", LangManager.Instance.CurrentLanguage.ToString());

        var www = UnityWebRequest.Post(FraudManager.BuildRequestUrlMain("gift.php"), form);
        yield return www.SendWebRequest();
        if(www.isNetworkError || www.isHttpError)
        {
            // Restores the id so that the next poll retries the request.
            giftIdGlobal = giftIdTmp;
            giftIdTmp = string.Empty;
        }
        else
        {
            giftIdTmp = string.Empty;
            giftIdGlobal = string.Empty;
            if (!giftWasRead)
            {
                giftWasRead = true; // так как сервер может ответить позже, но с тем же запросом
                ParseGift(www.downloadHandler.text);
            }

        }
        www.Dispose();
    }

	protected void ParseGift(string _giftStr) 
	{
		try
		{
			// An empty or "0" reply means there is no gift. Marking the id read makes GiftIdIsRead
			// block any further requests for it.
			if(!string.IsNullOrEmpty(_giftStr) && _giftStr != NULL_TXT)
			{
				string[] giftParams = _giftStr.Split(SPLITTER);
				// The expected reply is "currency|amount|text". For example, "1|100|Hi" becomes
				// Gold, 100, "Hi". Any other field count is ignored, and the id is not marked
				// read, though polling still stops below.
				if(giftParams.Length != 3)
				{ }
				else
				{
					string giftCurrency = giftParams[0];
					string giftAmountStr = giftParams[1];
					string giftAdvertStr = giftParams[2];
					
					Singleton.Currency currency = Singleton.Currency.RUB;
					if(giftCurrency == CURRENCY_COINS_STR)
						currency = Singleton.Currency.Gold;
					
					int amount = 0;
					// If parsing fails, amount stays 0.
					int.TryParse(giftAmountStr, out amount);
					
					GiftAdvertWindowController.Instance.ShowGiftAdvert(StockManager.Instance.GiftAdvertId, currency, amount, giftAdvertStr);
				}
			}
			else
			{
				SetGiftIdAsRead(StockManager.Instance.GiftAdvertId);
			}
			
			// Runs for every reply that reaches ParseGift, so only one successful response ends
			// polling.
			if(readServerGiftCoroutine != null)
			{
				StopCoroutine(readServerGiftCoroutine);
				readServerGiftCoroutine = null;
			}
			isCoroutineStarted = false;
		}
		catch (Exception e)
		{
			Debug.LogError(string.Format("GiftAdvertManager.ShowNews() | {0}", e.Message));
		}
	}

	/// <summary>
	/// Persists a reward so that GetLastGift can credit it on a later ShowGift.
	/// </summary>
	public static void SaveLastGift(int _id, Singleton.Currency _currency, int _amount)
	{
		PlayerPrefs.SetInt(PREFS_KYE_LAST_GIFT_ID, _id);
		PlayerPrefs.SetInt(PREFS_KYE_LAST_GIFT_CURRENCY, (int)_currency);
		PlayerPrefs.SetInt(PREFS_KYE_LAST_GIFT_AMOUNT, _amount);
	}

	public static void ClearLastGift()
	{
		if(PlayerPrefs.HasKey(PREFS_KYE_LAST_GIFT_ID))
			PlayerPrefs.DeleteKey(PREFS_KYE_LAST_GIFT_ID);
		if(PlayerPrefs.HasKey(PREFS_KYE_LAST_GIFT_CURRENCY))
			PlayerPrefs.DeleteKey(PREFS_KYE_LAST_GIFT_CURRENCY);
		if(PlayerPrefs.HasKey(PREFS_KYE_LAST_GIFT_AMOUNT))
			PlayerPrefs.DeleteKey(PREFS_KYE_LAST_GIFT_AMOUNT);
	}

	/// <summary>
	/// Credits the reward at once and reports it with the translated LBLY0460 template.
	/// </summary>
	public void GetCurrentGift(Singleton.Currency _currency, int _amount)
	{
		Singleton.Instance.gameDataManager.playerState.CommitBuyTrans(_currency, _amount, 0, false);
		InfoActionDialogController.Instance().ShowMessage(string.Format(LangManager.Translate("LBLY0460"), _amount, _currency.ToDescription()));
	}

	public static void GetLastGift()
	{
		try
		{
			int lastGiftAmount = 0;
			Singleton.Currency lastGiftCurrency = Singleton.Currency.RUB;
            int lastGiftId = 0;

            if (PlayerPrefs.HasKey(PREFS_KYE_LAST_GIFT_ID))
				lastGiftId = PlayerPrefs.GetInt(PREFS_KYE_LAST_GIFT_ID);
			
			// Credits only when the id is nonzero and both other keys exist. The keys are cleared
			// after the commit so the same gift is not credited twice.
			if(lastGiftId != GIFT_ID_NULL && PlayerPrefs.HasKey(PREFS_KYE_LAST_GIFT_CURRENCY) && PlayerPrefs.HasKey(PREFS_KYE_LAST_GIFT_AMOUNT))
			{
				lastGiftCurrency = (Singleton.Currency)PlayerPrefs.GetInt(PREFS_KYE_LAST_GIFT_CURRENCY);
                lastGiftAmount = PlayerPrefs.GetInt(PREFS_KYE_LAST_GIFT_AMOUNT);
				Singleton.Instance.gameDataManager.playerState.CommitBuyTrans(lastGiftCurrency, lastGiftAmount, 0, false);
				ClearLastGift();
				InfoActionDialogController.Instance().ShowMessage(string.Format(LangManager.Translate("LBLY0460"), lastGiftAmount, lastGiftCurrency.ToDescription()));
			}
				
		}
		catch (Exception e)
		{
			Debug.LogError(string.Format("GiftAdvertManager.GetLastGift() | {0}", e.Message));
		}
	}
}
