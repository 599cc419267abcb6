using UnityEngine;

/// <summary>
/// Put on a shop collider of a map: typeDetail is the shop type opened there.
/// </summary>
public class TypeLayer : MonoBehaviour
{
	public int typeDetail;
}
