/// <summary>
/// The idle and walk actions of a move/stand set, and its walk speed in units per frame.
/// </summary>
public class ActionDefault
{
	public short actionIdle;
	public short actionMove_type;
	public float v;

	public ActionDefault(short actionIdle, short actionMove_type, sbyte v)
	{
		this.actionIdle = actionIdle;
		this.actionMove_type = actionMove_type;
		this.v = v;
	}
}
