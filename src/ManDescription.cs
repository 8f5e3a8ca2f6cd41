using UnityEngine;
using System;
using UnityEngine.UI;

/// <summary>
/// A hireable worker, identified by its type plus its level.
/// </summary>
public class ManDescription : ItemDescription
{	//Класс описания сотрудника 
	
    public ManDescription(ManState.ManType _manType, int _lvl) : base(GetManItemId(_manType, _lvl))
    {
        manType = _manType;
        lvl = _lvl;
	}

	#region CONSTANTS
	//Ресурсы иконок людей
	public const string RESOURCES_PATH_MAN_ICONS = "ManIcons/";

	public const string BUNDLENAME_PREFIX = "";

	//Скорости восстановления состояния станка
	public const float REPAIR_SPEED_LVL_0 = 1f;
	public const float REPAIR_SPEED_LVL_1 = 3f;
	public const float REPAIR_SPEED_LVL_2 = 6f;
	public const float REPAIR_SPEED_LVL_3 = 10f;
	#endregion

	#region VALUES
	#region FROM_XML
	protected ManState.ManType manType;	//Тип сотрудника
	protected int lvl;	//Уровень подготовленности

	public Singleton.Currency salaryCurrency;	//Валюта ежедневной зарплаты сотрудника
	public float efficiency;	//Эффективность сотрудника
	public float defects;	//Брак сотрудника 
	public float lvlUpExp;	//Кидается экспы при найме
	#endregion

	public float repairSpeed = REPAIR_SPEED_LVL_0;	//Скорость починки сотрудника
	#endregion

	#region ACCESSORS
	public float RestorePerSec
	{	//Скорость ремонта грани подотчетным сотрудником
		get
		{
			float retRepairSpeed = repairSpeed > 0 ? repairSpeed : REPAIR_SPEED_LVL_0;
			// A repair speed of 0 or less falls back to the level-0 speed, and the research factor
			// then adds a fraction on top, e.g. 3 + 3*0.5 = 4.5.
			return retRepairSpeed + retRepairSpeed * Singleton.Instance.gameDataManager.repairResearchSpreedFactor;
		}
	}
	
	public int Lvl
	{	//Уровень специалиста
		get
		{
			return lvl;
		}
	}

	public ManState.ManType ManType 	//Тип специалиста
	{
		get
		{
			return manType;
		}
	}
	#endregion

	#region ITEM_ID_SFORMAT
	public static string GetManItemId(ManState.ManType _manType, int _lvl)
	{	//Метод получения ID сотрудника
		// Example: type name plus level 2 gives an id ending in "2". Find depends on this exact
		// format.
		return _manType.ToString() + _lvl.ToString("0");
	}	//GetManItemId()
	#endregion

	#region ITEM_DESCRIPTION_ABSTRACT_METHODS
	public override string ResourcesPath()
	{	//Свойство возвращает имя Resources пути к спрайту
		return RESOURCES_PATH_MAN_ICONS;
	}

	public override bool BuyMethod(Singleton.Currency _currency)
	{	//Сотрудники покупаются через диалог подтверждения
        // Nothing is paid here: the hire happens only when the dialog is confirmed, yet the method
        // returns true right away.
        InfoActionDialogController.Instance().ShowDialog(
		LangManager.Translate("LBLY0418"),	//Придется заплатить зарплату сотруднику за сегодня. Хотите нанять?
		LangManager.Translate("LBLY0307"),	//ДА
		LangManager.Translate("LBLY0308"),	//НЕТ
		delegate () {
            Singleton.Instance.hrManager.RecruitMan(this, true /*OverrideLimit*/, true /*AdvancePayment*/);
        });

		return true;
	}	//BuyMethod()

	public override void AddShopTileButtonListeners(Button _button, WindowTileIniter _shopTileIniter, Singleton.Currency _currency)
	{	//Добавляем кнопкам плем листенеры
		UnityEngine.Events.UnityAction a = delegate () {
			//Проверка доступности покупок
			if(AdvanceSalary() > Singleton.Instance.gameDataManager.playerState.GetMoneyValue(_currency))
			{
				InfoActionDialogController.Instance().ShowDialogAddMoney(
				LangManager.Translate("LBLY0419")	//Не хватает средств для покупки сотрудника - вам будет доступен кредит.
			);
            } else {
				//Покупка
				BuyMethod(_currency);
			}
		};
		_button.onClick.AddListener(a);
	}	//AddShopTileButtonListeners()	

