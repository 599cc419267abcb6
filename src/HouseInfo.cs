/// <summary>
/// A house type with its areas (rooms); listHouseInfo is the list the server sends.
/// </summary>
public class HouseInfo
{
	public static MyVector listHouseInfo = new MyVector();

	public sbyte type;
	public sbyte countArea;
	public MyVector listAreaInfo = new MyVector();

	/// <summary>
	/// An area's models for day and night, inside and outside, and its grid of sizeH rows of sizeW
	/// cells.
	/// </summary>
	public class AreaInfo
	{
		public short IDmodelD;
		public short IDmodelN;
		public short IDmodelOutD;
		public short IDmodelOutN;
		public short sizeW;
		public short sizeH;
		public sbyte[][] DataInfo;
	}

	/// <summary>
	/// Map index = type * 10 + area number, the first area being 1 (as house map 123 is type 2,
	/// area 3). Gives that area's model bundle ID, the night one from 19:00 to 05:59, or 0 when
	/// there is none.
	/// </summary>
	public static int getMapInfo(int index)
	{
		int area = index % 10 - 1;
		for (int i = 0; i < listHouseInfo.size(); i++)
		{
			HouseInfo h = (HouseInfo)listHouseInfo.elementAt(i);
			if (h.type == index / 10 && area >= 0 && area < h.listAreaInfo.size())
			{
				AreaInfo a = (AreaInfo)h.listAreaInfo.elementAt(area);
				int hour = mSystem.currentHour();
				return (hour > 18 || hour < 6) ? a.IDmodelN : a.IDmodelD;
			}
		}
		return 0;
	}
}
