/*
 * On enable, shows the continue-game price from StockManager and picks the buy button sprite by
 * limit type: buyButtons[0] for moves and buyButtons[1] for time, while other types keep the
 * current sprite. It then calls SetTargets.
 */
using UnityEngine;
using UnityEngine.UI;

public class PreFailed : MonoBehaviour
{
    public Sprite[] buyButtons;
    public Image buyButton;
    public Text continueGamePriceText;

    private void OnEnable()
    {
        if (continueGamePriceText)
        {
            continueGamePriceText.text = StockManager.Instance.Match3PriceContinueGame.Int2Str();
        }
        
        if (LevelManager.THIS.limitType == Match3LimitType.MOVES)
        {
            buyButton.sprite = buyButtons[0];
        }
        else if (LevelManager.THIS.limitType == Match3LimitType.TIME)
        {
            buyButton.sprite = buyButtons[1];
        }

        SetTargets();
    }

    private void SetTargets()
    {
        
    }
}
