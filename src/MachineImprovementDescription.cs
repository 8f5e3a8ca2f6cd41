/*
 * Describes one purchasable step of a machine upgrade of one of three kinds, priced from the
 * machine's own prices. Construct creates the instance and runs Init, which reads the machine's
 * current level for that kind (one lower when preCurrentLvl is set), derives the price factor,
 * experience reward and percent for the next step, then fills the percent into the translated
 * description template. BuyMethod validates funds, commits payment, raises the machine's level and
 * confirms the tutorial target. The static GetImprovmentPercentByLvl gives the cumulative bonus as
 * a fraction without needing an instance.
 */
using UnityEngine;
using UnityEngine.UI;


public class MachineImprovementDescription : ItemDescription
{	//Класс описания улучшения станка


	/// <summary>
	/// Each value's name, via ToString in the constructor, becomes the item id passed to the base
	/// class; the attributes give translation keys for display.
	/// </summary>
	public enum ImprovementType
	{
		[EnumDisplayTxt("LBLY0189")]	//Производительность
		Performance,
		[EnumDisplayTxt("LBLY0190")]	//Надежность
		Reliability,
		[EnumDisplayTxt("LBLY0191")]	//Износостойкость
		Durability
	};

	public const string RESOURCES_PATH_MACHINE_IMPROVEMENT = "MachineImprovement/";

	public const string IMPROVEMENT_ITEM_NAME = "DefaultImprovement";

	/// <summary>
	/// Percent gained at each level. Performance and Reliability share the same steps, while
	/// Durability differs at levels 3 and 5. The static method sums steps for every kind, but the
	/// instance path sums them only for Durability.
	/// </summary>
	public const int IMP_VALUE_PERFORMANCE_LVL_1 = 5;
	public const int IMP_VALUE_PERFORMANCE_LVL_2 = 10;
	public const int IMP_VALUE_PERFORMANCE_LVL_3 = 20;
	public const int IMP_VALUE_PERFORMANCE_LVL_4 = 45;
	public const int IMP_VALUE_PERFORMANCE_LVL_5 = 75;

	public const int IMP_VALUE_RELIABILITY_LVL_1 = 5;
	public const int IMP_VALUE_RELIABILITY_LVL_2 = 10;
	public const int IMP_VALUE_RELIABILITY_LVL_3 = 20;
	public const int IMP_VALUE_RELIABILITY_LVL_4 = 45;
	public const int IMP_VALUE_RELIABILITY_LVL_5 = 75;

	public const int IMP_VALUE_DURABILITY_LVL_1 = 5;
	public const int IMP_VALUE_DURABILITY_LVL_2 = 10;
	public const int IMP_VALUE_DURABILITY_LVL_3 = 25;
	public const int IMP_VALUE_DURABILITY_LVL_4 = 45;
	public const int IMP_VALUE_DURABILITY_LVL_5 = 65;

	public const int MAX_IMPROVE_LVL = 5;

	/// <summary>
	/// Protected so that instances come from Construct, which runs Init; an instance built without
	/// Init has no description template, level-derived percent or prices set.
	/// </summary>
	protected MachineImprovementDescription(MachineState _machineState, ImprovementType _type, bool _preCurrentLvl = false) : base(_type.ToString())
	{	//Конструктор класса
		machineState = _machineState;
		improvementType = _type;
		preCurrentLvl = _preCurrentLvl;
	}

	#region VALUES
	protected MachineState machineState;	//Описание состояния станка
	protected ImprovementType improvementType;	//Тип улучшения

	protected int currentLvl;	//Текущий уровень улучшения

	protected float currentImprovementPercent;	//Вычисляемый в InitFromLvl() процент улучшения
	protected bool preCurrentLvl;	//Модицикатор текущего уровня, запрос на один шаг назад

	//Настройки процентов улучшения параметров станка
	protected float percentLvl_1;
	protected float percentLvl_2;
	protected float percentLvl_3;
	protected float percentLvl_4;
	protected float percentLvl_5;

