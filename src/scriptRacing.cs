using UnityEngine;

/// <summary>
/// One step of a race script: from posStart the pet moves at v (turning at vCurse) and plays action for timeAction seconds.
/// </summary>
public class scriptRacing
{
	public short IDpet;
	public float v;
	public short action;
	public float timeAction;
	public short IDparticle;
	public Vector3 posStart;
	public short vCurse;
}
