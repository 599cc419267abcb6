/// <summary>
/// One row of a custom list popup; each column holds text or an image id.
/// </summary>
public class CustomListInfo
{
	public string[] text;
	public short[] idImg;
}
