/// <summary>
/// Java reads bytes signed, Unity and System.IO take them unsigned: same bits, other type.
/// </summary>
public class ArrayCast
{
	public static byte[] cast(sbyte[] data)
	{
		if (data == null)
		{
			return null;
		}
		byte[] bytes = new byte[data.Length];
		System.Buffer.BlockCopy(data, 0, bytes, 0, data.Length);
		return bytes;
	}
}
