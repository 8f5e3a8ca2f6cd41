[UnityEngine.RequireComponent(typeof(UnityEngine.UI.Text))]
public class LangTextLabel : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Holds a label key for the sibling Text component.
	/// </summary>
	public bool isLabel;
	public string langLabel;

	// Shows the key's text in the current language from the start; LangManager calls it again when
	// the language changes
	protected void Start()
	{
		InitText();
	}

	public void InitText()
	{
		if (isLabel)
		{
			GetComponent<UnityEngine.UI.Text>().text = LangManager.Translate(langLabel);
		}
	}
}
