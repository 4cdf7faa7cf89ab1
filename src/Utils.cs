/*
 * Both methods return whole seconds since a fixed UTC instant; GetUnixTime's instant is eight
 * hours later, so its result is 28800 smaller.
 */
using UnityEngine;

public class Utils {

	public static int GetUnixTime()
	{
		System.DateTime epoch = new System.DateTime(1970, 1, 1, 8, 0, 0, System.DateTimeKind.Utc);
		int unixTime = (int)(System.DateTime.UtcNow - epoch).TotalSeconds;
		return unixTime;
	}

	public static int GetUnixTime_JP()
	{
		System.DateTime epoch = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
		int unixTime = (int)(System.DateTime.UtcNow - epoch).TotalSeconds;
		return unixTime;
	}
}
