/*
 * Reschedules three reminder notifications each time the app starts. It cancels the three from the
 * previous run and keeps a rolling ID counter in PlayerPrefs.
 */
using UnityEngine;
using System;

public class Notification : MonoBehaviour {
	
	void Start () {
		int id = PlayerPrefs.GetInt("NotificationID", 1);
		// On the first run the default 1 is read: nothing is cancelled, IDs 2, 3 and 4 are
		// scheduled, and 4 is saved.
		if (id > 1)
		{
			// The previous run stored id+3, so id, id-1 and id-2 were its three IDs.
			LocalNotification.CancelNotification(id);
			LocalNotification.CancelNotification(id - 1);
			LocalNotification.CancelNotification(id - 2);
		}
		SetNotification(id + 1, 60 * 120);
		SetNotification(id + 2, 60 * 60 * 24);
		SetNotification(id + 3, 60 * 60 * 24 * 7);
		
		PlayerPrefs.SetInt("NotificationID", id + 3);
		
	}
	
	void Update () {
	
	}
	
	public static void SetNotification(int notifId, double time)
	{
		// Exceptions from the notification call are caught and logged, so one failure does not
		// abort Start.
		try 
		{
			
			LocalNotification.SendNotification(notifId, (long)time, "Come and Save Vikings", "Vikings wait for your help. Train your brain when saving Vikings", new Color32(0xff, 0x44, 0x44, 255), true, true, true, string.Empty, LocalNotification.NotificationExecuteMode.Inexact);
		}
		catch(Exception exe)
		{
			Debug.Log("Library.SetNotification Exception : " + exe.Message);
		}
	
	}
}
