/// <summary>
/// A dance room of the park.
/// </summary>
public class RoomInfo
{
	public short IDRoom;
	public short IDBoard;
	public int IDOwner;
	public string name;
	public string nameOwner;
	public sbyte typeMode;
	public bool isPlay;
	public bool isPass;
	public sbyte Type;
	public sbyte[] arrPlayer;
	public sbyte DanceMode;
	public short idImgVip;
	public short idFocusImgVip;
	public short idIconVip;
}
