/*
 * Collects bytes in memory with the most significant byte first, as Java's DataOutputStream does.
 * getData copies them out as sbyte for the message layer.
 */
using System.IO;
using System.Text;

/// <summary>
/// Java-style big-endian writer into a growing byte array.
/// </summary>
public class DataOutputStream
{
	private MemoryStream os = new MemoryStream();

	public void write(int b)
	{
		os.WriteByte((byte)b);
	}

	public void write(byte[] data)
	{
		os.Write(data, 0, data.Length);
	}

	public void writeByte(int b)
	{
		os.WriteByte((byte)b);
	}

	public void writeBoolean(bool b)
	{
		os.WriteByte((byte)(b ? 1 : 0));
	}

	public void writeShort(int v)
	{
		// Keeps the low 16 bits: 0x1234 gives 0x12, 0x34, and 70000 gives 0x11, 0x70.
		os.WriteByte((byte)(v >> 8));
		os.WriteByte((byte)v);
	}

	public void writeInt(int v)
	{
		os.WriteByte((byte)(v >> 24));
		os.WriteByte((byte)(v >> 16));
		os.WriteByte((byte)(v >> 8));
		os.WriteByte((byte)v);
	}

	/// <summary>
	/// A 2-byte length, then the UTF-8 bytes of the text.
	/// </summary>
	public void writeUTF(string s)
	{
		byte[] bytes = Encoding.UTF8.GetBytes(s);
		// A text whose UTF-8 form is over 65535 bytes writes only the low 16 bits of its length.
		writeShort(bytes.Length);
		write(bytes);
	}

	public sbyte[] getData()
	{
		byte[] bytes = os.ToArray();
		sbyte[] data = new sbyte[bytes.Length];
		System.Buffer.BlockCopy(bytes, 0, data, 0, bytes.Length);
		return data;
	}

	public sbyte[] toByteArray()
	{
		return getData();
	}

	public void close()
	{
		os.Close();
	}
}
