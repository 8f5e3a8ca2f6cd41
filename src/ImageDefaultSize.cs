/// <summary>
/// Records a RectTransform's sizeDelta once and can later set it back.
/// </summary>
public class ImageDefaultSize : UnityEngine.MonoBehaviour
{

    protected float xSize;
    protected float ySize;
    protected bool sizeWasSaved = false;
    public bool SizeWasSaved
    {
        get
        {
            return sizeWasSaved;
        }
    }

    public void SaveSize()
    {
        // Only the first call records a size; later calls keep it.
        if (!sizeWasSaved)
        {
            // The cast throws if the object's transform is not a RectTransform.
            UnityEngine.RectTransform lRectTransform = (UnityEngine.RectTransform)this.gameObject.transform;
            this.xSize = lRectTransform.sizeDelta.x;
            this.ySize = lRectTransform.sizeDelta.y;

            sizeWasSaved = true;
        }
    }

    public void RestoreSize()
    {
        // A restore is skipped if nothing was saved or if either saved dimension is zero or
        // negative.
        if (sizeWasSaved && xSize > 0 && ySize > 0)
        {
            UnityEngine.RectTransform lRectTransform = (UnityEngine.RectTransform)this.gameObject.transform;
            lRectTransform.sizeDelta = new UnityEngine.Vector2(this.xSize, this.ySize);
        }
    }

}
