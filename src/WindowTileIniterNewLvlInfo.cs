/*
 * Shows a new-level info tile: Init sets the icon from the item's full icon file name, and the
 * engineer message is shown only when a description exists, with its second argument false.
 */
using UnityEngine;
using UnityEngine.UI;

public class WindowTileIniterNewLvlInfo : WindowTileIniter
{

    public Image productIcon;

    public override void Init()
    {
        base.Init();

        SetSpriteImage(productIcon, itemDescription.FullIconFileName());
    }

    public override void ShowMainEngineerMessage(bool _visibleBuyButtons = true)
    {
        if (itemDescription != null)
        {
            itemDescription.ShowMainEngineerMessage(_visibleBuyButtons, false);
        }
    }
}