	public float CurrentImprovementPercent	//Вычисляемый процент улучшения свойства
	{
		get
		{
			return currentImprovementPercent;
		}
	}
	public float CurrentImprovementPercentPartOfOne	//Вычисляемый процент улучшения свойства  в долях единицы
	{
		get
		{
			return currentImprovementPercent / 100f;
		}
	}
	#endregion





	#region BUTTONS_ACCESSORS
	/// <summary>
	/// The listener validates funds, closes any open engineer message and only then calls
	/// BuyMethod, which runs the same check again before paying.
	/// </summary>
	public override void AddShopTileButtonListeners(Button _button, WindowTileIniter _shopTileIniter, Singleton.Currency _currency)
	{
		_button.onClick.AddListener(delegate () {
            //Проверка доступности покупки
            if (Singleton.Instance.gameManager.ValidateBuy(
                this,
                _currency,
                LangManager.Translate("LBLY0410")	//Для улучшения станка нужны следующие ресурсы:
            ))
            {
                MainEngineerMessageWindowController.Instance.CloseIfActive();
                BuyMethod(_currency);
            }
        });
	}
	#endregion

	#region ITEM_DESCRIPTION_ABSTRACT_METHODS
	/// <summary>
	/// Returns false with no side effects if ValidateBuy fails. Otherwise it commits the negated
	/// price in the chosen currency with expUp as the experience reward, bumps the machine's level
	/// for this kind, plays the sound and completes the tutorial target if it is active. This
	/// instance's level and prices are not updated, so a new Construct call is needed to describe
	/// the following step.
	/// </summary>
	public override bool BuyMethod(Singleton.Currency _currency)
	{	//Метод вызываемый при покупке улучшения	

        //Проверка доступности покупки
        if (!Singleton.Instance.gameManager.ValidateBuy(
		this, 
		_currency, 
		LangManager.Translate("LBLY0410")	//Для улучшения станка нужны следующие ресурсы:
	))
        {
            return false;
        }

		//Коммит транзакции оплаты
		Singleton.Instance.gameDataManager.playerState.CommitBuyTrans(_currency, -PriceValue(_currency), expUp, true);	

		//Обновление параметров станка
		switch(improvementType)
		{
			case ImprovementType.Performance:
				machineState.AddPerformanceLvl();
				break;
			case ImprovementType.Reliability:
				machineState.AddReliabilityLvl();
				break;
			case ImprovementType.Durability:
				machineState.AddDurabilityLvl();
				break;
		}

		SoundManager.Instance().PlayMachineImprovement();

		//Если действует обучающий таргет улучшения станка - подтверждаем его
		if(PlayersTargetState.TargetIsActive(PlayersTargetState.TargetType.EduMachineImprove))
		{
			PlayersTargetState.TargetSetDone(PlayersTargetState.TargetType.EduMachineImprove);
		}
		return true;
	}

	public override string ResourcesPath()
	{	//Возвращает базовый путь к ресурсу такой категории
		return RESOURCES_PATH_MACHINE_IMPROVEMENT;
	}
	#endregion

	#region INIT_METHODS
	/// <summary>
	/// Order matters: InitValuesFromType sets currentLvl, the template and the step percents that
	/// InitValuesFromLvl reads, and InitDescription needs both the template and the computed
	/// percent.
	/// </summary>
	protected void Init()
	{	//Метод общей инициализации улучшения станка
		InitValuesFromType();
		InitValuesFromLvl();

		InitDescription();
	}

	protected void InitDescription()
	{	//Инициализация описания
		// The template has a {0} slot for the percent, so Durability at currentLvl 1 shows 15 (5 +
		// 10).
		description = string.Format(description, currentImprovementPercent);
	}

