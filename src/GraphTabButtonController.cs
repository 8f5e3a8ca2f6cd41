/// <summary>
/// A tab button that moves its RectTransform between two anchored positions. Setting IsPressed
/// moves it at once, and SetPressedTrue does the same as a method with no parameters.
/// </summary>
public class GraphTabButtonController : UnityEngine.MonoBehaviour {

    public UnityEngine.RectTransform goRectTransform;
    public UnityEngine.Vector2 pressedPos;
    public UnityEngine.Vector2 defaultPos;

    protected bool isPressed;
    public bool IsPressed {
        get {
            return isPressed;
        }
        set {
            isPressed = value;
            InitView();
        }
    }

	public void InitView()
    {
        // A position is written only when it differs from the target one.
        if (isPressed)
        {
            if (goRectTransform.anchoredPosition != pressedPos)
            {
                goRectTransform.anchoredPosition = pressedPos;
            }
        }
        else
        {
            if (goRectTransform.anchoredPosition != defaultPos)
            {
                goRectTransform.anchoredPosition = defaultPos;
            }
        }
    }

    public void SetPressedTrue()
    {
        IsPressed = true;
    }

	void Start () {
		
	}

}
