/// <summary>
/// Base of the request senders: init(command) starts a message, the write methods add its fields
/// and send() hands it to the session.
/// </summary>
public class Cmd_Message
{
	protected Message m;

	protected void init(int command)
	{
		m = new Message(command);
	}

	protected void writeByte(int b)
	{
		m.writer().writeByte(b);
	}

	protected void writeByte(byte[] data)
	{
		m.writer().write(data);
	}

	protected void writeBoolean(bool b)
	{
		m.writer().writeBoolean(b);
	}

	protected void writeShort(int v)
	{
		m.writer().writeShort(v);
	}

	protected void writeInt(int v)
	{
		m.writer().writeInt(v);
	}

	protected void writeUTF(string s)
	{
		m.writer().writeUTF(s);
	}

	protected void send()
	{
		Session_ME.gI().sendMessage(m);
		m = null;
	}
}