	/// <summary>
	/// With _nextLvl the level is raised by one first. Durability sums every step up to that level,
	/// e.g. _lvl 2 with _nextLvl gives 5 + 10 + 25 = 40, and below 1 it yields 0. The other kinds
	/// ignore _lvl and return _percentValue unchanged.
	/// </summary>
	public float GetPercentByLvl(int _lvl, float _percentValue, bool _nextLvl = false)
	{	//Возвращает значение по параметру lvl и переданному percentValue
		float retValue = 0;
		if(_nextLvl)
		{
			_lvl++;
		}

		if(improvementType == ImprovementType.Durability)
		{	//Для улучшения Durability проценты накапливаются до максимума
			if(_lvl >= 1)
			{
				retValue += IMP_VALUE_DURABILITY_LVL_1;
			}
			if(_lvl >= 2)
			{
				retValue += IMP_VALUE_DURABILITY_LVL_2;
			}
			if(_lvl >= 3)
			{
				retValue += IMP_VALUE_DURABILITY_LVL_3;
			}
			if(_lvl >= 4)
			{
				retValue += IMP_VALUE_DURABILITY_LVL_4;
			}
			if(_lvl >= 5)
			{
				retValue += IMP_VALUE_DURABILITY_LVL_5;
			}
		} else {
			retValue = _percentValue;

		}
		return retValue;
	}
	protected void InitValuesFromLvl()
	{	//Метод инициализации значений из текущего уровня
		float priceRUBFactor = 1f;

		// Each case prices the step from currentLvl to currentLvl + 1: the factor scales the
		// machine's prices, expUp is the experience reward, and the percent is that of the next
		// level. Levels outside 0 to 4 match no case, leaving the factor at 1, expUp as it was and
		// the percent at 0.
		switch(currentLvl)
		{
			case 0:
				priceRUBFactor = .05f;
				expUp = 1;
				currentImprovementPercent = GetPercentByLvl(currentLvl, percentLvl_1, true);
				break;
			case 1:
				priceRUBFactor = .15f;
				expUp = 2;
				currentImprovementPercent = GetPercentByLvl(currentLvl, percentLvl_2, true);
				break;
			case 2:
				priceRUBFactor = .30f;
				expUp = 5;
				currentImprovementPercent = GetPercentByLvl(currentLvl, percentLvl_3, true);
				break;
			case 3:
				priceRUBFactor = .60f;
				expUp = 10;
				currentImprovementPercent = GetPercentByLvl(currentLvl, percentLvl_4, true);
				break;
			case 4:
				priceRUBFactor = 1f;
				expUp = 30;
				currentImprovementPercent = GetPercentByLvl(currentLvl, percentLvl_5, true);
				break;
		}
		
		// Rubles are charged only when the machine itself has a ruble price and only for steps
		// below currentLvl 4. Example with a stock factor of 1: a machine price of 12345 at
		// currentLvl 1 gives (int)(12345 × 0.15) = 1851, which is rounded down to 1800. Any result
		// under 100 is raised to 100.
		if(machineState.ItemDescription.priceRUB > 0 && currentLvl < 4)
		{
			priceRUB = (int)(machineState.ItemDescription.priceRUB * priceRUBFactor);
			#region STOCK_OFERRS
			priceRUB = priceRUB * StockManager.Instance.ImproveMachinePriceRubFactor;
            #endregion
            priceRUB -= priceRUB % 100; //Округление цены до сотен

            if (priceRUB < 100)
                priceRUB = 100; //Минимальная стоимость
		} else {
			priceRUB = 0;
		}
		#region STOCK_OFERRS
		// Gold uses the same level factor times the stock gold factor, truncated to int. The floor
		// of 1 means a machine with no gold price still yields a gold price of 1.
		priceGold = (int)(machineState.ItemDescription.priceGold * priceRUBFactor * StockManager.Instance.ImproveMachinePriceGoldFactor);
		#endregion
		if (priceGold < 1)
			priceGold = 1; //Минимальная стоимость

		#region STOCK_OFERRS
		priceCrystal = (int)(machineState.ItemDescription.priceGold * priceRUBFactor * StockManager.Instance.ImproveMachinePriceGoldFactor * StockManager.Instance.CrystalCurrencyRate);
		#endregion
		if (priceCrystal < 1)
			priceCrystal = 1; //Минимальная стоимость
	}	//InitValuesFromLvl()

