using System;

/// <summary>
/// Marks the field the data editor shows as an entry's name.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class DefaultNameFieldAttribute : Attribute
{
}
