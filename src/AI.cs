using UnityEngine;

/// <summary>
/// The match-3 hint: the item to move and the direction to move it.
/// </summary>
public class AI : MonoBehaviour
{
	public static AI THIS;

	public GameObject tipItem;
	public Vector3 vDirection;

	void Awake()
	{
		THIS = this;
	}
}
