// Stand-in for the native plug-ins: analytics, the share sheet, screen fitting (dornetroUnityPlugin2) and local notifications (FelloPush).
using System;
using UnityEngine;

public static class dornetroUnityPlugin2 {
	public static void setStageSizeFitBaseSize (GameObject camera) { }
	public static void sendGoogleAnalyticsEvent (string category, string action, string label) { }
	public static void sendPlaneTextIntent (string text) { Console.WriteLine ("share " + text); }
}

public class FelloPush : MonoBehaviour {
	public void ScheduleLocalNotification (string message, DateTime when, string id) { }
}
