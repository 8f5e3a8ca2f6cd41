using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
/// Base of the classes that save game data.
/// </summary>
public abstract class AbstractDataSaveManager
{
	public static BinaryFormatter ConstructBinaryFormatter()
	{
		return new BinaryFormatter();
	}
}
