using UnityEngine;

/// <summary>
/// The interface sounds, played through the object's audio source.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class SoundBase : MonoBehaviour
{
	public static SoundBase Instance;

	public AudioClip click;

	void Awake()
	{
		Instance = this;
	}

	public static void PlayOneShot(AudioClip _clip)
	{
		Instance.GetComponent<AudioSource>().PlayOneShot(_clip);
	}
}
