/// <summary>
/// One filter of a song-menu music group: type code, image id and display name.
/// </summary>
public class TypeMusicFilter
{
	public sbyte type;
	public short idImgType;
	public string nameType;
}
