// Stand-in for the game's native Android bridge (UnityToAndroid): the UUID is derived from this
// machine's id; local push notifications are kept in a list.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public class UnityToAndroid
{
	public class PushNotification
	{
		public int id;
		public string title;
		public string sender;
		public string body;
		public string extra;
		public int secondsFromNow;
	}

	/// <summary>
	/// One entry per id; setting an id again replaces its notification.
	/// </summary>
	public static readonly List<PushNotification> notifications = new List<PushNotification>();

	public static string getUUID()
	{
		return new Guid(MD5.HashData(Encoding.UTF8.GetBytes("uuid:" + DeviceInfo.MachineKey()))).ToString();
	}

	public static void setLocalPushNotification(int id, string title, string sender, string body, string extra, int secondsFromNow)
	{
		notifications.RemoveAll(n => n.id == id);
		notifications.Add(new PushNotification { id = id, title = title, sender = sender, body = body, extra = extra, secondsFromNow = secondsFromNow });
		Debug.Log("UnityToAndroid: push notification " + id + " in " + secondsFromNow + " s: " + title);
	}
}