	public override GameObject GetTilePrefab(ItemPrefabType _prefabType = ItemPrefabType.Default)
	{	//Переопределенный метод, возвращает префаб тайла для иконки
		GameObject retVal = Singleton.Instance.uiManager.prefabWindowTileRecruitMan;
		switch(_prefabType)
		{
			case ItemPrefabType.OrderInfoItem:
				retVal = Singleton.Instance.uiManager.prefabWindowTileOrderInfoItem;
				break;
			case ItemPrefabType.NewLvlInfo:
				retVal = Singleton.Instance.uiManager.prefabWindowTileNewLvlInfo;
				break;
		}
		return retVal;
	}

	public string GetSalaryUnitText()
	{
		return string.Format("{0}{1}", salaryCurrency.ToDescription(), LangManager.Translate("LBLY0420") ); //  / день
	}

	public override void ShowMainEngineerMessage(bool _visibleBuyButtons = true, bool _allowBigScreen = true)
	{	//Метод показа сообщения главного инженера по описанию
		// _allowBigScreen is ignored and true is always passed.
		base.ShowMainEngineerMessage(_visibleBuyButtons, true);
		MainEngineerMessageWindowController.Instance.ShowMessage(this,  _visibleBuyButtons);
	}
	#endregion


	//Метод формирует строку с оплатой сотрудника в день и используемой валюте
	public string SalaryText()
	{	//Так как стоимость сотрудника оределяется только в руб, то всегда в руб
        return string.Format("{0} {1}", PriceValue(salaryCurrency), GetSalaryUnitText() );
	}	//Метод формирует строку с оплатой сотрудника в день и используемой валюте

	//Метод вохвращает строку с процентом брака
	public string DefectsPrcentText()
	{
		return string.Format("{0}%", (defects * 100).ToString("0"));
	}	//DefectsPrcentText()

	public float EfficiencyPercent()
	{	//Метод вохвращает процент эффективности сотрудника
		return efficiency * 100;
	}	

	public string EfficiencyPercentStr()
	{
		return string.Format("{0}%", EfficiencyPercent().ToString("0"));
	}

	//Метод поиска объекта специалиста кгласса ManDescription по его описанию
	public static ManDescription Find(ManState.ManType _manType, int _lvl, bool _showErrors = true)
	{	//Поиск по уровню и типу
		string manId = GetManItemId(_manType, _lvl);
		ManDescription retVal = (ManDescription)Singleton.Instance.emplAllList.Find(x => x.ItemId == manId);
		if(retVal == null && _showErrors)
		{
            Debug.LogError(string.Format("Сотрудник {0} не найден", manId));
		}
		return retVal;
	}	//Find()

	public static ManDescription Find(string _manId, bool _showErrors = true)
	{	//Поиск по ID
		ManDescription retVal = (ManDescription)Singleton.Instance.emplAllList.Find(x => x.ItemId == _manId);
		if(retVal == null && _showErrors)
		{
            Debug.LogError(string.Format("Сотрудник {0} не найден", _manId));
		}
		return retVal;
	}	
	
	public override int SortNum()
	{
		return -20; //Люди ниже всех
	}

	/// <summary>
	/// Returns the pay due up to the next payout. When that payout is less than a day away, the
	/// daily salary is scaled by the time left, e.g. 1000 with 6 hours left gives ceil(250) = 250.
	/// The minimum is 1, because a 0 would break the next-salary date in RecruitMan.
	/// </summary>
	public int AdvanceSalary()
	{
		int retVal = (int)PriceValue(salaryCurrency);
		try {
			TimeSpan nextSalaryTime = HRManager.GetNextSalaryTime(Singleton.CurrentDateTime) - Singleton.CurrentDateTime;
			double ts = nextSalaryTime.TotalSeconds;
			if(ts > 0 && ts < 86400) //Если меньше суток до выплаты зп персоналу, то возможно авансирование не полный день
			{
				//Округление авансирования вверх
				double dayPart = retVal / 86400.0;
				retVal = Mathf.CeilToInt((float)(dayPart * ts));

				//Если округлилось до нуля появляются проблемы в HRManager.RecruitMan - nextSalaryTime = _salaryTime.AddSeconds(0);  - параметр задает дату следующего получения	
				if(retVal < 1) retVal = 1;
			}
		} catch (Exception e) {
			Debug.LogError(string.Format("ManDescription.AdvanceSalary() | {0}", e.Message));
		}
		return retVal;
	}

	public GameObject Prefab {
		get {
			return BundleAssetManager.Instance.GetPrefab(PrefabId);
		}
	}

	public string PrefabId {
		get {
			// The bundle key is the lower-case type name plus the level; it must match the bundle
			// prefab names.
			return BUNDLENAME_PREFIX+manType.ToString().ToLower()+lvl.ToString();
		}
	}
}	//class ManDescription
