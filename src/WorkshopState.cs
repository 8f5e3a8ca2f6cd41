using System;
using System.Collections.Generic;

/// <summary>
/// A workshop of the factory, with its machines and workers.
/// </summary>
[Serializable]
public class WorkshopState : SceneObjectState
{
	public List<MachineState> machinesInsideList = new List<MachineState>();
	public List<ManState> workersInsideList = new List<ManState>();

	public WorkshopState(WorkshopDescription _workshop) : base(_workshop.ItemId)
	{
		itemDescription = _workshop;
	}

	public string WorkshopId
	{
		get { return itemId; }
	}
}
