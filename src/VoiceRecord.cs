/// <summary>
/// A voice chat message (VoiceRecordManager): its sender, size and the data received so far
/// (countData bytes). sendGetData is set while its data has been asked for and not all arrived;
/// timeLive counts its age in seconds.
/// </summary>
public class VoiceRecord
{
	public int ID;
	public sbyte type;
	public int IDuser;
	public int sizeData;
	public sbyte[] data;
	public int countData;
	public bool sendGetData;
	public float timeLive;
}
