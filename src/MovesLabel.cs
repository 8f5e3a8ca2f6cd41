/*
 * Picks the limit icon each time a level loads: sprites[0] for a moves limit, sprites[1] for
 * anything else. The handler is subscribed only while this component is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class MovesLabel : MonoBehaviour
{
    public Sprite[] sprites;

    private void OnEnable()
    {
        LevelManager.OnLevelLoaded += Reset;
    }

    private void OnDisable()
    {
        LevelManager.OnLevelLoaded -= Reset;
    }

    private void Reset()
    {
        // Skips when no LevelManager instance exists; sprites needs at least two entries.
        if (LevelManager.THIS != null)
        {
            if (LevelManager.THIS.limitType == Match3LimitType.MOVES)
            {
                gameObject.GetComponent<Image>().sprite = sprites[0];
            }
            else
            {
                gameObject.GetComponent<Image>().sprite = sprites[1];
            }
        }
    }

    private void Update()
    {
    }
}
