/// <summary>
/// Clan (FAM) screen. Type 1 lists the server's clans, sorted by the filter (0 level, 1 coin,
/// 2 gem, 3 cup); type 2 shows clanFocus with its members. Tapping a listed clan asks for it.
/// </summary>
public class ClanScr : BackScr
{
	public static ClanScr me;

	public static MyVector listClan = new MyVector();

	public static Clan clanFocus;

	public static short maxClan;

	public int type = 1;

	public int indexTabFocus;

	public int typeFilter;

	public bool isNoClanOnSv;

	public static ClanScr gI()
	{
		if (me == null)
		{
			me = new ClanScr();
		}
		return me;
	}

	public void openScreen()
	{
		keepLast();
		type = 1;
		indexTabFocus = 0;
		show();
	}

	public void clearData()
	{
		listClan.removeAllElements();
		clanFocus = null;
		maxClan = 0;
		isNoClanOnSv = false;
		type = 1;
	}

	public int getTypeFilter()
	{
		return typeFilter;
	}

	private static long getValue(Clan c, int filter)
	{
		switch (filter)
		{
		case 1:
			return c.coinClan;
		case 2:
			return c.gemClan;
		case 3:
			return c.cupClan;
		}
		return c.level;
	}

	/// <summary>Highest value of the filter first; equal clans keep their order.</summary>
	public void sortListClan(int filter)
	{
		typeFilter = filter;
		for (int i = 1; i < listClan.size(); i++)
		{
			Clan c = (Clan)listClan.elementAt(i);
			int j = i - 1;
			while (j >= 0 && getValue((Clan)listClan.elementAt(j), filter) < getValue(c, filter))
			{
				j--;
			}
			if (j + 1 != i)
			{
				listClan.removeElementAt(i);
				listClan.insertElementAt(c, j + 1);
			}
		}
	}

	public void updateSetInfoClan()
	{
		isNoClanOnSv = listClan.size() == 0;
	}

	public void updateClanDetailInfo()
	{
		type = 2;
		if (Canvas.currentScreen != this)
		{
			openScreen();
			type = 2;
		}
	}

	/// <summary>Back from a clan's page returns to the list.</summary>
	public override void back()
	{
		if (type == 2)
		{
			type = 1;
		}
		else
		{
			base.back();
		}
	}

	public override void updateKey()
	{
		if (!tap(70) || type != 1)
		{
			return;
		}
		int filter = boxAt(4, 150, 60, 150, 0, 140, 40);
		int i = boxAt(listClan.size(), 20, 110, 0, 35, Canvas.w - 40, 33);
		if (filter >= 0)
		{
			sortListClan(filter);
		}
		else if (i >= 0)
		{
			GlobalService.gI().requestClan(1, 0, ((Clan)listClan.elementAt(i)).idClan, 0);
		}
	}

	public override void paint(MyGraphics g)
	{
		bool isFocus = type == 2 && clanFocus != null;
		paintTop(g, 0x283020, isFocus ? clanFocus.nameClan : MyTT.listClan);
		if (isFocus)
		{
			Canvas.normal21.drawString(g, MyTT.chuClan + ": " + clanFocus.nameOwner + "  " + MyTT.lvClan + ": " + clanFocus.level + "  " + MyTT.thanhvien + ": " + clanFocus.members, 20, 70, 0);
			Canvas.normal21.drawString(g, MyTT.xu + ": " + clanFocus.sCoinClan + "  " + MyTT.gem + ": " + clanFocus.sGemClan + "  " + MyTT.cup + ": " + clanFocus.sCupClan, 20, 100, 0);
			if (clanFocus.listMember != null)
			{
				for (int i = 0; i < clanFocus.listMember.size(); i++)
				{
					MemberClan m = (MemberClan)clanFocus.listMember.elementAt(i);
					Canvas.normal21.drawString(g, m.name + (m.isOnline ? " *" : string.Empty), 40, 140 + i * 28, 0);
				}
			}
			return;
		}
		string[] filters = new string[] { MyTT.lvClan, MyTT.xu, MyTT.gem, MyTT.cup };
		for (int i = 0; i < filters.Length; i++)
		{
			paintTab(g, filters[i], i == typeFilter, 220 + i * 150);
		}
		if (isNoClanOnSv)
		{
			Canvas.normal21.drawString(g, MyTT.chuacodulieu, Canvas.w / 2, 120, 2);
		}
		for (int i = 0; i < listClan.size(); i++)
		{
			Clan c = (Clan)listClan.elementAt(i);
			Canvas.normal21.drawString(g, c.nameClan + "  (" + c.nameOwner + ")  " + c.members + "  " + MyTT.lvClan + " " + c.level, 30, 110 + i * 35, 0);
		}
	}
}
