/// <summary>
/// How a move/stand set moves: Base.TYPE_WALK, TYPE_SWIM or TYPE_FLY.
/// </summary>
public class ActionType
{
	public short ID;
	public short TypeMoveStand;

	public ActionType(short ID, short TypeMoveStand)
	{
		this.ID = ID;
		this.TypeMoveStand = TypeMoveStand;
	}
}
