/*
 * Draws one required item row in an order info window. Init computes needed and available
 * quantities, sets the icon and count text, and, for orders that are not active, colors the
 * outline and text by whether supply covers the need. CalcQty must run first, since GetCountText
 * and the color check read the fields it fills. Engineers get two need/available pairs, and their
 * shown figure is derived from both.
 */
using UnityEngine;
using UnityEngine.UI;

public class WindowTileIniterOrderInfoItem : WindowTileIniter
{
    /// <summary>
    /// Hex color strings for Singleton.ParseHexStringColor: in Init, VALID_COLOR and
    /// INVALID_COLOR_OUTLINE go to the Outline, TEXT_VALID_COLOR and INVALID_COLOR to the count
    /// text.
    /// </summary>
    public const string VALID_COLOR = "00740fFF";
    public const string INVALID_COLOR = "FF2F2FFF";
    public const string INVALID_COLOR_OUTLINE = "FF0000FF";

    public const string TEXT_VALID_COLOR = "008401FF";

    public Image productIcon;
    public Text itemCountText;

    public OrderDescription orderDescription;
    /// <summary>
    /// Filled by CalcQty; for a non-engineer on an active order availableQty is not assigned there.
    /// </summary>
    protected int neededQty, availableQty, neededQtyEngineerByMachineService, availableQtyEngineerByMachineService;

    protected bool IsActiveOrder()
    {
        return orderDescription.IsActive();
    }

    protected void CalcQty()
    {
        if (ItemDescriptionIsEngineer())
        {
            neededQty = orderDescription.GetNeededEmpls(ManState.ManType.Engineer, false);
            neededQtyEngineerByMachineService = orderDescription.GetNeededEmpls(ManState.ManType.Engineer, true);
            availableQty = orderDescription.CountManAvailable((ManDescription)itemDescription);
            availableQtyEngineerByMachineService = orderDescription.CountManAvailable((ManDescription)itemDescription, false);

            // Available is capped at needed, e.g. needed 3 and available 5 become 3, so the row
            // never shows more than required.
            if (availableQty > neededQty)
            {
                availableQty = neededQty;
            }
            if (availableQtyEngineerByMachineService > neededQtyEngineerByMachineService)
            {
                availableQtyEngineerByMachineService = neededQtyEngineerByMachineService;
            }
        }
        else
        {
            neededQty = orderDescription.GetNeededQtyItem(itemDescription, false);
            // For an active order only the needed count is displayed, so availability is not
            // computed.
            if (!IsActiveOrder())
            {
                availableQty = orderDescription.CountItemAvailable(itemDescription);
                if (availableQty > neededQty)
                {
                    availableQty = neededQty;
                }
            }
        }
    }

    //--------------------------------------------------------------------
    protected bool ItemDescriptionIsEngineer()
    {
        bool ret = false;
        // Exact type comparison: subclasses of ManDescription are not treated as engineers.
        if (itemDescription.GetType() == typeof(ManDescription))
        {
            ManDescription mdr = (ManDescription)itemDescription;
            ret = mdr.ManType == ManState.ManType.Engineer;
        }

        return ret;
    }

    //--------------------------------------------------------------------
    protected string GetCountText()
    {
        string ret = string.Empty;
        if (IsActiveOrder())
        {
            if (ItemDescriptionIsEngineer())
            {
                ret = Singleton.Int2Str(neededQtyEngineerByMachineService);
            }
            else
            {
                ret = Singleton.Int2Str(neededQty);
            }
        }
        else
        {
            if (ItemDescriptionIsEngineer())
            {
                // Shortfall is divided by three, rounded up, and taken off the machine-service
                // need; e.g. needed 7, available 2, service need 3 gives diff 5, ceil(5/3)=2,
                // shown "1/3". With no shortfall the full service need is shown as available.
                int diff = neededQty - availableQty;
                int availableQty4Show = 0;
                if (diff > 0)
                {
                    int diff4Show = Mathf.CeilToInt(diff / 3f);
                    availableQty4Show = neededQtyEngineerByMachineService - diff4Show;
                }
                else
                {
                    availableQty4Show = neededQtyEngineerByMachineService;
                }
                ret = string.Format("{0}/{1}", Singleton.Int2Str(availableQty4Show), Singleton.Int2Str(neededQtyEngineerByMachineService));
            }
            else
            {
                ret = string.Format("{0}/{1}", Singleton.Int2Str(availableQty), Singleton.Int2Str(neededQty));
            }
        }

        return ret;
    }

    //--------------------------------------------------------------------
    public override void Init()
    {
        base.Init();

        CalcQty();

        SetSpriteImage(productIcon, itemDescription.FullIconFileName());

        itemCountText.text = GetCountText();

        if (!IsActiveOrder())
        {
            // For engineers this compares the first pair, not the machine-service pair used in the
            // text; the GameObject must carry an Outline component.
            if (availableQty < neededQty)
            {
                gameObject.GetComponent<Outline>().effectColor = Singleton.ParseHexStringColor(INVALID_COLOR_OUTLINE);
                itemCountText.color = Singleton.ParseHexStringColor(INVALID_COLOR);

            }
            else
            {
                gameObject.GetComponent<Outline>().effectColor = Singleton.ParseHexStringColor(VALID_COLOR);
                itemCountText.color = Singleton.ParseHexStringColor(TEXT_VALID_COLOR);
            }
        }
    }

    //--------------------------------------------------------------------
    public override void ShowMainEngineerMessage(bool _visibleBuyButtons = true)
    {
        // The accept button shows for ordinary items; for a special offer only when the spec-offer
        // manager reports it as the current machine, which requires a spec-offer item to be a
        // MachineDescription.
        bool displayAcceptBtn = !itemDescription.isSpecOffer || (itemDescription.isSpecOffer && Singleton.Instance.gameDataManager.specOfferManager.IsCurrentMachine((MachineDescription)itemDescription));
        base.ShowMainEngineerMessageFromOrderInfo(orderDescription, displayAcceptBtn);
    }
}
