/*
 * Shows the level number taken from the grandparent's name: "Level12" gives 12, and a name that
 * does not parse throws.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapLevelNumber : MonoBehaviour
{
    private void Start()
    {
        int levelNum = int.Parse(transform.parent.parent.name.Replace("Level", string.Empty));
        gameObject.GetComponent<Text>().text = string.Empty + levelNum;
    }

    private void Update()
    {
    }
}
