/*
 * Nudges the left and right match-3 side panels inward by SAFE_AREA_OFFSET once at Start, when the
 * screen reports a safe-area width.
 */
using UnityEngine;

public class Match3LevelController : MonoBehaviour
{
    public const int SAFE_AREA_OFFSET = 40;
    public RectTransform leftPanelRectTransform;
    public RectTransform rightPanelRectTransform;

    void Start()
    {
        InitSafeArea();
    }

    /// <summary>
    /// Shifts are relative to the current anchored position, so running this again would move the
    /// panels another 40 units; unassigned panels are skipped.
    /// </summary>
    void InitSafeArea()
    {
        if (CamController.ScreenHasSafeAreaWidth)
        {
            //поправка левого интерфейса м3 на скругление углов телефона
            if (leftPanelRectTransform)
            {
                Vector2 pos = leftPanelRectTransform.anchoredPosition;
                pos.x = pos.x + SAFE_AREA_OFFSET;
                leftPanelRectTransform.anchoredPosition = pos;
            }

            //поправка правого интерфейса м3 на скругление углов телефона
            if (rightPanelRectTransform)
            {
                Vector2 pos = rightPanelRectTransform.anchoredPosition;
                pos.x = pos.x - SAFE_AREA_OFFSET;
                rightPanelRectTransform.anchoredPosition = pos;
            }
        }
    }
}
