using System;

/// <summary>
/// The English wording a localized-string reference starts out with in the data editor.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class DefaultLocalizedStringAttribute : Attribute
{
	public string text;

	public DefaultLocalizedStringAttribute(string textIn)
	{
		text = textIn;
	}
}
