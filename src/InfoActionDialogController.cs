using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The message and yes/no dialog window.
/// </summary>
public class InfoActionDialogController : WindowController
{
	public Text messageText;
	public Button okButton;
	public Button yesButton;
	public Button noButton;

	protected UnityAction yesAction;

	private static InfoActionDialogController instance;
	public static InfoActionDialogController Instance()
	{
		if (!instance)
		{
			instance = Resources.FindObjectsOfTypeAll<InfoActionDialogController>()[0];
		}
		return instance;
	}

	public void ShowMessage(string _msg)
	{
		Show(_msg, false);
	}

	public void ShowDialog(string _msg, string _yes, string _no, UnityAction _yesAction)
	{
		yesButton.GetComponentInChildren<Text>(true).text = _yes;
		noButton.GetComponentInChildren<Text>(true).text = _no;
		Show(_msg, true);
		yesAction = _yesAction;
	}

	/// <summary>
	/// Yes opens the store's offer, where money can be bought.
	/// </summary>
	public void ShowDialogAddMoney(string _msg)
	{
		ShowDialog(_msg, LangManager.Translate("LBLY0307"), LangManager.Translate("LBLY0308"), StockWindowController.Instance.ShowStockWindow);
	}

	// The yes button's click: the window closes, then the dialog's action runs
	public void YesOnClick()
	{
		UnityAction lAction = yesAction;
		CloseWindow();
		if (lAction != null)
		{
			lAction();
		}
	}

	public override void CloseWindow()
	{
		yesAction = null;
		base.CloseWindow();
	}

	protected void Show(string _msg, bool _isDialog)
	{
		messageText.text = _msg;
		yesAction = null;
		okButton.gameObject.SetActive(!_isDialog);
		yesButton.gameObject.SetActive(_isDialog);
		noButton.gameObject.SetActive(_isDialog);
		ShowWindow(0);
	}
}
