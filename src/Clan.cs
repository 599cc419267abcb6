/// <summary>
/// A clan; the s* strings are the amounts as display text, noticeClan is notiClan wrapped into
/// lines, listMember holds MemberClan entries.
/// </summary>
public class Clan
{
	public short idClan;
	public short idLogo;
	public Image iconClan;
	public string nameOwner;
	public string nameClan;
	public short curMember;
	public short maxMember;
	public string members;
	public short level;
	public long coinClan;
	public string sCoinClan;
	public long gemClan;
	public string sGemClan;
	public int cupClan;
	public string sCupClan;
	public string notiClan;
	public string[] noticeClan;
	public MyVector listMember;
}
