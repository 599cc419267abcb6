/*
 * Links a scene object to a paint ID and an action.
 */
using UnityEngine;

public class ObjectPaint {
	public GameObject obj;
	public int IDPaint;
	public IActionPaint action;
}
