using UnityEngine;

/// <summary>
/// A pet in a race: its look, odds and the script of moves it runs.
/// </summary>
public class PetRacingInfo
{
	public int IDplayer;
	public short IDpet;
	public short IDinfo;
	public string name;
	public short IDtexture;
	public short IDParticle;
	public float size;
	public sbyte Thang;
	public sbyte TyLe;
	public sbyte PhongDo;
	public sbyte SucKhoe;
	public int moneyBet;
	public MyVector listInfo = new MyVector();
	public MyVector listScriptInfo = new MyVector();
	public Vector3 posRepair;
	public Vector3 posStart;
	public Vector3 posEnd;
	public float vStart;
	/// <summary>How far along its course the pet has run in this race.</summary>
	public float distRun;
	/// <summary>The script step the pet last reached (-1 none yet) and the seconds since.</summary>
	public int step;
	public float timeStep;
	/// <summary>The speed of the last script step above 0 the pet ran in this race (0 none yet).</summary>
	public float vRun;
}
