/// <summary>
/// One step of a dance: the clip id played for beat beats, the keys to enter (style 0) or the
/// bubbles to touch (style 1), and the flags of the couple mode. timebegin and resultLength (in
/// seconds) are laid out by DanceScr.readData.
/// </summary>
public class AnimateClip
{
	public short id;

	public sbyte beat;

	public short IDmodel;

	public int numberOfKey;

	public sbyte[] keyboard = new sbyte[0];

	public BubbleInfo[] listBubble;

	public sbyte encryKey;

	public bool isKeyFn;

	public bool isKeyChangeCouble;

	public bool isKeyEndChangeCouble;

	public short cap_ID = -1;

	public sbyte cap_Pos = -1;

	public short cap_ID_Pass = -1;

	public sbyte cap_Dir;

	public float timebegin;

	public float resultLength;
}
