/*
 * Names a PlayerIO database table, plus a container array.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerIODBTable : ManagedEntry
{
	public string playerIOTableName;
}

[Serializable]
public class PlayerIODBTableData
{
	public PlayerIODBTable[] entries;
}
