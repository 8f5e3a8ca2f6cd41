using UnityEngine;
using UnityEngine.UI;

public class MaterialDescription : ItemDescription {
	
	/// <summary>
	/// Member names must match prefab names, and the numeric values feed expUp, so the order must
	/// not change.
	/// </summary>
	public enum MaterialType
	{    //Типы материалов  //Должно соответствовать названиям префабов
		[EnumDisplayTxt("LBLY0192")]	//Пусто
		None,                   //0

		[EnumDisplayTxt("LBLY0193")]	//Клин из стали (пруток стальной)
		SteelRod,               //1
		[EnumDisplayTxt("LBLY0194")]	//Клин из алюминия (пруток алюминиевый)
		AluminumRod,            //2
		[EnumDisplayTxt("LBLY0195")]	//Клин из латуни (пруток медный жёлтый)
		BrassRod,               //3
		[EnumDisplayTxt("LBLY0196")]	//Клин из меди (пруток медный красный)
		CopperRod,              //4

		[EnumDisplayTxt("LBLY0197")]	//Гексаэдр из стали
		SteelHexahedron,        //5
		[EnumDisplayTxt("LBLY0198")]	//Гексаэдр из алюминия		
		AluminumHexahedron,     //6
		[EnumDisplayTxt("LBLY0199")]	//Гексаэдр из латуни
		BrassHexahedron,        //7
		[EnumDisplayTxt("LBLY0200")]	//Гексаэдр из меди
		CopperHexahedron,       //8

		[EnumDisplayTxt("LBLY0201")]	//Квадрат восьмиугольный из стали
		SteelSquare,            //9
		[EnumDisplayTxt("LBLY0202")]	//Квадрат восьмиугольный из алюминия
		AluminumSquare,         //10
		[EnumDisplayTxt("LBLY0203")]	//Квадрат восьмиугольный из латуни
		BrassSquare,            //11
		[EnumDisplayTxt("LBLY0204")]	//Квадрат восьмиугольный из меди
		CopperSquare,           //12

		[EnumDisplayTxt("LBLY0205")]	//Лист прямоугольный из стали	
		SteelSheet,             //13
		[EnumDisplayTxt("LBLY0206")]	//Лист прямоугольный из алюминия			
		AluminumSheet,          //14
		[EnumDisplayTxt("LBLY0207")]	//Лист прямоугольный из латуни	
		BrassSheet,             //15
		[EnumDisplayTxt("LBLY0208")]	//Лист прямоугольный из меди	
		CopperSheet,            //16

		[EnumDisplayTxt("LBLY0209")]	//Труба из стали	
		SteelPipe,              //17
		[EnumDisplayTxt("LBLY0210")]	//Труба из алюминия	
		AluminumPipe,           //18
		[EnumDisplayTxt("LBLY0211")]	//Труба из латуни	
		BrassPipe,              //19
		[EnumDisplayTxt("LBLY0212")]	//Труба из меди	
		CopperPipe,             //20
	};

	public MaterialDescription(MaterialType _materialType) : base(_materialType.ToString())
	{
        materialType = _materialType;
		// Experience grows with the enum position, e.g. SteelRod (1) gives 2.
		expUp = (int)_materialType + 1;

		tileTxt = _materialType.ToDescription();
		// Materials become available at player level 2, whatever the level file says.
		playerLvl = 2;	//Другой уровень доступности для материалов (materials match3.lvl.txt не меняется)
	}

	#region CONSTANTS
	//Ресурсы иконок гранней
	public const string RESOURCES_PATH_MATERIAL_ICONS = "MaterialIcons/";
	#endregion

	#region VALUES
	public MaterialType materialType;	//Тип материала
	#endregion

	#region ITEM_DESCRIPTION_OVERRIDES
	public override string ResourcesPath()
	{	//Свойство возвращает имя Resources пути к спрайту
		return RESOURCES_PATH_MATERIAL_ICONS;
	}

	public override bool BuyMethod(Singleton.Currency _currency)
	{
		// The purchase happens inside the dialog, so true only means the dialog was opened.
		Singleton.Instance.materialManager.BuyMaterialDialog(this, _currency);
		return true;
	}
	public override void AddShopTileButtonListeners(Button _button, WindowTileIniter _shopTileIniter, Singleton.Currency _currency)
	{
		_button.onClick.AddListener
		(
		delegate() {
			BuyMethod(_currency);
		});
	}
	public override void ShowMainEngineerMessage(bool _visibleBuyButtons = true, bool _allowBigScreen = true)
	{	//Метод показа сообщения главного инженера по описанию
		// As with workers, a big screen is always allowed.
		base.ShowMainEngineerMessage(_visibleBuyButtons, true);
		MainEngineerMessageWindowController.Instance.ShowMessage(this, _visibleBuyButtons);
	}
	public override void ShowMainEngineerMessageFromOrderInfo(OrderDescription _orderDescription, bool _visibleBuyButtons = true)
	{	//Метод вызова сообщения от главного инженера из описания из описания заказа
		base.ShowMainEngineerMessageFromOrderInfo(_orderDescription, _visibleBuyButtons);
		MainEngineerMessageWindowController.Instance.PostShowInitMaterialFromOrder(_orderDescription, this);
	}

	public override bool ShowInLvlInfoWindow()
	{	//Метод, определяющий, отображать ли описание в окне информации о новом уровне
		return false;
	}
	#endregion
}	//Материал
