/*
 * Tracks total play time as an offset from unscaled game time and formats a number of seconds as
 * hours, minutes and seconds.
 */
using UnityEngine;

public static class ClunkyTimePlayed
{
	public static float t0 = 0;
	
	public static void SetTimePlayed(float tS)
	{ 
		// E.g. at time 100 with 50 s restored, t0 becomes 50, so at time 130 the total reads 80.
		t0 = Time.unscaledTime - tS;
	}
	
	public static float GetTimePlayed()
	{
		return Time.unscaledTime - t0;
	}
	
	public static string FormatDuration(float dur)
	{
		int s = (int)dur;
		int m = s / 60; s -= m * 60;
		int h = m / 60; m -= h * 60;
		return string.Format("{0:D2}h:{1:D2}m:{2:D2}s", h, m, s);
	}
}
