/// <summary>
/// Offers the player a gift of currency. ShowGiftAdvert fills the texts and stores the gift id,
/// currency and amount. GetGift later reads these fields, so it only works between a show and the
/// next CloseWindow. Depending on a StockManager flag, GetGift either grants the gift in the app or
/// saves it and opens a web page for it. CloseWindow clears the stored id and amount.
/// </summary>
public class GiftAdvertWindowController : WindowController
{
    public UnityEngine.UI.Button closeButton;
    public UnityEngine.UI.Text messageText;
    public UnityEngine.UI.Text goldGiftText;
    public UnityEngine.UI.Text rubGiftText;
    public UnityEngine.UI.Text headerText;

    protected int currentGiftId;
    protected Singleton.Currency currentCurrency;
    protected int currentAmount;



    public static GiftAdvertWindowController Instance
    {
        get
        {
            try
            {
                // An empty search result makes the indexing throw; the error is logged and the
                // previous value, possibly null, is returned.
                if (!instance)
                {
                    instance = UnityEngine.Resources.FindObjectsOfTypeAll<GiftAdvertWindowController>()[0];
                }
            }
            catch (System.Exception lEx)
            {
                UnityEngine.Debug.LogError(string.Format("GiftAdvertWindowController.Instance | {0}", lEx.Message));
            }
            return instance;
        }
    }


    /// <summary>
    /// Does nothing when no window exists. The four-argument overload it calls supplies the default
    /// header.
    /// </summary>
    public static void ShowGiftAdvertStatic(int _giftId, Singleton.Currency _currency, int _amount, string _messageStr)
    {
        if (Instance)
        {
            Instance.ShowGiftAdvert(_giftId, _currency, _amount, _messageStr);
        }
    }

    /// <summary>
    /// Returns false when no window exists. activeSelf reflects only this object's own flag, not
    /// its parents'.
    /// </summary>
    public static bool IsActive()
    {
        bool lResult = false;

        if (Instance)
        {
            lResult = Instance.gameObject.activeSelf;
        }

        return lResult;
    }


    /// <summary>
    /// Stores the gift for GetGift. Gold goes to goldGiftText; every other currency goes to
    /// rubGiftText. Either way the text reads "+", then Int2Str of the amount, then the currency's
    /// description.
    /// </summary>
    public void ShowGiftAdvert(int _giftId, Singleton.Currency _currency, int _amount, string _messageStr, string _header)
    {
        this.messageText.text = _messageStr;
        this.headerText.text = _header;

        this.currentGiftId = _giftId;

        this.currentCurrency = _currency;
        this.currentAmount = _amount;
        if (_currency == Singleton.Currency.Gold)
        {
            this.goldGiftText.gameObject.SetActive(true);
            this.rubGiftText.gameObject.SetActive(false);

            this.goldGiftText.text = string.Format("+{0} {1}", Singleton.Int2Str(_amount), _currency.ToDescription());
        }
        else
        {
            this.goldGiftText.gameObject.SetActive(false);
            this.rubGiftText.gameObject.SetActive(true);

            this.rubGiftText.text = string.Format("+{0} {1}", Singleton.Int2Str(_amount), _currency.ToDescription());
        }

        this.ShowWindow(0);
    }

    public void ShowGiftAdvert(int _giftId, Singleton.Currency _currency, int _amount, string _messageStr)
    {
        // Uses the translated LBLX0100 key as the header.
        this.ShowGiftAdvert(_giftId, _currency, _amount, _messageStr, LangManager.Translate("LBLX0100"));
    }

    protected void SetScale()
    {
        if (!UIManager.IsBigScreen())
        {

            float lBigScale = 1.30f;
            float lSmallScale = 0.75f;
            UnityEngine.Vector3 lBigScaleVector = new UnityEngine.Vector3(lBigScale, lBigScale, lBigScale);
            UnityEngine.Vector3 lSmallScaleVector = new UnityEngine.Vector3(lSmallScale, lSmallScale, lSmallScale);

            this.contentPlace.transform.localScale = lBigScaleVector;

            this.closeButton.transform.localScale = lSmallScaleVector;
        }
    }

    public override void CloseWindow()
    {
        base.CloseWindow();
        // The currency is kept, but the id becomes GIFT_ID_NULL and the amount 0, so any later
        // read of these fields sees an empty gift.
        this.currentGiftId = GiftAdvertManager.GIFT_ID_NULL;
        this.currentAmount = 0;
    }


    public void GetGift()
    {
        // When the flag is off, the gift is marked read and granted in the app before closing.
        // CloseWindow must come after GetCurrentGift because it zeroes the amount.
        if (!StockManager.Instance.GiftAdvertGoToURL)
        {
            GiftAdvertManager.SetGiftIdAsRead(this.currentGiftId);
            GiftAdvertManager.Instance.GetCurrentGift(this.currentCurrency, this.currentAmount);
            CloseWindow();
        }
        else
        {
            // When offline, it shows a message and closes without marking the gift read, so the
            // gift stays unread.
            if (UnityEngine.Application.internetReachability == UnityEngine.NetworkReachability.NotReachable)
            {
                InfoActionDialogController.Instance().ShowMessage(LangManager.Translate("LBLY0448"));
                CloseWindow();
            }
            else
            {
                GiftAdvertManager.SetGiftIdAsRead(this.currentGiftId);
                // The gift is marked read and saved before the application leaves for the browser.
                GiftAdvertManager.SaveLastGift(this.currentGiftId, this.currentCurrency, this.currentAmount);
                // The URL is built before CloseWindow, which would otherwise reset currentGiftId
                // to GIFT_ID_NULL in the query.
                string parametersString = this.BuildGiftURL();
                CloseWindow();
                UnityEngine.Application.OpenURL(parametersString);
            }
        }
    }

    public string BuildGiftURL()
    {
        // The query carries the gift id, the name of the current language's SystemLanguage value,
        // and the device's unique identifier.
        return string.Format("http://gifts.example/getGift.php?id={0}&lang={1}&deviceId={2}", this.currentGiftId, LangManager.Instance.CurrentLanguage.ToString(), UnityEngine.SystemInfo.deviceUniqueIdentifier);
    }

    protected override void Start()
    {
        base.Start();
        SetScale();
    }

    private static GiftAdvertWindowController instance;
}
