/// <summary>
/// A music group of the song menu with its filters (TypeMusicFilter).
/// </summary>
public class TypeMusic
{
	public sbyte idGroup;
	public short idImgGroup;
	public string nameGroup;
	public MyVector listFilter;
}
