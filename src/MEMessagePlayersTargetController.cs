/*
 * Shows a players-target message whose text comes from the scene object's state, and tells that
 * state when the window closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class MEMessagePlayersTargetController : MEMessageContentController
{
	public Text messageText;

	protected PlayersTargetState playersTargetState;

	public PlayersTargetState PlayersTargetState
	{
		get
		{
			return playersTargetState;
		}
	}

	public override void InitView(ItemDescription _itemDescription, bool _visibleBuyButtons = true, SceneObjectState _sceneObjectState = null)
	{
		base.InitView(_itemDescription, _visibleBuyButtons, _sceneObjectState);

		// The caller must pass the target's state here; with the null default, the next line
		// throws NullReferenceException.
		playersTargetState = (PlayersTargetState)_sceneObjectState;
		messageText.text = playersTargetState.GetMessageByType((PlayersTargetState.MessageType)messageNum, true);
	}

	public override void CloseWindowAction()
	{
		base.CloseWindowAction();

		playersTargetState.CloseMessageAction();
	}
}
