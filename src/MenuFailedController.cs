/*
 * Fills a failed-level menu. InitViewText marks each level objective as met or failed and shows
 * hint texts only for the failed ones. When useAdvertButton is set, the menu also offers a
 * rewarded advert: Update polls every UPDATE_INTERVAL seconds to show or hide that button and
 * shift the buy button beside it, ShowAdvertPrefail plays the advert, and RewardAdvert handles the
 * result. A finished advert sets Match3Manager.isExtraMovesBoosterAdvertBought, a static flag
 * shared beyond this menu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class MenuFailedController : MonoBehaviour 
{
    public const string ZERO_STR = "0";

    /// <summary>
    /// Labels for the advert button, picked in OnEnable by the level's limit type.
    /// </summary>
    public const string LIMIT_AD_MOVE_TXT = "+5";
    public const string LIMIT_AD_TIME_TXT = "+30";

    public GameObject ingr1CheckTrue;
    public GameObject ingr1CheckFailed;
    public GameObject ingr2CheckTrue;
    public GameObject ingr2CheckFailed;

    public GameObject scoreCheckTrue;
    public GameObject scoreCheckFailed;
    public GameObject starCheckTrue;
    public GameObject starCheckFailed;
    public GameObject singleTargetCheckTrue;
    public GameObject singleTargetCheckFailed;

    public Text ingr1Text;
    public Text ingr2Text;
    public Text scoreText;
    public Text singleTrgetText;
    public Text starText;

    protected bool advertIsShown = false;
    protected bool advertIsReady = false;

    protected float updateCounter = 0f;

    public AnimationManager animationManagerPrefailed;
    public Text advertDescriptionText;
    public Image rewardAdvertImage;
    public Image rewardAdvertBackgroundImage;

    public GameObject buyButtonGO;
    /// <summary>
    /// X position of the buy button while the advert button is visible; it goes back to 0
    /// otherwise.
    /// </summary>
    public float buyButtonOffsetPosX;

    public bool useAdvertButton = false;

    public void InitViewCheckIcon()
    {
        // The star objective fails when the score is below the first star threshold.
        starCheckFailed.SetActive(LevelManager.Score < LevelManager.THIS.star1);
        starCheckTrue.SetActive(!starCheckFailed.activeSelf);

        // Only the icons for the level's target type are set here; target types not listed leave
        // the other icons as they were.
        switch(LevelManager.THIS.target)
        {
            case Match3Target.BLOCKS:
                singleTargetCheckFailed.SetActive(LevelManager.THIS.TargetBlocks > 0);
                singleTargetCheckTrue.SetActive(!singleTargetCheckFailed.activeSelf);
                break;
		    case Match3Target.INGREDIENT:
            case Match3Target.COLLECT:            
                // Both ingredient slots, index 0 and 1, are checked, and a remaining count above
                // zero marks that slot as failed.
                ingr1CheckFailed.SetActive(LevelManager.THIS.GetIngrCountTarget(0) > 0);
                ingr1CheckTrue.SetActive(!ingr1CheckFailed.activeSelf);
                ingr2CheckFailed.SetActive(LevelManager.THIS.GetIngrCountTarget(1) > 0);
                ingr2CheckTrue.SetActive(!ingr2CheckFailed.activeSelf);
                break;
            case Match3Target.SCORE:
                scoreCheckFailed.SetActive(LevelManager.Score < LevelManager.THIS.star1);
                scoreCheckTrue.SetActive(!scoreCheckFailed.activeSelf);            
                break;
        }
    }

    /// <summary>
    /// Must set the icons first, because each text's visibility copies its failed icon's active
    /// state. Icons the switch did not touch keep their earlier state.
    /// </summary>
    public void InitViewText()
    {
        // INIT VIEW
        InitViewCheckIcon();

        // TEXT
        if (ingr1Text)
        {
            ingr1Text.gameObject.SetActive(ingr1CheckFailed.activeSelf);
        }

        if (ingr2Text)
        {
            ingr2Text.gameObject.SetActive(ingr2CheckFailed.activeSelf);
        }

        if (scoreText)
        {
            scoreText.gameObject.SetActive(scoreCheckFailed.activeSelf);
        }

        if (singleTrgetText)
        {
            singleTrgetText.gameObject.SetActive(singleTargetCheckFailed.activeSelf);
        }

        if (starText)
        {
            starText.gameObject.SetActive(starCheckFailed.activeSelf);
        }
    }

    #region Methods

    protected bool AdvertButtonIsVisible()
    {
        // All three must hold: the feature is enabled, no advert has been watched since this menu
        // was enabled, and the static booster flag is still clear.
        return useAdvertButton && !advertIsShown && !Match3Manager.isExtraMovesBoosterAdvertBought;
    }
    #endregion

    #region Public


    public void ShowAdvertPrefail()
    {
        if (AdvertButtonIsVisible())
        {
            AdvertManager.Instance.ShowRewardedAdvert(RewardAdvert, false);
        }
    }
    #endregion

    #region Outer events
    public void RewardAdvert(ShowResult _result)
    {
        // Results are ignored entirely when the advert button is off.
        if (useAdvertButton)
        {
            switch (_result)
            {

                case ShowResult.Finished:
                    if (!advertIsShown)
                    {

                        // The prefailed animation is optional; the reward flags are set either
                        // way.
                        if (animationManagerPrefailed)
                        {
                            animationManagerPrefailed.GoOnFailed();
                        }
                        
                        advertIsShown = true;
                        // Static, so the advert button stays hidden after later OnEnable calls
                        // reset advertIsShown, for as long as this flag stays set.
                        Match3Manager.isExtraMovesBoosterAdvertBought = true;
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
    }
    #endregion

    #region Unity events

    protected void Update()
    {
        if (useAdvertButton)
        {

            if (updateCounter >= Match3MenuCompleteController.UPDATE_INTERVAL)
            {
                bool buttonIsVisible = AdvertButtonIsVisible();

                // Both images must be assigned before toggling, and they change only when
                // visibility changes.
                if (rewardAdvertImage && rewardAdvertBackgroundImage && rewardAdvertImage.gameObject.activeSelf != buttonIsVisible)
                {
                    rewardAdvertImage.gameObject.SetActive(buttonIsVisible);
                    rewardAdvertBackgroundImage.gameObject.SetActive(buttonIsVisible);
                }

                if (buyButtonGO)
                {
                    RectTransform t = buyButtonGO.transform as RectTransform;
                    Vector2 newPos = t.anchoredPosition;
                    // Moves the buy button to buyButtonOffsetPosX while the advert button is
                    // visible and back to x 0 when it is hidden; the position is written only when
                    // it changed.
                    newPos.x = AdvertButtonIsVisible() ? buyButtonOffsetPosX : 0f;
                    if (newPos != t.anchoredPosition)
                    {
                        t.anchoredPosition = newPos;
                    }
                }

                updateCounter = 0f;
            }
            else
            {
                updateCounter += Time.deltaTime;
            }
        }
    }

    private void OnEnable()
    {
        if (useAdvertButton)
        {
            // Above the interval, so the first Update refreshes visibility immediately.
            updateCounter = 1f;
            advertIsShown = false;
            advertIsReady = false;

            if (advertDescriptionText)
            {
                // Limit types other than MOVES and TIME leave the text unchanged.
                if (LevelManager.THIS.limitType == Match3LimitType.MOVES)
                {
                    advertDescriptionText.text = LIMIT_AD_MOVE_TXT;
                }
                else if (LevelManager.THIS.limitType == Match3LimitType.TIME)
                {

                    advertDescriptionText.text = LIMIT_AD_TIME_TXT;
                }
            }
        }
    }
    #endregion
}
