/*
 * Schedules Android local notifications and keeps their handles in PlayerPrefs as one
 * '|'-separated string, so a later session can cancel them. When the app pauses or quits, it saves
 * game data and raises NotificationCreators; handles added through CreateNotification during that
 * event are then persisted. When the app resumes, it cancels every stored notification and reloads
 * save data.
 */
using UnityEngine;
using System.Collections.Generic;

public class LocalNotificationManager : Saveable
{
	public static event System.Action NotificationCreators;

	public static LocalNotificationManager instance
	{
		get
		{
			return Singleton<LocalNotificationManager>.instance;
		}
	}
	
	List<int> notificationHandles = new List<int>();

	public override void Init()
	{
		ClearNotifications();
	}
	
	public void CreateNotification(string title, string body, float secondsFromNow)
	{
		// The cast truncates the delay to whole seconds, so 90.7 becomes 90.
		int notificationHandle = EtceteraAndroid.scheduleNotification((long)secondsFromNow, title, body, body, string.Empty);
		notificationHandles.Add(notificationHandle);
	}
	
	public void ClearNotifications()
	{
		// Loading first replaces the in-memory list with the persisted handles, so notifications
		// scheduled in an earlier session are cancelled too.
		LoadNotificationHandles();
		
		foreach(int notificationHandle in notificationHandles)
		{
			EtceteraAndroid.cancelNotification(notificationHandle);
		}
		
		notificationHandles.Clear();
	}
	
	void OnApplicationPause(bool pause)
    {
		if(!MasterObject.initialized)
			return;
	
        if (pause)
        {
			SaveDataInterface.Save();
			
			SetupNotifications();
        }
        else
        {
			ClearNotifications();
			
			SaveDataInterface.Load(false);
        }
    }
	
	void OnApplicationQuit()
	{
		SaveDataInterface.Save();
			
		// Clearing before scheduling cancels the handles saved at the last pause, so they are not
		// left alongside the new ones.
		ClearNotifications();
		
		SetupNotifications();
	}
	
	void SetupNotifications()
	{
		if(NotificationCreators != null)
			NotificationCreators();
		
		SaveNotificationHandles();
	}
	
	void LoadNotificationHandles()
	{
		notificationHandles.Clear();
		
		string notificationHandlesString = PlayerPrefs.GetString("NotificationHandles", string.Empty);
	
		if(string.IsNullOrEmpty(notificationHandlesString) == false)
		{	
			string[] notificationArray = notificationHandlesString.Split(new char[]{'|'});
			
			foreach(var notificationHandle in notificationArray)
			{
				notificationHandles.Add(System.Convert.ToInt32(notificationHandle));
			}
		}
	}
	
	void SaveNotificationHandles()
	{
		var notificationHandlesString = string.Empty;
		
		// Building the string drains the list, which is empty afterwards. Handles 3, 7 and 12
		// become "3|7|12", and an empty list stores an empty string.
		while(notificationHandles.Count > 0)
		{
			var notificationHandle = notificationHandles[0];
			notificationHandlesString += notificationHandle.ToString();
			notificationHandles.RemoveAt(0);
			
			if(notificationHandles.Count > 0)
			{
				notificationHandlesString += "|";
			}
		}
		
		PlayerPrefs.SetString("NotificationHandles", notificationHandlesString);
		PlayerPrefs.Save();
	}
}
