using System;

/// <summary>
/// The java.lang.System calls of the J2ME code, and byte-array conversions.
/// </summary>
public class mSystem
{
	public static long currentTimeMillis()
	{
		return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
	}

	private static System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();

	/// <summary>
	/// Whole seconds since the program started, from 1 (0 stands for "not yet" to its callers),
	/// small enough for the float a plot keeps its time in; callers only compare it with itself.
	/// </summary>
	public static int currentTimeSecond()
	{
		return (int)(clock.ElapsedMilliseconds / 1000) + 1;
	}

	/// <summary>
	/// Local hour of day, 0..23 (day and night maps use it).
	/// </summary>
	public static int currentHour()
	{
		return DateTime.Now.Hour;
	}

	public static void gc()
	{
		GC.Collect();
	}

	public static sbyte[] convertToSbyte(byte[] data)
	{
		if (data == null)
		{
			return null;
		}
		sbyte[] signedBytes = new sbyte[data.Length];
		Buffer.BlockCopy(data, 0, signedBytes, 0, data.Length);
		return signedBytes;
	}

	public static byte[] convetToByte(sbyte[] data)
	{
		return ArrayCast.cast(data);
	}

	/// <summary>
	/// Direction of a screen vector (y grows downward) in whole degrees, clockwise from up:
	/// up 0, right 90, down 180, left 270.
	/// </summary>
	public static int getRotateAngle(UnityEngine.Vector2 v)
	{
		int angle = (int)(Math.Atan2(v.x, -v.y) * 180.0 / Math.PI);
		if (angle < 0)
		{
			angle += 360;
		}
		return angle;
	}
}
