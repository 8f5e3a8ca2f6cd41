/// <summary>
/// Addresses of the game server's scripts.
/// </summary>
public static class FraudManager
{
	public static string BuildRequestUrlMain(string _scriptName)
	{
		// The server address comes from the settings file
		return Singleton.Setting("ServerURL") + _scriptName;
	}
}
