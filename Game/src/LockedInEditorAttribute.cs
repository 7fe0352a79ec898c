using System;

/// <summary>
/// Marks a field the data editor shows but does not let anyone change (entry ids).
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class LockedInEditorAttribute : Attribute
{
}
