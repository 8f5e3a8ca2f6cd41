/// <summary>
/// Buying materials into the stock.
/// </summary>
public class MaterialManager
{
	/// <summary>
	/// Nothing is bought until the player confirms; the dialog shows the material's name and its
	/// price in the chosen currency, rounded to whole units.
	/// </summary>
	public void BuyMaterialDialog(MaterialDescription _material, Singleton.Currency _currency)
	{
		InfoActionDialogController.Instance().ShowDialog(
			string.Format("{0}: {1} {2}", _material.tileTxt, Singleton.Float2StrInt(_material.PriceValue(_currency)), _currency.ToDescription()),
			LangManager.Translate("LBLY0307"),	//ДА
			LangManager.Translate("LBLY0308"),	//НЕТ
			delegate () {
				if (Singleton.Instance.gameManager.ValidateBuy(_material, _currency, _material.tileTxt))
				{
					GameDataManager lData = Singleton.Instance.gameDataManager;
					// The price is negated so that CommitBuyTrans takes it from the balance,
					// adding the material's expUp experience.
					lData.playerState.CommitBuyTrans(_currency, -_material.PriceValue(_currency), _material.expUp, true);
					int lCount;
					// A material not yet in stock leaves lCount at 0, so its first purchase stores
					// 1.
					lData.materialStock.TryGetValue(_material.ItemId, out lCount);
					lData.materialStock[_material.ItemId] = lCount + 1;
				}
			});
	}
}
