/*
 * Trigger handler on the player's collider that reacts only while the player is in its move
 * action. Touching a layer-14 object stops the player. Touching a sofa, chair, shop or layer-13
 * object either stops the player, when the move target lies on the object's outline, or sends it
 * to a detour point beside the object. The geometry uses the object's BoxCollider size along its
 * local axes, and the target comes from player.posTo.
 */
using UnityEngine;
using Pathfinding;

public class CollisionChar : MonoBehaviour
{
	/// <summary>
	/// Tag strings compared with gameObject.tag; only sofa, chair and chairForward are checked in
	/// this class.
	/// </summary>
	public const string chairForward="chairForward";
	public const string chair="chair";
	public const string sofa = "sofa";
	public const string ghe1="ghe1";
	public const string ghe2="ghe2";
	public const string ghe3="ghe3";
	public const string ghebar="ghebar";
	public const string giuong1="giuong1";
	public const string giuong2="giuong2";
	public const string wc = "wc";
	public const string shower1="shower1";
	public const string shower2="shower2";
	public const string ActionItem = "ActionItem";
	public const string Interact = "Interact";
	public const string Water = "water";
	public Avatar player;
	public const int L_COLLISION=13;
	public CollisionChar()
	{
	}
	private void Start()
	{
	}
	private void Update()
	{
	}
	/// <summary>
	/// Before detouring, the player is pushed back 1 unit so it leaves the trigger.
	/// </summary>
	private void OnTriggerEnter(Collider other)
	{
		if (player.action != player.MOVE_ACTION_CURRENT)
		{
			return;
		}
		if (other.gameObject.layer == 14)
		{
			dontMove();
		} else if (other.gameObject.tag == sofa || other.gameObject.tag == chair || other.gameObject.tag == chairForward || other.gameObject.tag == "shop" || other.gameObject.layer == L_COLLISION)
		{
			if (setOnObject(other.gameObject))
			{
				dontMove();
				return;
			}
			player.transform.position -= player.transform.forward * 1f;
			// The player's position in the object's local space shows which face was hit. Casting
			// to int truncates, so a player only just outside a face can count as inside.
			Vector3 vector3 = other.collider.gameObject.transform.InverseTransformPoint(player.transform.position);
			Vector3 position = other.gameObject.transform.position;
			Vector3 size = other.gameObject.GetComponent<BoxCollider>().size;
			// vector5 and vector6 reach 7 units past half the size; vector7 and vector8 reach 2
			// units past it. Each detour point sits 2 units out from the hit face and 7 units
			// beyond one end of it.
			Vector3 vector5 = other.transform.right * (size.x / 2f + 7f);
			Vector3 vector6 = other.transform.forward * (size.z / 2f + 7f);
			Vector3 vector7 = other.transform.right * (size.x / 2f + 2f);
			Vector3 vector8 = other.transform.forward * (size.z / 2f + 2f);
			Vector3 vector9 = position;
			Vector3 vector10 = position;
			Vector3 vector11;
			Vector3 vector12 = player.transform.position;
			vector9.y = (vector10.y = vector12.y);
			// For size.x = 10 and a local x of -8 (below -5), the two candidates lie 7 units to
			// the left of centre, 12 units either way along forward. If neither axis is outside,
			// both candidates stay at the object's centre.
			if (CRes.abs((int)vector3.x) > size.x / 2f)
			{
				if (vector3.x < -size.x / 2f)
				{
					vector9 -= vector7;
					vector9 -= vector6;
					vector10 -= vector7;
					vector10 += vector6;
				}
				else
				{
					vector9 += vector7;
					vector9 -= vector6;
					vector10 += vector7;
					vector10 += vector6;
				}
			}
			else if (CRes.abs((int)vector3.z) > size.z / 2f)
			{
				if (vector3.z < -size.z / 2f)
				{
					vector9 -= vector8;
					vector9 -= vector5;
					vector10 -= vector8;
					vector10 += vector5;
				}
				else
				{
					vector9 += vector8;
					vector9 -= vector5;
					vector10 += vector8;
					vector10 += vector5;
				}
			}
			// Positions are 2D, with pos.y holding world z; the detour takes whichever candidate
			// is closer to the destination.
			vector11 = new Vector3(player.posTo.pos.x, player.transform.position.y, player.posTo.pos.y);
			if (Vector3.Distance(vector9, vector11) < Vector3.Distance(vector10, vector11))
			{
				player.setPosTemp(new Position(new Vector2(vector9.x, vector9.z)));
				return;
			}
			player.setPosTemp(new Position(new Vector2(vector10.x, vector10.z)));
			return;
		}
	}
	// se dinh object
	private bool setOnObject(GameObject obj)
	{
		// Builds the four corners of the box. The target counts as on an edge when the edge length
		// plus 3 exceeds the summed distances from the target to both ends. With an edge of 10 and
		// distances of 6 and 6: 13 > 12, so it returns true.
		Vector3 vector11 = new Vector3(player.posTo.pos.x, player.transform.position.y, player.posTo.pos.y);
		Vector3 position = obj.transform.position;
		Vector3 size = obj.GetComponent<BoxCollider>().size;
		Vector3 vector5 = obj.transform.right * (size.x / 2f);
		Vector3 vector6 = obj.transform.forward * (size.z / 2f);
		Vector3 vector9 = position;
		vector9 += vector5;
		vector9 += vector6;
		Vector3 vector10 = position;
		vector10 -= vector5;
		vector10 += vector6;
		Vector3 vector13 = position;
		vector13 -= vector5;
		vector13 -= vector6;
		Vector3 vector14 = position;
		vector14 += vector5;
		vector14 -= vector6;
		if (Vector3.Distance(vector9, vector10) + 3f > Vector3.Distance(vector9, vector11) + Vector3.Distance(vector10, vector11))
		{
			return true;
		}
		if (Vector3.Distance(vector10, vector13) + 3f > Vector3.Distance(vector10, vector11) + Vector3.Distance(vector13, vector11))
		{
			return true;
		}
		if (Vector3.Distance(vector13, vector14) + 3f > Vector3.Distance(vector13, vector11) + Vector3.Distance(vector14, vector11))
		{
			return true;
		}
		if (Vector3.Distance(vector14, vector9) + 3f > Vector3.Distance(vector14, vector11) + Vector3.Distance(vector9, vector11))
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// Pushes the player back 1 unit, clears the move flag and switches to standing, which also
	/// stops further handling in OnTriggerEnter.
	/// </summary>
	private void dontMove()
	{
		player.transform.position -= player.transform.forward * 1f;
		GameScr.isMove = false;
		player.action = player.STAND_ACTION_CURRENT;
	}
}
