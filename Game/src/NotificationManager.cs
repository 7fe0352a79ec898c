/*
 * Auto-dismisses notifications. Update times how long the top dialog has been shown and, once that
 * passes NotificationTime seconds, closes it for good and opens the next queued one.
 */
using UnityEngine;

public class NotificationManager : DialogManagerBase
{
	public static NotificationManager instance
	{
		get
		{
			return Singleton<NotificationManager>.instance;
		}
	}

	protected DialogData currentNotification;
	private float currentNotificationTime;
	public float NotificationTime = 2.0f;
	
	void Update()
	{
		if (activeDialog != null)
		{
			if (currentNotification == activeDialog)
			{
				currentNotificationTime += Time.deltaTime;
			
				if (currentNotificationTime > NotificationTime)
				{
					CloseDialog(true);
					Refresh();
				}
			}
			else
			{
				// A new top dialog restarts the timer, and the frame that detects it adds no time.
				currentNotification = activeDialog;
				currentNotificationTime = 0.0f;
			}
		}
	}
}
