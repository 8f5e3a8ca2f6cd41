/*
 * Sets up one level button on the map. It unlocks, hiding the lock and showing its number, once
 * the previous level has a positive score. It also turns on one Star child for each star earned.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level : MonoBehaviour
{
    public int number;
    public Text label;
    public GameObject lockimage;

    private void Start()
    {
        if (Match3DataManager.GetLvlScore(number - 1, 0) > 0)
        {
            lockimage.gameObject.SetActive(false);
            label.text = string.Empty + number;
        }

        int stars = Match3DataManager.GetLvlStars(number, 0);
        if (stars > 0)
        {
            for (int i = 1; i <= stars; i++)
            {
                // Children must be named Star1, Star2 and so on, up to the earned count.
                transform.Find("Star" + i).gameObject.SetActive(true);
            }
        }
    }
}
