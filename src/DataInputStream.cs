using System;
using System.IO;
using System.Text;

/// <summary>
/// Java-style big-endian reader over a byte array. Reading past the end throws
/// EndOfStreamException, like Java's EOFException.
/// </summary>
public class DataInputStream
{
	private sbyte[] buf;

	private int pos;

	public DataInputStream(sbyte[] data)
	{
		buf = data;
	}

	// Resources are loaded directly in this port, so there is no pending load to finish here.
	public static void update()
	{
	}

	public int available()
	{
		return buf.Length - pos;
	}

	private int next()
	{
		if (pos >= buf.Length)
		{
			throw new EndOfStreamException();
		}
		return (byte)buf[pos++];
	}

	public sbyte readByte()
	{
		return (sbyte)next();
	}

	public sbyte readSByte()
	{
		return readByte();
	}

	public bool readBoolean()
	{
		return next() != 0;
	}

	public bool readBool()
	{
		return readBoolean();
	}

	public short readShort()
	{
		return (short)((next() << 8) | next());
	}

	public int readInt()
	{
		return (next() << 24) | (next() << 16) | (next() << 8) | next();
	}

	public long readLong()
	{
		return ((long)readInt() << 32) | (uint)readInt();
	}

	/// <summary>
	/// A 2-byte length, then that many bytes of UTF-8.
	/// </summary>
	public string readUTF()
	{
		int len = (next() << 8) | next();
		if (len > available())
		{
			throw new EndOfStreamException();
		}
		byte[] bytes = new byte[len];
		Buffer.BlockCopy(buf, pos, bytes, 0, len);
		pos += len;
		return Encoding.UTF8.GetString(bytes);
	}

	public string readString()
	{
		return readUTF();
	}

	/// <summary>
	/// Fills data from the stream as far as bytes remain; returns how many were read.
	/// </summary>
	public int read(ref sbyte[] data)
	{
		int len = Math.Min(data.Length, available());
		Array.Copy(buf, pos, data, 0, len);
		pos += len;
		return len;
	}

	/// <summary>
	/// A copy of the bytes not read yet.
	/// </summary>
	public sbyte[] getRest()
	{
		sbyte[] rest = new sbyte[available()];
		Array.Copy(buf, pos, rest, 0, rest.Length);
		return rest;
	}
}
