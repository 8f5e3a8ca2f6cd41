/*
 * Plays the factory's machine-improvement clip through SoundBase's audio source; the instance is
 * found lazily among all loaded SoundManager objects.
 */
using UnityEngine;

/// <summary>
/// The factory's sounds.
/// </summary>
public class SoundManager : MonoBehaviour
{
	public AudioClip machineImprovement;

	private static SoundManager instance;
	public static SoundManager Instance()
	{
		if (!instance)
		{
			instance = Resources.FindObjectsOfTypeAll<SoundManager>()[0];
		}
		return instance;
	}

	public void PlayMachineImprovement()
	{
		SoundBase.PlayOneShot(machineImprovement);
	}
}
