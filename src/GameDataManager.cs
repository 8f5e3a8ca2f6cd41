using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The data of one game: the player, the factory, the workshops, the targets and what the
/// education and the hints have done.
/// </summary>
public class GameDataManager
{
	public const string PREFS_KEY_TRAFFIC_SOURCE = "TrafficSourceURL";

	public PlayerState playerState = new PlayerState();
	public FactoryState factoryState = new FactoryState();
	public SpecOfferManager specOfferManager = new SpecOfferManager();
	public PlayersTargetHintManager hintManager = new PlayersTargetHintManager();
	public List<WorkshopState> workshopList = new List<WorkshopState>();
	public List<PlayersTargetState> targetList = new List<PlayersTargetState>();
	public List<string> giftAdvertGottenList = new List<string>();
	public List<string> orderStopList = new List<string>();			//Заказы в стоп-листе
	public Dictionary<string, int> materialStock = new Dictionary<string, int>();	//Склад материалов
	/// <summary>
	/// The game version the player began with; the education tells new players from returning ones
	/// by it.
	/// </summary>
	public int startVersion = int.Parse(Singleton.Setting("GameVersion"));

	public int doneOrderCounter;
	public bool educationIsActive;
	public float repairResearchSpreedFactor;

	public bool isFactoryEmplsEduDone;
	public bool isFactoryEmplsUnlocked;
	public bool isFactoryFameEduDone;
	public bool isFactoryFameUnlocked;
	public bool isFactoryTechnologyEduDone;
	public bool isFactoryTechnologyUnlocked;
	public bool isMatch3EduDone;

	/// <summary>
	/// Kept on the device, outside the game's data.
	/// </summary>
	public static string TrafficSourceURL
	{
		get { return PlayerPrefs.GetString(PREFS_KEY_TRAFFIC_SOURCE); }
		set { PlayerPrefs.SetString(PREFS_KEY_TRAFFIC_SOURCE, value); }
	}
}
