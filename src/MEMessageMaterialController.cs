/*
 * Shows a material item in a message panel: base setup first, then buy buttons, a scaled icon, its
 * tile text and its experience gain.
 */
using UnityEngine;
using UnityEngine.UI;

public class MEMessageMaterialController : MEMessageContentController
{
	public Text materialTypeText;
	public Text expUpText;

	public override void InitView(ItemDescription _itemDescription, bool _visibleBuyButtons = true, SceneObjectState _sceneObjectState = null)
	{
		base.InitView(_itemDescription, _visibleBuyButtons, _sceneObjectState);

		// The cast throws InvalidCastException unless the description is a MaterialDescription.
		MaterialDescription materialDescription = (MaterialDescription)_itemDescription;

		InitBuyButtons(materialDescription);
		InitItemIcon(materialDescription, true);

		materialTypeText.text = materialDescription.tileTxt;
		expUpText.text = materialDescription.ExpUpStr();
	}
}
