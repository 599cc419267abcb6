/// <summary>
/// Plain data holder for a part ID, a list of type bytes, a face ID and a face texture ID.
/// </summary>
public class ClothesPart
{
	public short IDpart;

	public sbyte[] listType;

	public short IDface;

	public short IDtextureFace;
}
