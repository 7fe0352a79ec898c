// Stand-in for the Prime31 Etcetera plug-in for Android (EtceteraAndroid): scheduled local
// notifications are kept in a list; review prompts and the e-mail composer are recorded and
// printed, and show nothing.
using System.Collections.Generic;
using UnityEngine;

public class EtceteraAndroid
{
	public class Notification
	{
		public int id;
		public long secondsFromNow;
		public string title;
		public string subtitle;
		public string tickerText;
		public string extraData;
	}

	/// <summary>
	/// Notifications scheduled and not cancelled.
	/// </summary>
	public static readonly List<Notification> notifications = new List<Notification>();

	/// <summary>
	/// Review prompts and e-mails asked for, in order.
	/// </summary>
	public static readonly List<string> requests = new List<string>();

	static int lastId;

	/// <summary>
	/// Returns the id that cancelNotification takes.
	/// </summary>
	public static int scheduleNotification(long secondsFromNow, string title, string subtitle, string tickerText, string extraData)
	{
		Notification n = new Notification { id = ++lastId, secondsFromNow = secondsFromNow, title = title, subtitle = subtitle, tickerText = tickerText, extraData = extraData };
		notifications.Add(n);
		Debug.Log("EtceteraAndroid: notification " + n.id + " in " + secondsFromNow + " s: " + title);
		return n.id;
	}

	public static void cancelNotification(int notificationId)
	{
		notifications.RemoveAll(n => n.id == notificationId);
	}

	public static void askForReviewNow(string title, string message, bool isAmazonAppStore)
	{
		Record("askForReviewNow: " + title + ": " + message);
	}

	public static void openReviewPageInPlayStore(bool isAmazonAppStore)
	{
		Record("openReviewPageInPlayStore" + (isAmazonAppStore ? " (Amazon)" : string.Empty));
	}

	public static void showEmailComposer(string toAddress, string subject, string text, bool isHTML)
	{
		Record("showEmailComposer: " + toAddress + ": " + subject);
	}

	static void Record(string request)
	{
		requests.Add(request);
		Debug.Log("EtceteraAndroid: " + request);
	}
}
