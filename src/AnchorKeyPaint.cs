/// <summary>
/// While a chat line is wrapped, one emoticon key (keyCompair, of EmotionInfo idCompair) is
/// replaced by the fixed-width placeholder keyConvert, e.g. "|!3|".
/// </summary>
public class AnchorKeyPaint
{
	public short idCompair;

	public string keyCompair;

	public string keyConvert;
}
