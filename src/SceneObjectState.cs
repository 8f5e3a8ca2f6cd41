using System;

/// <summary>
/// Base of the states of things in the game; a state keeps its item's id and finds its description
/// by it.
/// </summary>
[Serializable]
public class SceneObjectState
{
	protected string itemId;
	[NonSerialized] protected ItemDescription itemDescription;

	protected SceneObjectState(string _id)
	{
		itemId = _id;
	}

	public ItemDescription ItemDescription
	{
		get
		{
			if (itemDescription == null)
			{
				itemDescription = ItemDescription.FindById(itemId);
			}
			return itemDescription;
		}
	}

	/// <summary>
	/// The prefix of the state's ids: its class name and "_".
	/// </summary>
	public virtual string SceneObjectIdPrefix()
	{
		return GetType().Name + "_";
	}
}