	protected void InitValuesFromType()
	{	//Метод инициализации значений из типа улучшения
		switch(improvementType)
		{
			case ImprovementType.Performance:
				currentLvl = machineState.PerformanceLvl;
				description = LangManager.Translate("LBLY0411");	//Увеличивает производительность станка на {0}%.
					
				percentLvl_1 = IMP_VALUE_PERFORMANCE_LVL_1;
				percentLvl_2 = IMP_VALUE_PERFORMANCE_LVL_2;
				percentLvl_3 = IMP_VALUE_PERFORMANCE_LVL_3;
				percentLvl_4 = IMP_VALUE_PERFORMANCE_LVL_4;
				percentLvl_5 = IMP_VALUE_PERFORMANCE_LVL_5;
				break;
			case ImprovementType.Reliability:
				currentLvl = machineState.ReliabilityLvl;
				description = LangManager.Translate("LBLY0412");	//Увеличивает надежность станка на {0}%.

				percentLvl_1 = IMP_VALUE_RELIABILITY_LVL_1;
				percentLvl_2 = IMP_VALUE_RELIABILITY_LVL_2;
				percentLvl_3 = IMP_VALUE_RELIABILITY_LVL_3;
				percentLvl_4 = IMP_VALUE_RELIABILITY_LVL_4;
				percentLvl_5 = IMP_VALUE_RELIABILITY_LVL_5;
				break;
			case ImprovementType.Durability:
				currentLvl = machineState.DurabilityLvl;
				description = LangManager.Translate("LBLY0413");	//Увеличивает износостойкость станка на {0}%.

				percentLvl_1 = IMP_VALUE_DURABILITY_LVL_1;
				percentLvl_2 = IMP_VALUE_DURABILITY_LVL_2;
				percentLvl_3 = IMP_VALUE_DURABILITY_LVL_3;
				percentLvl_4 = IMP_VALUE_DURABILITY_LVL_4;
				percentLvl_5 = IMP_VALUE_DURABILITY_LVL_5;
				break;
		}

		// With preCurrentLvl the instance describes the step already bought. For example, a
		// machine at Performance level 3 yields currentLvl 2 and the level 3 bonus. At level 0
		// this gives -1, which InitValuesFromLvl matches to no case.
		if(preCurrentLvl)
		{
			currentLvl--;
		}
	}
	#endregion
	#region STATIC_METHODS
	public static MachineImprovementDescription Construct(MachineState _machineState, ImprovementType _type, bool _preCurrentLvl = false)
	{	//Простой конструктор улучшения станка
		MachineImprovementDescription retVal = new MachineImprovementDescription(_machineState, _type, _preCurrentLvl);
		retVal.Init();
		return retVal;
	}
	#endregion

	#region ITEM_DESCRIPTION
	/// <summary>
	/// Offered only while the level to be bought stays within the factory's limit, i.e. currentLvl
	/// is below MaxMachineImproveLvl.
	/// </summary>
	public override bool IsAvailable()
	{
		return base.IsAvailable() && currentLvl < Singleton.Instance.gameDataManager.factoryState.MaxMachineImproveLvl();
	}

