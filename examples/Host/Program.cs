// The start: the game-server stand-in at the settings' address, the store, the scene, then the
// commands from the file given as argument or from standard input.
using System;
using System.IO;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;

public static class Program
{
	public static void Main(string[] _args)
	{
		using (new GameServer(Singleton.Setting("ServerURL"), Path.Combine(AppContext.BaseDirectory, "gifts.txt")))
		{
			CodelessIAPStoreListener.Initialize();
			SceneManager.buildScene = _scene => HostScene.Build();
			HostScene.Build();
			new HostCommands(Console.Out).Run(_args.Length > 0 ? File.OpenText(_args[0]) : Console.In);
		}
	}
}
