using UnityEngine;

/// <summary>
/// One queued step of Base.listMove: a walk point (action and angle -1), a seat or action at
/// posExactly, or an NPC interaction.
/// </summary>
public class PointMove
{
	public float x, y, z;
	public short action = -1;
	public short angle = -1;
	public Vector2 posExactly;
	public Transform parent;
	public bool isNPCInteract;
	public int IDuser2 = -1;
	public Vector3 Pos_Interact, Pos_Interact2;
	public short angle_interact = -1, angle_interact2 = -1;
	public short endActionFrom, endActionTo;
	public short IDFlyObj;
	public short typeMove;

	public PointMove()
	{
	}

	public PointMove(float x, float y, float z)
	{
		setPosMove(new Vector3(x, y, z));
	}

	public void setPosMove(Vector3 p)
	{
		x = p.x;
		y = p.y;
		z = p.z;
	}
}
