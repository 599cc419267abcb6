/*
 * Tags a GameObject with a type, ID and version, and has no behavior.
 */
using UnityEngine;

public class DownloadObjDynamic : MonoBehaviour
{
	public sbyte type;
	public int ID;
	public int version;
}
