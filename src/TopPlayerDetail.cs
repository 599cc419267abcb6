/// <summary>
/// A player of a top list; TopScr draws its rank, name and info text.
/// </summary>
public class TopPlayerDetail
{
	public int idPlayer;
	public string name;
	public sbyte gender;
	public string info;
	public SeriPart[] listSeriPart;
	public Image imgVip;
	public short IDmainPet;
	public short IDinfoPet;
	public string NameCustom;
	public short IDtexture;
	public short IDparticle;
	public sbyte size;
	public short standAction;
}
