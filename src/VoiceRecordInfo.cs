/// <summary>
/// Voice chat settings of one channel (0 chat screen, 1 area, 2 clan); times in seconds.
/// </summary>
public class VoiceRecordInfo
{
	public sbyte type;
	public short timeRecord;
	public short frequency;
	public short timeNext;
	public short timeDelete;
	public sbyte moneyType;
	public short money;
	public string info;
}
