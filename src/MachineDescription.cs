using UnityEngine;

/// <summary>
/// A machine of the factory: its model, footprint, life and place of its worker.
/// </summary>
public class MachineDescription : ItemDescription
{
	public enum KindOfMachine
	{
		Turning,
		Milling,
		TurningCNC,
		FlatGrinding,
		Drilling,
		RoundGrinding,
		BandSawMachine,
		CrankPress,
		VerticalMachiningCenter,
		GuillotineShears,
		AutomaticLathe,
		PipecuttingMachineCNC,
		HorizontalBoringMachine,
		LatheBoringMachiningCenter,
		LaserCuttingMachine,
		FiveAxialMachiningCenter,
		RoboticProductionLine,
		SheetPress
	};

	public enum TypeOfMachine
	{
		CT16k20, STM_V, CT16k25, STM_H, SMECPL1600, CT6180, PSH7140, STD30, KSH1432, STD40, LP350, SMECPL25,
		KP30, STM_T, VTM3L, CT61100, SMECPL45, VTM9L, GN10, STD50, TA200, LCV380, CT61160, TN600, TK611C,
		VTM15L, SMECPL80, KTM25, LM50, V300, V700, RB400, V4000, LCV500, LG67
	};

	public const string RESOURCES_PATH_MACHINE_ICONS = "MachineIcons/";
	/// <summary>
	/// 43200 seconds, half a day.
	/// </summary>
	public const int LIFE_TIME_PER_REPAIR = 43200;	//Секунд жизни станка на один ремонт

	public KindOfMachine kindOfMachine;
	public TypeOfMachine typeOfMachine;
	public int lifeTime;	//Время жизни, секунд
	public int maxRepair;	//Сколько раз станок можно починить
	public int tileWidth;
	public int tileHeight;
	public int workersLvl;
	public int profitGoldPerDay;
	public bool isRobot;
	public bool scaleIcon = true;
	public string offerWindowTypeName;
	public Vector2 zeroTilePos;
	public Vector2 offsetWorkerPos;

	public MachineDescription(KindOfMachine _kind, TypeOfMachine _type) : base(_type.ToString())
	{
		kindOfMachine = _kind;
		typeOfMachine = _type;
	}

	public string PrefabId
	{
		// E.g. CT16k20 gives "ct16k20".
		get { return typeOfMachine.ToString().ToLower(); }
	}

	/// <summary>
	/// A repair for each half day of life, e.g. 1.75 days give 3.
	/// </summary>
	public void InitMaxRepair()
	{
		// Integer division rounds down; a lifeTime under 43200 gives 0 repairs.
		maxRepair = lifeTime / LIFE_TIME_PER_REPAIR;
	}

	public override string ResourcesPath()
	{
		return RESOURCES_PATH_MACHINE_ICONS;
	}

	public override bool ScaleIcon()
	{
		return scaleIcon;
	}
}
