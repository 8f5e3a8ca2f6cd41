/*
 * Slides a hand from the hint item toward the AI's hint direction and restarts the slide each time
 * it finishes, so the motion repeats for as long as the object stays enabled.
 */
using UnityEngine;

public class HandTutorial : MonoBehaviour
{
    public TutorialManager tutorialManager;

    private void OnEnable()
    {
        PrepareAnimateHand();
    }

    private void PrepareAnimateHand()
    {
        var positions = tutorialManager.GetItemsPositions();
        StartCoroutine(AnimateHand(positions));
    }

    System.Collections.IEnumerator AnimateHand(Vector3[] positions)
    {
        float speed = 1.0f;
        transform.position = AI.THIS.tipItem.transform.position;

        var offset = new Vector3(0.5f, -1f);
        Vector2 startPos = transform.position + offset;
        Vector2 endPos = transform.position + AI.THIS.vDirection + offset;
        var distance = Vector3.Distance(startPos, endPos);
        float fracJourney = 0;
        float startTime = Time.time;


        while (fracJourney < 1)
        {
            var distCovered = (Time.time - startTime) * speed;
            // Progress is elapsed time times speed over distance, so with a distance of 2 and a
            // speed of 1 the slide takes 2 seconds.
            fracJourney = distCovered / distance;
            transform.position = Vector2.Lerp(startPos, endPos, fracJourney);

            yield return new WaitForFixedUpdate();
        }
        yield return new WaitForFixedUpdate();

        PrepareAnimateHand();
    }
}
