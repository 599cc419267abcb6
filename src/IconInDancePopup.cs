/// <summary>
/// The emoticon picker of the dance screen: the player's face actions in a grid of four columns.
/// A tap sends the chosen one to the server and closes; a tap outside closes.
/// </summary>
public class IconInDancePopup : Popup
{
	public static IconInDancePopup me;

	public MyVector list = new MyVector();

	public int x = 405;

	public int y = 80;

	private const int CELL = 70;

	public static IconInDancePopup gI()
	{
		if (me == null)
		{
			me = new IconInDancePopup();
		}
		return me;
	}

	public override void show()
	{
		list.removeAllElements();
		MyVector all = Avatar.getListMyAction();
		for (int i = 0; all != null && i < all.size(); i++)
		{
			MyActionInfo info = (MyActionInfo)all.elementAt(i);
			if (info.type == ActionInfo.Type_Face)
			{
				list.addElement(info);
			}
		}
		base.show();
	}

	private int width()
	{
		return 4 * CELL + 20;
	}

	private int height()
	{
		return (list.size() + 3) / 4 * CELL + 20;
	}

	public override void paint(MyGraphics g)
	{
		Canvas.resetTrans(g);
		Canvas.iPaint.paintBoxBg(g, x, y, width(), height());
		for (int i = 0; i < list.size(); i++)
		{
			MyActionInfo info = (MyActionInfo)list.elementAt(i);
			g.drawImage(info.image(), x + 10 + i % 4 * CELL, y + 10 + i / 4 * CELL, 0);
		}
	}

	public override void updateKey()
	{
		if (!Canvas.isPointerClick)
		{
			return;
		}
		Canvas.isPointerClick = false;
		if (Canvas.isPoint(x + 10, y + 10, 4 * CELL, height() - 20))
		{
			int index = (Canvas.py - y - 10) / CELL * 4 + (Canvas.px - x - 10) / CELL;
			if (index < list.size())
			{
				Canvas.avatar.doFeelingAction(((MyActionInfo)list.elementAt(index)).IDAction);
			}
		}
		close();
	}
}
