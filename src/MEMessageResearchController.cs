/*
 * Shows a research item in a message panel and keeps it in step with the research's progress.
 * InitView stores the description and the state, sets up buttons, icon, lock and texts, then calls
 * InitViewByState. InitViewByState chooses the visible buttons, done text and progress bar from
 * the status. While the bar is shown, Update fills it every frame and calls InitViewByState again
 * once the status reaches Finished.
 */
using UnityEngine;
using UnityEngine.UI;

public class MEMessageResearchController : MEMessageContentController
{
	public Text researchTypeText;
	public Text researchDescriptionText;
	public Text doneTxt;
	public Image progressBackGround;
	public Image progressFull;
	public Text progressText;
	public Text needPlayerLvlText;
	public Text expUpText;
	public Button buyGoldButtonBig;

	protected ResearchState researchState;
	protected ResearchDescription researchDescription;

	public ResearchState ResearchState
	{
		get
		{
			return researchState;
		}
	}

	public override void InitView(ItemDescription _itemDescription, bool _visibleBuyButtons = true, SceneObjectState _sceneObjectState = null)
	{
		base.InitView(_itemDescription, _visibleBuyButtons, _sceneObjectState);

		researchDescription = (ResearchDescription)_itemDescription;
		researchState = (ResearchState)_sceneObjectState;

		InitBuyButtons(researchDescription);
		InitItemIcon(researchDescription, _itemDescription.ScaleIcon());
		LockTile(!researchDescription.IsAvailable());

		researchTypeText.text = researchDescription.tileTxt;
		researchDescriptionText.text = researchDescription.description;
		needPlayerLvlText.text = researchDescription.PlayerLvlStrNotZero();
		expUpText.text = researchDescription.ExpUpStr();

		InitViewByState();
	}

	/// <summary>
	/// Public so callers can refresh the panel when the research status changes; without a state
	/// it shows neither the bar nor the done text.
	/// </summary>
	public void InitViewByState()
	{
		if (researchState == null)
		{
			doneTxt.gameObject.SetActive(false);
			progressBackGround.gameObject.SetActive(false);
			return;
		}

		switch (researchState.CurrentStatus)
		{
			case ResearchState.Status.None:
				SetActiveButtons(true);
				doneTxt.gameObject.SetActive(false);
				progressBackGround.gameObject.SetActive(false);
				break;
			case ResearchState.Status.Started:
				// Started hides every buy button directly instead of going through
				// SetActiveButtons, so the lock-text choice does not matter here.
				buyRUBButton.gameObject.SetActive(false);
				buyGoldButton.gameObject.SetActive(false);
				if (buyGoldButtonBig)
				{
					buyGoldButtonBig.gameObject.SetActive(false);
				}
				doneTxt.gameObject.SetActive(false);
				progressBackGround.gameObject.SetActive(true);
				break;
			case ResearchState.Status.Finished:
				SetActiveButtons(false);
				doneTxt.gameObject.SetActive(true);
				progressBackGround.gameObject.SetActive(false);
				break;
		}

		InitBuyButtons(researchDescription);
		LockTile(!researchDescription.IsAvailable());
	}

	protected override void Update()
	{
		base.Update();

		// The bar is active only in the Started status; with no state it is hidden, so
		// ResearchState is not read while null.
		if (progressBackGround.gameObject.activeSelf)
		{
			progressFull.fillAmount = ResearchState.ProcessedTime / ResearchState.TotalTime;
			progressText.text = UIManager.Int2TimeStrWithNoDays(this.ResearchState.GetProcessedTime4WindowTile());
			// The finished research shows its done view
			if (ResearchState.CurrentStatus == ResearchState.Status.Finished)
			{
				// The done view hides the bar, so this branch stops running on later frames.
				InitViewByState();
			}
		}
	}

	/// <summary>
	/// The big gold button is optional and is skipped when unassigned. When present, it shows the
	/// gold price as an integer string. Its old listeners are removed first, so repeated calls
	/// leave a single gold-purchase handler.
	/// </summary>
	public override void InitBuyButtons(ItemDescription _itemDescription)
	{
		base.InitBuyButtons(_itemDescription);

		if (buyGoldButtonBig)
		{
			SetTextButton(buyGoldButtonBig, Singleton.Float2StrInt(_itemDescription.priceGold));
			buyGoldButtonBig.onClick.RemoveAllListeners();
			_itemDescription.AddShopTileButtonListeners(buyGoldButtonBig, null, Singleton.Currency.Gold);
		}
	}

	/// <summary>
	/// Shows either the regular RUB and gold buttons or the big gold button, never both. The choice
	/// depends on whether the RUB button's text counts as a lock text. With _value false, all three
	/// are hidden.
	/// </summary>
	protected void SetActiveButtons(bool _value)
	{
		bool isLockWin = WindowTileIniter.IsLockButtonTxt(WindowTileIniter.GetTextButton(buyRUBButton));
		buyRUBButton.gameObject.SetActive(!isLockWin && _value);
		buyGoldButton.gameObject.SetActive(!isLockWin && _value);
		if (buyGoldButtonBig)
		{
			buyGoldButtonBig.gameObject.SetActive(isLockWin && _value);
		}
	}

	/// <summary>
	/// The big gold button is interactable only when the tile is unlocked and its own text is not a
	/// lock text.
	/// </summary>
	public override void LockTile(bool _lock)
	{
		base.LockTile(_lock);

		if (buyGoldButtonBig)
		{
			UIManager.SetButtonInteractable(buyGoldButtonBig, !_lock && !WindowTileIniter.IsLockButtonTxt(WindowTileIniter.GetTextButton(buyGoldButtonBig)));
		}
	}
}
