/*
 * Plain data holder placing one guest with an action and facing angle.
 */
using UnityEngine;

public class WeddingCustomGuest
{
	public int idGuest;
	public short actionGuest;
	public short angleGuest;
	public Vector3 posGuest;
}
