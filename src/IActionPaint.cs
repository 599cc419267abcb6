/*
 * Declares one operation that performs an action on a given GameObject.
 */
using UnityEngine;

public interface IActionPaint
{
	void perform(GameObject obj);
}
