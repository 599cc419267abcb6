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

	public static int currentTimeSecond()
	{
		return (int)(currentTimeMillis() / 1000);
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
		sbyte[] array = new sbyte[data.Length];
		Buffer.BlockCopy(data, 0, array, 0, data.Length);
		return array;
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
