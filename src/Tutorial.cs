/*
 * Pages through a fixed set of tutorial images with next and back buttons. Each page's sprite is
 * loaded from the bundle manager, and the sprite is released when the panel is disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tutorial : MonoBehaviour
{
    public const int TUTORIAL_SPRITE_COUNT = 9;

    public Image image;
    public Button nextButton;
    public Button backButton;

    protected int pageNum = 0;

    public void Next()
    {
        pageNum++;
        // Clamping keeps the page between 0 and 8, so pressing next on the last page reloads the
        // same image.
        pageNum = Mathf.Clamp(pageNum, 0, TUTORIAL_SPRITE_COUNT - 1);
        SetImage();
        InitButtonsView();
    }

    public void Back()
    {
        pageNum--;
        pageNum = Mathf.Clamp(pageNum, 0, TUTORIAL_SPRITE_COUNT - 1); 
        SetImage();
        InitButtonsView();
    }

    public void SetImage()
    {
        // Sprites are numbered from 1, so page 0 shows sprite 1.
        image.sprite = BundleAssetManager.Instance.GetMatch3TutorialSprite(pageNum + 1);
    }

    protected void InitButtonsView()
    {
        backButton.interactable = pageNum > 0;
        nextButton.interactable = pageNum < TUTORIAL_SPRITE_COUNT - 1;
    }

    public void OnDisable()
    {
        BundleAssetManager.Instance.UnloadMatch3TutorialSprite();
    }

    public void OnEnable()
    {
        if (!image.sprite)
        {
            image.sprite = BundleAssetManager.Instance.GetMatch3TutorialSprite(pageNum + 1);
        }
    }

    private void Start()
    {
        InitButtonsView();
    }
}
