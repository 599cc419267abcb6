using UnityEngine;

/// <summary>
/// An idol-gift action shown by TopIdolManager: the idol, the giver's look and the path it plays along.
/// </summary>
public class ActionGiftInfo
{
	public int IDidol;
	public short action;
	public short Item;
	public short angleAction;
	public Vector3 posStart;
	public Vector3 posAction;
	public Vector3 posEnd;
	public bool deleteWhenEnd;
	public int IDuser;
	public string name;
	public sbyte gender;
	public sbyte typeMove;
	public MyVector listPart;
	public short IDclan;
	public short IDImgclan;
	public short IDImgRank;
	public short IDImgring;
	public short IDImgVip;
	public int nameColor;
	public int chatColor;
	public sbyte type;
	public short action2;
}
