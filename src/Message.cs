/// <summary>
/// One protocol message: a command and its payload. A message made with a command alone is being
/// written (writer()); one made with a command and data is being read (reader()), and reader()
/// returns the same stream on every call, so reads go on where the last one stopped.
/// </summary>
public class Message
{
	public int command;

	private DataOutputStream dos;

	private DataInputStream dis;

	public Message(int command)
	{
		this.command = command;
		dos = new DataOutputStream();
	}

	public Message(int command, sbyte[] data)
	{
		this.command = command;
		dis = new DataInputStream(data);
	}

	public DataOutputStream writer()
	{
		return dos;
	}

	public DataInputStream reader()
	{
		return dis;
	}

	/// <summary>
	/// The payload written so far.
	/// </summary>
	public sbyte[] getData()
	{
		return dos.getData();
	}

	/// <summary>
	/// A copy of the payload not read yet, for a new Message that reads on from here.
	/// </summary>
	public sbyte[] getDataReader()
	{
		return dis.getRest();
	}
}
