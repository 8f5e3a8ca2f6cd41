using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's texts by label key, from Resources/Lang/&lt;Language&gt;.txt ("KEY=text" lines).
/// </summary>
public class LangManager
{
	public const string LANG_RESOURCE_PATH = "Lang/";
	public const string PREFS_KEY_LANGUAGE = "Language";

	protected SystemLanguage currentLanguage;
	protected Dictionary<string, string> texts = new Dictionary<string, string>();

	private static LangManager instance;
	public static LangManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new LangManager();
			}
			return instance;
		}
	}

	/// <summary>
	/// The language saved by the player; without one, Russian on a Russian system and English
	/// elsewhere.
	/// </summary>
	protected LangManager()
	{
		SystemLanguage lSystem = Application.systemLanguage == SystemLanguage.Russian ? SystemLanguage.Russian : SystemLanguage.English;
		currentLanguage = (SystemLanguage)PlayerPrefs.GetInt(PREFS_KEY_LANGUAGE, (int)lSystem);
		LoadTexts();
	}

	public SystemLanguage CurrentLanguage
	{
		get { return currentLanguage; }
	}

	/// <summary>
	/// The text of the label key in the current language, or the key itself when it has none.
	/// </summary>
	public static string Translate(string _label)
	{
		string lText;
		return Instance.texts.TryGetValue(_label, out lText) ? lText : _label;
	}

	public void ChangeLanguage(SystemLanguage _lang)
	{
		currentLanguage = _lang;
		PlayerPrefs.SetInt(PREFS_KEY_LANGUAGE, (int)_lang);
		LoadTexts();
		foreach (LangTextLabel lLabel in Resources.FindObjectsOfTypeAll<LangTextLabel>())
		{
			lLabel.InitText();
		}
	}

	protected void LoadTexts()
	{
		texts.Clear();
		TextAsset lTable = Resources.Load<TextAsset>(LANG_RESOURCE_PATH + currentLanguage);
		if (lTable == null)
		{
			return;
		}
		foreach (string lLine in lTable.text.Split('\n'))
		{
			int lPos = lLine.IndexOf('=');
			if (lPos > 0)
			{
				texts[lLine.Substring(0, lPos)] = lLine.Substring(lPos + 1).TrimEnd('\r');
			}
		}
	}
}
