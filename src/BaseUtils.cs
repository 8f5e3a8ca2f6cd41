using System;
using System.Reflection;

/// <summary>
/// Extension methods of the game's base types.
/// </summary>
public static class BaseUtils
{
	/// <summary>
	/// The translated label of the value's EnumDisplayTxt attribute, else the value's name.
	/// </summary>
	public static string ToDescription(this Enum _value)
	{
		FieldInfo lField = _value.GetType().GetField(_value.ToString());
		EnumDisplayTxtAttribute lAttribute = lField == null ? null : (EnumDisplayTxtAttribute)Attribute.GetCustomAttribute(lField, typeof(EnumDisplayTxtAttribute));
		return lAttribute == null ? _value.ToString() : LangManager.Translate(lAttribute.label);
	}

	public static string Int2Str(this int _value)
	{
		return Singleton.Int2Str(_value);
	}
}
