/*
 * Shows a window that sells one store product. On opening, it fills the name and price labels from
 * the store's product metadata. While the window is open, each frame refreshes the buy button and
 * the labels for time and purchase count, and closes the window once StockManager reports the
 * stock disabled. The storeDataInited flag records whether both products loaded, so a failed load
 * is retried on the next open.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class StockWindowController : WindowController
{
	/// <summary>
	/// Titles are cut at the first '(', so "Pack (Extra)" shows as "Pack ".
	/// </summary>
	public const char DELIMITER = '(';

	public Text priceText;
	public Text oldPriceText;
	public Text itemNameText;
	public Text countPurchText;
	public Text timeStateText;
	public Text buyButtonText;
	public IAPButton iapButton;
	public UnityEngine.UI.Button buyButton;

	protected bool storeDataInited;

	private static StockWindowController instance;
	public static StockWindowController Instance
	{
		get
		{
			if (!instance)
			{
				// Searches inactive objects as well, so a hidden window is still found.
				instance = Resources.FindObjectsOfTypeAll<StockWindowController>()[0];
			}
			return instance;
		}
	}

	public void InitWindowData()
	{
		// Loading runs only until it succeeds; with no store connection the flag stays false and a
		// later call tries again.
		if (!storeDataInited)
		{
			if (CodelessIAPStoreListener.Instance.StoreIsConnected)
			{
				storeDataInited = true;

				Product product = CodelessIAPStoreListener.Instance.GetProduct(StockManager.Instance.StockProductId);
				if (product != null)
				{
					try
					{
						string[] clearedTitle = product.metadata.localizedTitle.Split(DELIMITER);
						if (clearedTitle.Length > 0)
						{
							itemNameText.text = clearedTitle[0];
						}
						else
						{
							itemNameText.text = product.metadata.localizedTitle;
						}
					}
					catch
					{

					}
					priceText.text = product.metadata.localizedPriceString;
					iapButton.productId = StockManager.Instance.StockProductId;
				}
				else
				{
					// A missing product clears the flag, which keeps the buy button disabled and
					// forces a reload next time.
					storeDataInited = false;
				}

				Product oldPriceProduct = CodelessIAPStoreListener.Instance.GetProduct(StockManager.Instance.StockOldPriceProductId);
				if (oldPriceProduct != null)
				{
					oldPriceText.text = oldPriceProduct.metadata.localizedPriceString;
				}
				else
				{
					storeDataInited = false;
				}
			}
		}
	}

	protected void UpdateDynamicWindowData()
	{
		// Each value is written only when it differs, because this runs every frame.
		if (buyButton.interactable != storeDataInited)
		{
            UIManager.SetButtonInteractable(buyButton, storeDataInited);
        }

		string buttonTextValue = storeDataInited ? LangManager.Translate("LBLY0654") : LangManager.Translate("LBLY0655");
		if (buyButtonText.text != buttonTextValue)
		{
			buyButtonText.text = buttonTextValue;
		}

		string timeStateValue = StockManager.Instance.GetTimeStateStr();
		if (timeStateText.text != timeStateValue)
		{
			timeStateText.text = timeStateValue;
		}

        string counterValue = StockManager.Instance.GetPurchCounterStr();
        if (countPurchText.text != counterValue)
        {
            countPurchText.text = counterValue;
        }
    }
	#region Window Controller
	protected override void ShowWindow (int _activeTabNum = 0)
	{
		// Loading first lets the button state reflect the fresh data before the window appears.
		InitWindowData();
		UpdateDynamicWindowData();

        base.ShowWindow(_activeTabNum);
    }

	protected override void Update()
	{
		base.Update();
		UpdateDynamicWindowData();

		if (!StockManager.Instance.StockEnabled)
		{
			CloseWindow();
		}
	}

	#endregion

	public void ShowStockWindow()
	{
		if (CodelessIAPStoreListener.Instance.StoreIsConnected)
		{
			ShowWindow();
		}
		else
		{
			// Without a store connection, a message is shown instead of the window.
			InfoActionDialogController.Instance().ShowMessage(LangManager.Translate("LBLY0656"));
		}
	}

	public void DonateCopmlete(Product _product)
	{
		DonateManager.Instance.CompleteDonate(_product, true);
	}
	public void DonateFailed(Product _product, PurchaseFailureReason _reasone)
	{
		DonateManager.Instance.DonateFailed(_product, _reasone);
	}

}
