/// <summary>
/// The factory's state: how far its machines may be improved.
/// </summary>
public class FactoryState
{
	public int maxMachineImproveLvl = MachineImprovementDescription.MAX_IMPROVE_LVL;

	public int MaxMachineImproveLvl()
	{
		return maxMachineImproveLvl;
	}
}
