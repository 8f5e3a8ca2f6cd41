/*
 * Represents one row of a match-3 level list as an item whose id is ITEM_NAME followed by the row
 * number, and stores level info entries by index. The purchase and shop-listener hooks do nothing,
 * and the tile is the dedicated list prefab.
 */
using UnityEngine;
using UnityEngine.UI;

public class Match3LvlListItemDescription : ItemDescription {

	public Match3LvlListItemDescription(int _lineNum) : base(ITEM_NAME+Singleton.Int2Str(_lineNum))
	{	//Конструктор класса с номером строки
		lineNum = _lineNum;
	}

	#region CONSTANTS
	public const string ITEM_NAME = "Match3LvlListItem_";
	#endregion
	#region FIELDS
	protected int lineNum;//Номер строки
	/// <summary>
	/// Fixed at five slots, and entries stay null until SetMatch3LvlInfo fills them. Out-of-range
	/// indices are ignored on set and return null on get.
	/// </summary>
	protected Match3LvlInfo[] lvlInfoArray = new Match3LvlInfo[5]; //Массив значений по уровням сложности
	#endregion
	#region ACCESSORS
	public int LineNum
	{
		get
		{
			return lineNum;
		}
	}
	public void SetMatch3LvlInfo(int _num, Match3LvlInfo _value)
	{
		if(_num < lvlInfoArray.Length && _num >= 0)
		{
			lvlInfoArray[_num] = _value;
		}
	}
	public Match3LvlInfo GetMatch3LvlInfo(int _num)
	{
		Match3LvlInfo retVal = null;
		if(_num < lvlInfoArray.Length && _num >= 0)
		{
			retVal = lvlInfoArray[_num];
		}
		return retVal;
	}
	#endregion
	#region ITEM_DESCRIPTION_OVERRIDES
	public override void AddShopTileButtonListeners (Button _button, WindowTileIniter _shopTileIniter, Singleton.Currency _currency)
	{
		//Пустой метод
	}
	public override bool BuyMethod (Singleton.Currency _currency)
	{
		//Пустой метод
		return true;
	}
	public override string ResourcesPath ()
	{
		return string.Empty;
	}
	public override GameObject GetTilePrefab(ItemPrefabType _prefabType = ItemPrefabType.Default)
	{
		return Singleton.Instance.uiManager.prefabMatch3LvlList;
	}
	#endregion
}
