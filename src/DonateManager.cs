/*
 * Maps each store product id to the gold it grants, loaded when Instance is first read. Completing
 * a purchase credits that gold, bumps a device-stored counter when the product is the stock offer
 * and may show a message. A failure shows the product's title and the reason.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Purchases in the store: the gold of each product, from Resources/GemProducts.txt ("id|gold|price"
/// lines).
/// </summary>
public class DonateManager
{
	public const string GEM_PRODUCTS_RESOURCE = "GemProducts";

	protected Dictionary<string, GemProduct> gemProducts = new Dictionary<string, GemProduct>();

	private static DonateManager instance;
	public static DonateManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new DonateManager();
			}
			return instance;
		}
	}

	protected DonateManager()
	{
		// Empty lines are dropped and entries trimmed, so a trailing newline adds nothing; a
		// repeated id keeps its last line.
		foreach (string lLine in Resources.Load<TextAsset>(GEM_PRODUCTS_RESOURCE).text.Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
		{
			string[] lFields = lLine.Split(Singleton.FIELD_DELIMITER);
			gemProducts[lFields[0]] = new GemProduct { count = int.Parse(lFields[1]), price = float.Parse(lFields[2], System.Globalization.CultureInfo.InvariantCulture) };
		}
	}

	public void CompleteDonate(Product _product, bool _showMessage)
	{
		// An id missing from the table throws here, before any gold is credited.
		GemProduct lGems = gemProducts[_product.definition.id];
		Singleton.Instance.gameDataManager.playerState.CommitBuyTrans(Singleton.Currency.Gold, lGems.count, 0, true);
		if (_product.definition.id == StockManager.Instance.StockProductId)
		{
			PlayerPrefs.SetInt(StockManager.PREFS_KEY_STOCK_PURCH_COUNTER, PlayerPrefs.GetInt(StockManager.PREFS_KEY_STOCK_PURCH_COUNTER) + 1);
		}
		if (_showMessage)
		{
			InfoActionDialogController.Instance().ShowMessage(string.Format(LangManager.Translate("LBLY0460"), lGems.count, Singleton.Currency.Gold.ToDescription()));
		}
	}

	public void DonateFailed(Product _product, PurchaseFailureReason _reason)
	{
		// A null product still shows the reason, after an empty title.
		InfoActionDialogController.Instance().ShowMessage(string.Format("{0}: {1}", _product == null ? string.Empty : _product.metadata.localizedTitle, _reason));
	}
}
