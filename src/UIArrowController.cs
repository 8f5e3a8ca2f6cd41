using UnityEngine;

/// <summary>
/// A guide arrow pointing at an object of the interface.
/// </summary>
public class UIArrowController : MonoBehaviour
{
	/// <summary>
	/// The arrow is made from the prefab under its owner and kept among the game's dynamic objects.
	/// </summary>
	public static UIArrowController CreateArrow(GameObject _owner, GameObject _prefab)
	{
		GameObject lArrow = Instantiate(_prefab, _owner.transform);
		Singleton.Instance.gameManager.dynamicGOList.Add(lArrow);
		return lArrow.GetComponent<UIArrowController>();
	}
}
