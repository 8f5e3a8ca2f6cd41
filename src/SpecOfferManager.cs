/// <summary>
/// The special offer: which machine the settings file offers now.
/// </summary>
public class SpecOfferManager
{
	public bool IsCurrentMachine(MachineDescription _machine)
	{
		return _machine != null && _machine.ItemId == Singleton.Setting("SpecOfferMachine");
	}
}
