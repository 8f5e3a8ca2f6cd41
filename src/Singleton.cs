using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The game's root object in the scene: builds a new game in Awake and holds the game's managers
/// and data.
/// </summary>
public class Singleton : MonoBehaviour
{
	public enum Currency
	{
		RUB,
		Gold,
		Crystal
	};

	public const string SETTINGS_RESOURCE = "Settings";
	public const char LIST_DELIMITER = ',';
	public const char FIELD_DELIMITER = '|';

	public static bool isLvlUpTime = false;		//Показывается повышение уровня
	public static bool isTakeOrderTime = false;	//Игрок берет заказ
	public static int match3OpenLevel;

	public CamController camController;
	public GameManager gameManager;
	public UIManager uiManager;
	public bool camIsMoveble;

	public HRManager hrManager;
	public MaterialManager materialManager;
	public GameDataManager gameDataManager;
	public WorkshopState workshopState;
	public List<ItemDescription> emplAllList = new List<ItemDescription>();
	// The factory services that ImproveFactoryServicesWindow lists by direction
	public List<ImproveFactoryServiceDescription> factoryServiceList = new List<ImproveFactoryServiceDescription>();
	// The catalogues of machines and materials, built once at the game's start
	public MachineItemRepository machineItemRepository;
	public MaterialItemRepository materialItemRepository;

	private static Dictionary<string, string> settings;

	private static Singleton instance;
	public static Singleton Instance
	{
		get
		{
			if (!instance)
			{
				Singleton[] objs = Resources.FindObjectsOfTypeAll<Singleton>();
				if (objs.Length > 0)
				{
					instance = objs[0];
				}
			}
			return instance;
		}
	}

	public static DateTime CurrentDateTime
	{
		get { return DateTime.Now; }
	}

	/// <summary>
	/// A new game: the machine and material catalogues; the employees to hire, the factory
	/// services, the workshops and the game's data, all from the settings file; the first workshop
	/// is the current one.
	/// </summary>
	protected void Awake()
	{
		instance = this;
		hrManager = new HRManager();
		materialManager = new MaterialManager();
		gameDataManager = new GameDataManager();
		machineItemRepository = new MachineItemRepository();
		materialItemRepository = new MaterialItemRepository();

		//Сотрудники: тип|уровень|валюта зарплаты|зарплата|эффективность|брак|опыт
		foreach (string[] lFields in SettingList("Employees"))
		{
			ManDescription lMan = new ManDescription((ManState.ManType)Enum.Parse(typeof(ManState.ManType), lFields[0]), int.Parse(lFields[1]));
			lMan.salaryCurrency = (Currency)Enum.Parse(typeof(Currency), lFields[2]);
			if (lMan.salaryCurrency == Currency.Gold)
			{
				lMan.priceGold = ParseFloat(lFields[3]);
			}
			else
			{
				lMan.priceRUB = ParseFloat(lFields[3]);
			}
			lMan.efficiency = ParseFloat(lFields[4]);
			lMan.defects = ParseFloat(lFields[5]);
			lMan.lvlUpExp = ParseFloat(lFields[6]);
			emplAllList.Add(lMan);
		}

		//Услуги фабрики: id|направление|руб|золото|уровень
		foreach (string[] lFields in SettingList("FactoryServices"))
		{
			ImproveFactoryServiceDescription lService = new ImproveFactoryServiceDescription(lFields[0], (ImproveFactoryServiceDescription.FactoryDirection)Enum.Parse(typeof(ImproveFactoryServiceDescription.FactoryDirection), lFields[1]));
			SetPrices(lService, lFields, 2);
			factoryServiceList.Add(lService);
		}

		//Цеха: id|руб|золото|уровень|время строительства|ключ названия|ключ описания
		foreach (string[] lFields in SettingList("Workshops"))
		{
			WorkshopDescription lWorkshop = new WorkshopDescription(lFields[0]);
			SetPrices(lWorkshop, lFields, 1);
			lWorkshop.buildingTime = int.Parse(lFields[4]);
			lWorkshop.tileTxt = LangManager.Translate(lFields[5]);
			lWorkshop.description = LangManager.Translate(lFields[6]);
			gameDataManager.workshopList.Add(new WorkshopState(lWorkshop));
		}
		workshopState = gameDataManager.workshopList[0];
	}

	// Fields from _first on: price in roubles, price in gold, player level
	protected static void SetPrices(ItemDescription _item, string[] _fields, int _first)
	{
		_item.priceRUB = ParseFloat(_fields[_first]);
		_item.priceGold = ParseFloat(_fields[_first + 1]);
		_item.playerLvl = int.Parse(_fields[_first + 2]);
	}

	public bool IsGameDataManagerNotNull()
	{
		return gameDataManager != null;
	}

	#region SETTINGS
	/// <summary>
	/// A value of the settings file (Resources/Settings.txt, "key=value" lines): the start values,
	/// the offer, the server address and the support and privacy addresses.
	/// </summary>
	public static string Setting(string _key)
	{
		if (settings == null)
		{
			settings = new Dictionary<string, string>();
			foreach (string lLine in Resources.Load<TextAsset>(SETTINGS_RESOURCE).text.Split('\n'))
			{
				int lPos = lLine.IndexOf('=');
				if (lPos > 0)
				{
					settings[lLine.Substring(0, lPos).Trim()] = lLine.Substring(lPos + 1).Trim();
				}
			}
		}
		return settings[_key];
	}

	public static float SettingFloat(string _key)
	{
		return ParseFloat(Setting(_key));
	}

	// A list setting: entries split by ',', fields by '|'
	protected static IEnumerable<string[]> SettingList(string _key)
	{
		foreach (string lEntry in Setting(_key).Split(LIST_DELIMITER))
		{
			yield return lEntry.Trim().Split(FIELD_DELIMITER);
		}
	}

	protected static float ParseFloat(string _value)
	{
		return float.Parse(_value, CultureInfo.InvariantCulture);
	}
	#endregion

	#region STATIC_UTILS
	public static string Int2Str(int _value)
	{
		return _value.ToString(CultureInfo.InvariantCulture);
	}

	public static string Float2StrInt(float _value)
	{
		return Int2Str((int)Math.Round(_value, MidpointRounding.AwayFromZero));
	}

	/// <summary>
	/// Example: "FF2F2FFF" gives red 1, green 0.184, blue 0.184, alpha 1.
	/// </summary>
	public static Color ParseHexStringColor(string _hex)
	{
		float[] lParts = new float[4];
		for (int i = 0; i < 4; i++)
		{
			lParts[i] = int.Parse(_hex.Substring(i * 2, 2), NumberStyles.HexNumber) / 255f;
		}
		return new Color(lParts[0], lParts[1], lParts[2], lParts[3]);
	}

	public static void SendSupportEmail()
	{
		Application.OpenURL(string.Format("mailto:{0}?subject={1}", Setting("SupportEmail"), SystemInfo.deviceUniqueIdentifier));
	}
	#endregion
}
