/*
 * Fills one entry of the full orders list. Init casts the description to an order, shows customer,
 * description and profit text, sets three valid/invalid icons, and wires the take button to open
 * the order info window. It shows the stop-list button for orders outside the stop list and the
 * white-list button for orders in it, and neither for the first order.
 * UpdateStateAvailableAllActive refreshes the icons of every active tile in the scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class WindowTileIniterOrderListAll : WindowTileIniter
{
    /// <summary>
    /// Applied in Init when UIManager.IsBigScreen() returns false.
    /// </summary>
    public const int TEXT_SIZE_BIG_SCREEN = 16;

    public Text custNameText;
    public Text orderDescriptionText;
    public Text profitText;
    public Button getOrderButton;
    public Button orderToStopListButton;
    public Button orderToWhiteListButton;
    public Image validMachineIcon;
    public Image validEmplIcon;
    public Image validMaterialIcon;

    public Sprite validIcon;
    public Sprite invalidIcon;

    protected OrderDescription orderDescription;

    //--------------------------------------------------------------------
    public Sprite GetValidIcon(bool _value)
    {
        // True maps to validIcon, false to invalidIcon.
        Sprite ret = null;
        if (_value)
        {
            ret = validIcon;
        }
        else
        {
            ret = invalidIcon;
        }
        return ret;
    }

    //--------------------------------------------------------------------
    protected void UpdateValidIcons(OrderDescription _orderDescription)
    {
        // Each icon reflects one availability check on the order: machines, employees, materials.
        validMachineIcon.sprite = GetValidIcon(_orderDescription.MachinesIsAivailable());
        validEmplIcon.sprite = GetValidIcon(_orderDescription.EmplsIsAivailable());
        validMaterialIcon.sprite = GetValidIcon(_orderDescription.MaterialsIsAivailable());
    }

    //--------------------------------------------------------------------
    public override void Init()
    {
        base.Init();

        orderDescription = (OrderDescription)itemDescription;

        custNameText.text = orderDescription.custName;
        orderDescriptionText.text = orderDescription.description;
        profitText.text = UIManager.BuildProfitOrderTextMultiColor(orderDescription, "/", false);
        UpdateValidIcons(orderDescription);

        if (!UIManager.IsBigScreen()) {
            custNameText.fontSize = TEXT_SIZE_BIG_SCREEN;
            orderDescriptionText.fontSize = TEXT_SIZE_BIG_SCREEN;
        }

        // Clearing first keeps repeated Init calls from stacking handlers that would open the
        // window once per call.
        getOrderButton.onClick.RemoveAllListeners();
        getOrderButton.onClick.AddListener(() => {
            WindowOrdersInfoController.Instance().ShowOrderInfoWindowAll(orderDescription);
        });

        // Has a visible effect only for the first order during the EduTakeOrder tutorial target.
        AlarmTakeButton(true);

        bool isInStopList = orderDescription.IsInStopList();
        // E.g. an order in the stop list that is not the first order shows only the white-list
        // button.
        orderToStopListButton.gameObject.SetActive(!isInStopList && !orderDescription.IsFirstOrder());
        orderToWhiteListButton.gameObject.SetActive(isInStopList && !orderDescription.IsFirstOrder());
    }

    //--------------------------------------------------------------------
    public void UpdateStateAvailable()
    {
        // Reads itemDescription directly, so it works on a tile whose icons are set and needs no
        // other state from Init.
        UpdateValidIcons((OrderDescription)this.itemDescription);
    }

    //--------------------------------------------------------------------
    public void AlarmTakeButton(bool _value)
    {
        // Only the first order blinks; false always passes through to stop the blink, while true
        // needs active education and an active EduTakeOrder target.
        if (orderDescription != null && orderDescription.IsFirstOrder()) {
            if (!_value
                || (Singleton.Instance.gameDataManager.educationIsActive && PlayersTargetState.TargetIsActive(PlayersTargetState.TargetType.EduTakeOrder))
                ) {
                ColorBlink.Activate4Object(getOrderButton.gameObject, _value, true);
            }
        }
        
    }

    //--------------------------------------------------------------------
    public static void UpdateStateAvailableAllActive()
    {
        // FindObjectsOfType returns only active tiles, so inactive ones keep their old icons.
        WindowTileIniterOrderListAll[] tiles = GameObject.FindObjectsOfType<WindowTileIniterOrderListAll>();
        foreach (WindowTileIniterOrderListAll tile in tiles)
        {
            tile.UpdateStateAvailable();
        }
    }

    public void OrderToStopListOnClick()
    {
        if (orderDescription != null) {
            // Button visibility is set only in Init, so the stop-list and white-list buttons do
            // not change here.
            orderDescription.AddToStopList();
        }
    }

    public void OrderToWhiteListOnClick()
    {
        if (orderDescription != null) {
            // Reverses OrderToStopListOnClick; nothing happens before Init has set
            // orderDescription.
            orderDescription.RemoveFromStopList();
        }
    }

}
