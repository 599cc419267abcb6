/*
 * Holds a single GameObject reference in the `obj` field.
 */
using UnityEngine;

public class Effect
{
	public Effect()
	{
	}

	public GameObject obj;
}
