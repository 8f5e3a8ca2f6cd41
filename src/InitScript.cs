using UnityEngine;

/// <summary>
/// The match-3 side's copy of the level being played.
/// </summary>
public class InitScript : MonoBehaviour
{
	public static int openLevel;
}
