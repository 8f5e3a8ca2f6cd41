using UnityEngine;

/// <summary>
/// Animates a workshop; its type names the workshop's sprite bundle and asset.
/// </summary>
public class WorkshopAnimator : MonoBehaviour
{
	public enum WorkshopType
	{
		workshop,
		workshoppremium
	}
}
