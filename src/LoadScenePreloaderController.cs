/// <summary>
/// A preloader window that shows a logo for the current language and closes itself once hideTime
/// seconds have passed since Show.
/// </summary>
public class LoadScenePreloaderController : WindowController
{
    public UnityEngine.UI.Image logoImage;
    public UnityEngine.Sprite logoSpriteRU;
    public UnityEngine.Sprite logoSpriteEN;

    protected float timer;
    public float hideTime = 4f;

    public static LoadScenePreloaderController Instance
    {
        get
        {
            if (!instance)
            {
                instance = UnityEngine.Resources.FindObjectsOfTypeAll<LoadScenePreloaderController>()[0];
            }
            return instance;
        }
    }


    protected override void Update()
    {
        base.Update();
        // With hideTime 4, the window closes on the first frame where the summed frame times reach
        // 4 seconds, which is about 240 frames at 60 fps.
        this.timer += UnityEngine.Time.deltaTime;

        if (this.timer >= this.hideTime)
            this.Hide();
    }

    public void Hide()
    {
        CloseWindow();
    }

    public void Show()
    {
        // Resetting the timer gives each show the full hideTime.
        timer = 0;
        try
        {
            // The English logo is used for every language other than Russian. Any failure while
            // choosing the sprite is ignored, and the window still opens.
            var logoSprite = logoSpriteEN;
            //применить язык логотипа для использования итемов с текстом
            if (LangManager.Instance.CurrentLanguage == UnityEngine.SystemLanguage.Russian)
            {
                logoSprite = logoSpriteRU;
            }

            if (this.logoImage.sprite != logoSprite)
            {
                this.logoImage.sprite = logoSprite;
            }
        }
        catch { }

        ShowWindow(0);
    }



    private static LoadScenePreloaderController instance;
}
