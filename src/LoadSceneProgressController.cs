/// <summary>
/// Forwards a hide request to the preloader assigned in the inspector.
/// </summary>
public class LoadSceneProgressController : UnityEngine.MonoBehaviour
{
    public LoadScenePreloaderController preloaderController;

    public void HidePreloader()
    {
        this.preloaderController.Hide();
    }
}
