/// <summary>
/// Integer math helpers in the J2ME way: angles in whole degrees from a tangent table that
/// init() builds once at start.
/// </summary>
public class CRes
{
	// tanz[a] = tan(a degrees) * 1024, for a in 0..89.
	private static int[] tanz;

	public static void init()
	{
		tanz = new int[90];
		for (int i = 0; i < 90; i++)
		{
			tanz[i] = (int)(System.Math.Tan(i * System.Math.PI / 180.0) * 1024.0);
		}
	}

	public static int abs(int a)
	{
		return (a < 0) ? (-a) : a;
	}

	/// <summary>
	/// Angle of (dx, dy) in degrees 0..359, counter-clockwise from +x (dy up). (0, 0) gives 0.
	/// </summary>
	public static int angle(int dx, int dy)
	{
		if (tanz == null)
		{
			init();
		}
		if (dx == 0)
		{
			return (dy > 0) ? 90 : ((dy < 0) ? 270 : 0);
		}
		// First-quadrant angle from the table, then mirrored into the right quadrant.
		long t = (long)abs(dy) * 1024 / abs(dx);
		int a = 0;
		while (a < 89 && tanz[a + 1] <= t)
		{
			a++;
		}
		if (dx > 0)
		{
			return (dy >= 0) ? a : ((360 - a) % 360);
		}
		return (dy >= 0) ? (180 - a) : (180 + a);
	}
}
