using UnityEngine;

/// <summary>
/// Base of the controllers of the factory's people.
/// </summary>
public class ManController : MonoBehaviour
{
}
