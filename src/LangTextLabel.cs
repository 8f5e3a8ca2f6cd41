[UnityEngine.RequireComponent(typeof(UnityEngine.UI.Text))]
public class LangTextLabel : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Holds a label key for the sibling Text component.
	/// </summary>
	public bool isLabel;
	public string langLabel;
}
