/// <summary>
/// One lyric line: shown from s to e seconds of the song.
/// </summary>
public class partLyric
{
	public float s;

	public float e;

	public string content = string.Empty;
}
