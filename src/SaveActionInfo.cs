using UnityEngine;

/// <summary>
/// An action message held back by MyScreen while the action delay runs; Type says which
/// GameScr handler replays it (see MyScreen.doActionDelay).
/// </summary>
public class SaveActionInfo
{
	public sbyte Type;
	public int ID1, ID2;
	public short action, actionFrom, actionTo;
	public short angle, angleFrom;
	public Vector3 pos, posFrom;
	public short typeMoveFrom, typeMoveTo;
	public bool saveInfoFrom, saveInfoTo;
	public short IDFlyObj;
}
