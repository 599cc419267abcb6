/// <summary>
/// Server top lists. OpenScreen asks for the list of categories; picking a category asks for its
/// players, which the handler adds to that ListTopPlayerInfo.
/// </summary>
public class TopScr : BackScr
{
	public static TopScr me;

	/// <summary>
	/// Holds the ListTopPlayerInfo categories; it stays null until onListTop arrives or after
	/// clearData.
	/// </summary>
	public static MyVector listTopPlayer;

	public int indexTab;

	public static TopScr gI()
	{
		if (me == null)
		{
			me = new TopScr();
		}
		return me;
	}

	public void OpenScreen()
	{
		keepLast();
		GlobalService.gI().getListTop(0);
		show();
	}

	public void onListTop(sbyte[] ids, string[] names)
	{
		listTopPlayer = new MyVector();
		// ids and names run in parallel, so names needs at least ids.Length entries. Rebuilding
		// the list drops every player list loaded before.
		for (int i = 0; i < ids.Length; i++)
		{
			ListTopPlayerInfo top = new ListTopPlayerInfo();
			top.ID = ids[i];
			top.name = names[i];
			listTopPlayer.addElement(top);
		}
		// Selecting the first category right away requests its players.
		selectTab(0);
	}

	public void selectTab(int index)
	{
		if (listTopPlayer == null || index < 0 || index >= listTopPlayer.size())
		{
			return;
		}
		indexTab = index;
		ListTopPlayerInfo top = (ListTopPlayerInfo)listTopPlayer.elementAt(index);
		// Players are requested only while the category's list is empty, so a loaded category is
		// not asked for again. A category that came back empty is asked for again on each
		// selection.
		if (top.listPlayerTop.size() == 0)
		{
			GlobalService.gI().getListTop(top.ID);
		}
	}

	public void clearData()
	{
		listTopPlayer = null;
		indexTab = 0;
	}

	public override void updateKey()
	{
		if (tap(70) && listTopPlayer != null)
		{
			// Category rows are 45 pixels apart from y 80; selectTab ignores any index outside the
			// list.
			selectTab(boxAt(listTopPlayer.size(), 10, 80, 0, 45, 230, 42));
		}
	}

	public override void paint(MyGraphics g)
	{
		paintTop(g, 0x302040, MyTT.topserver);
		if (listTopPlayer == null)
		{
			return;
		}
		for (int i = 0; i < listTopPlayer.size(); i++)
		{
			ListTopPlayerInfo top = (ListTopPlayerInfo)listTopPlayer.elementAt(i);
			Canvas.normal21.drawString(g, ((i == indexTab) ? "> " : string.Empty) + top.name, 20, 80 + i * 45, 0);
		}
		if (indexTab < listTopPlayer.size())
		{
			MyVector players = ((ListTopPlayerInfo)listTopPlayer.elementAt(indexTab)).listPlayerTop;
			// Player rows start at x 260, 30 pixels apart from y 80, and stop at the screen
			// bottom.
			for (int i = 0; i < players.size() && 80 + i * 30 < Canvas.h; i++)
			{
				TopPlayerDetail p = (TopPlayerDetail)players.elementAt(i);
				Canvas.normal21.drawString(g, (i + 1) + ". " + p.name + "  " + p.info, 260, 80 + i * 30, 0);
			}
		}
	}
}
