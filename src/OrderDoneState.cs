/// <summary>
/// Holds the result of one finished order, its defect share and its ruble and gold profit, and
/// turns those values into display strings. ShowOrderDoneMessage builds a state from an order id,
/// fills the three figures and passes it to the main engineer message window for display. The id
/// goes both to the base constructor and to orderId.
/// </summary>
[System.Serializable]
public class OrderDoneState : SceneObjectState
{
    public const string SCENEOBJECTID_PREFIX = "OrderDoneState_";

    /// <summary>
    /// A fraction, not a percent: DefectStr multiplies by 100, so 0.25 becomes 25 before
    /// formatting.
    /// </summary>
    public float defect;
    public float profitRub;
    public float profitGold;

    protected string orderId;

    public OrderDoneState(string _orderId)
        : base(_orderId)
    {
        orderId = _orderId;
    }

    public string DefectStr
    {
        get
        {
            return string.Format("{0}%", Singleton.Float2StrInt(defect * 100f));
        }
    }

    public string ProfitRubStr
    {
        get
        {
            return string.Format("+{0}", Singleton.Float2StrInt(profitRub));
        }
    }

    public string ProfitGoldStr
    {
        get
        {
            string str = string.Format("+{0}", Singleton.Float2StrInt(profitGold));
            // Zero or negative gold drops the leading plus sign, so zero never shows as "+0".
            if (profitGold <= 0)
            {
                str = string.Format("{0}", Singleton.Float2StrInt(profitGold));
            }
            return str;
        }
    }

    public OrderDescription OrderDescription
    {
        get
        {
            // The cast throws InvalidCastException if ItemDescription is not an OrderDescription.
            return (OrderDescription)ItemDescription;
        }
    }

    public override string SceneObjectIdPrefix()
    {
        return SCENEOBJECTID_PREFIX;
    }

    public static void ShowOrderDoneMessage(string _orderId, float _defect, float _profitRub, float _profitGold)
    {
        OrderDoneState state = new OrderDoneState(_orderId);

        // The constructor only takes the id, so the figures are set here, before the window
        // receives the state.
        state.defect = _defect;
        state.profitRub = _profitRub;
        state.profitGold = _profitGold;

        MainEngineerMessageWindowController.Instance.ShowMessage(state);
    }
}
