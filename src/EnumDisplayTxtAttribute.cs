using System;

/// <summary>
/// Label key of an enum value's display text; BaseUtils.ToDescription translates it.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class EnumDisplayTxtAttribute : Attribute
{
	public readonly string label;	//Ключ текста в таблице языка

	public EnumDisplayTxtAttribute(string _label)
	{
		label = _label;
	}
}
