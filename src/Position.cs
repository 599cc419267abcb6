using UnityEngine;

/// <summary>
/// A walk target (x, z in pos) and what to do on arrival. direct -1 means no arrival angle is
/// pending; setAngle arms one.
/// </summary>
public class Position
{
	public Vector2 pos;
	public int direct = -1;
	public Quaternion angle = Quaternion.identity;
	public string sJoin;
	public short action = -1;
	public Vector2 posExactly, posCur, posSub;
	public int IDuser2 = -1;
	public Vector3 Pos_Interact, Pos_Interact2;
	public short angle_interact = -1, angle_interact2 = -1;
	public short endActionFrom, endActionTo;
	public short IDFlyObj;
	public bool isNPCInteract;

	public Position(Vector2 pos)
	{
		this.pos = pos;
	}

	public void setAngle(float a)
	{
		angle = Quaternion.Euler(0f, a, 0f);
		direct = Base.RIGHT;
	}
}
