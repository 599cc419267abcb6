/// <summary>
/// A support shop tab; listItem holds its SuportItem entries.
/// </summary>
public class SuportTabItem
{
	public short idTab;
	public short idImgTab;
	public short idImgTabFocus;
	public bool isMultiSelect;
	public bool isForceSelect;
	public MyVector listItem;
}
