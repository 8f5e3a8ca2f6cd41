/*
 * Drives the level-complete menu's optional rewarded-advert button. OnEnable resets the
 * per-opening state and fills the reward texts. Update polls every UPDATE_INTERVAL seconds to show
 * or hide the button. ShowAdvert asks AdvertManager to play an advert and routes the result to
 * RewardAdvert, which grants the advert reward at most once per opening.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class Match3MenuCompleteController : MonoBehaviour
{
    public const float UPDATE_INTERVAL = .1f;
    
	public Image rewardAdvertImage;
    public Image rewardAdvertBackgroundImage;

    public Text rewardText;
    public Text adverrtFactorText;

    protected bool advertIsShown = false;
    protected bool advertIsReady = false;

    protected float updateCounter = 0f;

    public static Match3MenuCompleteController Instance
    {
        get
        {
            // Unity's null check also treats a destroyed instance as missing, so it is looked up
            // again. FindObjectsOfTypeAll includes inactive objects, and the [0] index throws if
            // none exists.
            if (!instance)
            {
                instance = Resources.FindObjectsOfTypeAll<Match3MenuCompleteController>()[0];
            }
            return instance;
        }
    }
    private static Match3MenuCompleteController instance;

    #region Methods

    protected bool AdvertButtonIsVisible()
    {
        // Hidden once the advert has paid out in this opening, or when the last reward is zero or
        // less.
        return !advertIsShown && Match3RewardManager.Instance.LastReward > 0;
    }

    protected void Update()
    {
        // Refreshes about every 0.1 s rather than every frame; the counter accumulates deltaTime
        // until it reaches the interval.
        if (updateCounter >= UPDATE_INTERVAL)
        {
            bool buttonIsVisible = AdvertButtonIsVisible();

            // Toggles only when visibility changes, and the background follows the button image.
            if (rewardAdvertImage && rewardAdvertImage.gameObject.activeSelf != buttonIsVisible)
            {
                rewardAdvertImage.gameObject.SetActive(buttonIsVisible);
                if (rewardAdvertBackgroundImage)
                {
                    rewardAdvertBackgroundImage.gameObject.SetActive(buttonIsVisible);
                }
            }

            updateCounter = 0f;
        }
        else
        {
            updateCounter += Time.deltaTime;
        }
    }
    #endregion

    #region Public

	public void ShowAdvert() 
	{
        AdvertManager.Instance.ShowRewardedAdvert(RewardAdvert, true);
	}

    public void InitRewardText()
    {
        rewardText.text = "+" + Match3RewardManager.Instance.FullReward();
    }
    #endregion

    #region Outer events
    public void RewardAdvert(ShowResult _result)
    {
        switch (_result)
        {
            case ShowResult.Finished:
                // Stops the reward from being granted twice if another Finished result arrives in
                // the same opening.
                if (!advertIsShown)
                {
                    Match3RewardManager.Instance.RewardPlayerAdvert();
                    InitRewardText();
                    advertIsShown = true;
                    AdvertManager.Instance.SetAdvertLastTimeCurrent();
                }
                break;
            case ShowResult.Skipped:
                InfoActionDialogController.Instance().ShowMessage(LangManager.Translate("LBLY0637"));
                break;
            case ShowResult.Failed:
                InfoActionDialogController.Instance().ShowMessage(LangManager.Translate("LBLY0448"));
                break;
            default:
                break;
        }
    }
    #endregion

    #region Unity events

    private void OnEnable()
    {
        // Starting above UPDATE_INTERVAL makes the first Update refresh the button at once.
        updateCounter = 1f;
        advertIsShown = false;
        advertIsReady = false;
        
        InitRewardText();
        adverrtFactorText.text = string.Format("x{0}", Singleton.Float2StrInt(2f));
    }
    
    #endregion
}
