/// <summary>
/// Shows a popup with a caller-supplied header and message. Instance is looked up on first access
/// among all loaded FraudMessageWindow objects, inactive ones included, and then cached; if none is
/// loaded, indexing the empty result throws. On screens that are not big, Start enlarges the
/// content and shrinks the close button. Show writes both texts before opening tab 0, so the window
/// opens with the new contents.
/// </summary>
public class FraudMessageWindow : WindowController
{
    public UnityEngine.UI.Button closeButton;
    public UnityEngine.UI.Text headerText;
    public UnityEngine.UI.Text messageText;


	public static FraudMessageWindow Instance
	{
		get
		{
			if (!instance)
			{
				instance = UnityEngine.Resources.FindObjectsOfTypeAll<FraudMessageWindow>()[0];
			}
			return instance;
		}
	}


    protected void SetScale()
    {
        if (!UIManager.IsBigScreen())
        {

            float lBigScale = 1.30f;
            float lSmallScale = 0.75f;
            UnityEngine.Vector3 lBigScaleVector = new UnityEngine.Vector3(lBigScale, lBigScale, lBigScale);
            UnityEngine.Vector3 lSmallScaleVector = new UnityEngine.Vector3(lSmallScale, lSmallScale, lSmallScale);

            this.contentPlace.transform.localScale = lBigScaleVector;

            this.closeButton.transform.localScale = lSmallScaleVector;
        }
    }

    protected override void Start()
    {
        base.Start();
        SetScale();
    }

    // Показать
    public void Show(string _messageTxt, string _headerTxt)
    {
        this.headerText.text = _headerTxt;
        this.messageText.text = _messageTxt;

        this.ShowWindow(0);
    }



	private static FraudMessageWindow instance;
}
