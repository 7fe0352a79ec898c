using System;

/// <summary>
/// Marks a reference field (ManagedEntryRef, AssetManagerRef, RemoteSyncFolderRef...) with the type
/// of what it must point at. Only the data editor reads it.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class RequireTypeAttribute : Attribute
{
	public Type type;

	public RequireTypeAttribute(Type typeIn)
	{
		type = typeIn;
	}
}
