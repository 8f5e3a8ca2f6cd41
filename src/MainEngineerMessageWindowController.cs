using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The chief engineer's message: a header, a text and the content panel that fits what is shown.
/// </summary>
public class MainEngineerMessageWindowController : WindowController
{
	public const float BIG_SCREEN_SCALE = 1.3f;

	public Text headerText;
	public Text messageText;
	public MEMessageContentController defaultContent;
	public MEMessageMaterialController materialContent;
	public MEMessageResearchController researchContent;
	public MEMessageWorkshopController workshopContent;
	public MEMessagePlayersTargetController playersTargetContent;
	public Button closeButton;

	/// <summary>
	/// Whether the content may be enlarged on a big screen; ItemDescription.ShowMainEngineerMessage
	/// sets it.
	/// </summary>
	public bool allowBigScreen = true;

	protected MEMessageContentController currentContent;

	private static MainEngineerMessageWindowController instance;
	public static MainEngineerMessageWindowController Instance
	{
		get
		{
			if (!instance)
			{
				instance = Resources.FindObjectsOfTypeAll<MainEngineerMessageWindowController>()[0];
			}
			return instance;
		}
	}

	public void ShowMessage(ItemDescription _item, bool _visibleBuyButtons)
	{
		ShowContent(ContentFor(_item), _item.Name(), _item.description);
		currentContent.InitView(_item, _visibleBuyButtons);
	}

	/// <summary>
	/// A target shows its activate message; a done order its defect and profits; another state
	/// the panel of its item.
	/// </summary>
	public void ShowMessage(SceneObjectState _state)
	{
		if (_state is PlayersTargetState)
		{
			ShowMessage((PlayersTargetState)_state, PlayersTargetState.MessageType.Activate);
			return;
		}
		ItemDescription lItem = _state.ItemDescription;
		OrderDoneState lOrderDone = _state as OrderDoneState;
		if (lOrderDone != null)
		{
			ShowContent(null, lItem.Name(), string.Join("\n", lOrderDone.DefectStr, lOrderDone.ProfitRubStr, lOrderDone.ProfitGoldStr));
			return;
		}
		ShowContent(ContentFor(lItem), lItem.Name(), lItem.description);
		currentContent.InitView(lItem, true, _state);
	}

	public void ShowMessage(PlayersTargetState _state, PlayersTargetState.MessageType _type)
	{
		ShowContent(playersTargetContent, string.Empty, string.Empty);
		playersTargetContent.messageNum = (int)_type;
		playersTargetContent.InitView(null, false, _state);
		closeButton.GetComponentInChildren<Text>(true).text = _state.OkButtonText();
	}

	public void ShowOnlyTextMessage(string _text1, string _text2)
	{
		ShowContent(null, _text1, _text2);
	}

	/// <summary>
	/// A material's message opened from an order says how many the stock has of what the order
	/// needs, e.g. "1/3".
	/// </summary>
	public void PostShowInitMaterialFromOrder(OrderDescription _order, MaterialDescription _material)
	{
		messageText.text = string.Format("{0}/{1}", Singleton.Int2Str(_order.CountItemAvailable(_material)), Singleton.Int2Str(_order.GetNeededQtyItem(_material, false)));
	}

	public void CloseIfActive()
	{
		if (gameObject.activeSelf)
		{
			CloseWindow();
		}
	}

	public override void CloseWindow()
	{
		base.CloseWindow();
		MEMessageContentController lContent = currentContent;
		currentContent = null;
		if (lContent)
		{
			lContent.CloseWindowAction();
		}
	}

	protected MEMessageContentController ContentFor(ItemDescription _item)
	{
		if (_item is MaterialDescription) return materialContent;
		if (_item is ResearchDescription) return researchContent;
		if (_item is WorkshopDescription) return workshopContent;
		return defaultContent;
	}

	// Shows the window with only the given panel among the content panels
	protected void ShowContent(MEMessageContentController _content, string _header, string _message)
	{
		currentContent = _content;
		foreach (MEMessageContentController lPanel in new MEMessageContentController[] { defaultContent, materialContent, researchContent, workshopContent, playersTargetContent })
		{
			lPanel.gameObject.SetActive(lPanel == _content);
		}
		headerText.text = _header;
		messageText.text = _message;
		float lScale = allowBigScreen && UIManager.IsBigScreen() ? BIG_SCREEN_SCALE : 1f;
		(contentPlace ? contentPlace : gameObject).transform.localScale = new Vector3(lScale, lScale, lScale);
		ShowWindow(0);
	}
}
