using UnityEngine;

/// <summary>
/// The factory's clock: runs while the factory is played.
/// </summary>
public class Timer : MonoBehaviour
{
	protected bool isRunning;

	private static Timer instance;
	public static Timer Instance
	{
		get
		{
			if (!instance)
			{
				instance = Resources.FindObjectsOfTypeAll<Timer>()[0];
			}
			return instance;
		}
	}

	public bool IsRunning
	{
		get { return isRunning; }
	}

	public void StartTimer()
	{
		isRunning = true;
	}

	public void StopTimer()
	{
		isRunning = false;
	}
}
