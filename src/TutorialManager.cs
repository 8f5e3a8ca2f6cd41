using UnityEngine;

/// <summary>
/// The items that the match-3 tutorial points at.
/// </summary>
public class TutorialManager : MonoBehaviour
{
	public GameObject[] tutorialItems;

	public Vector3[] GetItemsPositions()
	{
		Vector3[] lPositions = new Vector3[tutorialItems.Length];
		for (int i = 0; i < tutorialItems.Length; i++)
		{
			lPositions[i] = tutorialItems[i].transform.position;
		}
		return lPositions;
	}
}
