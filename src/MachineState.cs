/*
 * Ties a placed machine to its description and counts three improvement levels, each starting at 0
 * on construction and raised by one per call, with no cap here.
 */
using System;

/// <summary>
/// A machine in a workshop, with the levels of its improvements.
/// </summary>
[Serializable]
public class MachineState : SceneObjectState
{
	protected int performanceLvl;
	protected int reliabilityLvl;
	protected int durabilityLvl;

	public MachineState(MachineDescription _machine) : base(_machine.ItemId)
	{
		itemDescription = _machine;
	}

	public MachineDescription MachineDescription
	{
		// Casts the base's description; the constructor stores the MachineDescription it was
		// given.
		get { return (MachineDescription)ItemDescription; }
	}

	public int PerformanceLvl
	{
		get { return performanceLvl; }
	}

	public int ReliabilityLvl
	{
		get { return reliabilityLvl; }
	}

	public int DurabilityLvl
	{
		get { return durabilityLvl; }
	}

	public void AddPerformanceLvl()
	{
		performanceLvl++;
	}

	public void AddReliabilityLvl()
	{
		reliabilityLvl++;
	}

	public void AddDurabilityLvl()
	{
		durabilityLvl++;
	}
}