	public override string Name()
	{	//Свойство возвращает имя объекта
        string retName = "";
		// Names show the level being bought, so currentLvl 2 puts the number 3 between the kind's
		// label and the closing translated text.
		int nextLvl = currentLvl + 1;

		switch(improvementType)
		{
			case ImprovementType.Performance:
				retName = string.Format("{0} {1}{2}", LangManager.Translate("LBLY0414"), nextLvl, LangManager.Translate("LBLY0417")); //Улучшение производительности(ур.
				break;
			case ImprovementType.Reliability:
				retName = string.Format("{0} {1}{2}", LangManager.Translate("LBLY0415"), nextLvl, LangManager.Translate("LBLY0417")); //Улучшение надежности(ур.
				break;
			case ImprovementType.Durability:
				retName = string.Format("{0} {1}{2}", LangManager.Translate("LBLY0416"), nextLvl, LangManager.Translate("LBLY0417")); //Улучшение износостойкости(ур.
				break;
		}

		return retName;
	}

	public override bool ScaleIcon()
	{
		return false;
	}
	#endregion


	#region STATIC_METHODS
	/// <summary>
	/// Sums every step of the given kind from level 1 up to _lvl and returns the total as a
	/// fraction of one. Performance at level 3 gives (20 + 10 + 5) / 100 = 0.35, and Durability at
	/// level 5 gives 150 / 100 = 1.5. Levels of 0 or below give 0, and levels above MAX_IMPROVE_LVL
	/// count as the maximum.
	/// </summary>
	public static float GetImprovmentPercentByLvl(ImprovementType _improvementType, int _lvl)
	{	//Метод возвращает процент улучшения для конкретного типа и уровня улучшения
		float retVal = 0;
		switch(_improvementType)
		{
			case ImprovementType.Performance:
				if(_lvl >= MAX_IMPROVE_LVL)
				{
					retVal += IMP_VALUE_PERFORMANCE_LVL_5;
				}
				if(_lvl >= MAX_IMPROVE_LVL - 1)
				{
					retVal += IMP_VALUE_PERFORMANCE_LVL_4;
				}
				if(_lvl >= MAX_IMPROVE_LVL - 2)
				{
					retVal += IMP_VALUE_PERFORMANCE_LVL_3;
				}
				if(_lvl >= MAX_IMPROVE_LVL - 3)
				{
					retVal += IMP_VALUE_PERFORMANCE_LVL_2;
				}
				if(_lvl >= MAX_IMPROVE_LVL - 4)
				{
					retVal += IMP_VALUE_PERFORMANCE_LVL_1;
				}
				break;
			case ImprovementType.Reliability:
				if(_lvl >= MAX_IMPROVE_LVL)
				{
					retVal += IMP_VALUE_RELIABILITY_LVL_5;
				}
				if(_lvl >= MAX_IMPROVE_LVL - 1)
				{
					retVal += IMP_VALUE_RELIABILITY_LVL_4;
				}
				if(_lvl >= MAX_IMPROVE_LVL - 2)
				{
					retVal += IMP_VALUE_RELIABILITY_LVL_3;
				}
				if(_lvl >= MAX_IMPROVE_LVL - 3)
				{
					retVal += IMP_VALUE_RELIABILITY_LVL_2;
				}
				if(_lvl >= MAX_IMPROVE_LVL - 4)
				{
					retVal += IMP_VALUE_RELIABILITY_LVL_1;
				}
				break;
			case ImprovementType.Durability:
				if(_lvl >= MAX_IMPROVE_LVL)
				{
					retVal += IMP_VALUE_DURABILITY_LVL_5;
				}
				if(_lvl >= MAX_IMPROVE_LVL - 1)
				{
					retVal += IMP_VALUE_DURABILITY_LVL_4;
				}
				if(_lvl >= MAX_IMPROVE_LVL - 2)
				{
					retVal += IMP_VALUE_DURABILITY_LVL_3;
				}
				if(_lvl >= MAX_IMPROVE_LVL - 3)
				{
					retVal += IMP_VALUE_DURABILITY_LVL_2;
				}
				if(_lvl >= MAX_IMPROVE_LVL - 4)
				{
					retVal += IMP_VALUE_DURABILITY_LVL_1;
				}
				break;
		}

		if(retVal > 0)
		{
			retVal = retVal / 100f;
		}

		return retVal;
	}
	#endregion

}	//Machine_Imrpovement_Description
