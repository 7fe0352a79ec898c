/*
 * Base type for inbox messages. By default its hooks do nothing, log a click, or return an empty
 * body.
 */
using System;
using System.Collections;
using UnityEngine;

public class InboxElement
{
	internal byte[] messageData;
	
	public virtual void Initialize(Hashtable message_hash){}
	public virtual void InitializeFromString(string message_string){}
	
	public virtual void ClickCallback(int message_index)
	{
		GeneratedPlugin.DebugLog("You dun clicked me!");
	}
	
	public virtual string GetBodyText()
	{
		return String.Empty;
	}
}
