using System;

/// <summary>
/// A worker in a workshop.
/// </summary>
[Serializable]
public class ManState : SceneObjectState
{
	/// <summary>
	/// The names make the workers' ids and bundle names.
	/// </summary>
	public enum ManType
	{
		Engineer,
		Worker
	}

	public ManState(ManDescription _man) : base(_man.ItemId)
	{
		itemDescription = _man;
	}

	public ManDescription ManDescription
	{
		get { return (ManDescription)ItemDescription; }
	}
}
