/// <summary>
/// Pairs an idMusiker value with an idItem value, without any behaviour.
/// </summary>
public class musikerInfo
{
	public int idMusiker;
	public int idItem;
}
