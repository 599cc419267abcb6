/*
 * Records one map model's id, angle, position, play time and GameObject.
 */
using UnityEngine;

public class WeddingItemMap
{
	public int idItemMap;
	public short idModel;
	public short angleItem;
	public Vector3 posItem;
	public float timePlay;
	public GameObject obj;
}
