/// <summary>
/// Clan (FAM) screen. Type 1 lists the server's clans, sorted by the filter (0 level, 1 coin,
/// 2 gem, 3 cup); type 2 shows clanFocus with its members. Tapping a listed clan asks for it. A
/// row of buttons (right to left) sends GlobalService's clan requests, by sub-command: create (0)
/// on the list; on a clan's page join (5), or on the player's own clan leave (6), close (9),
/// donate (4, coins and gems asked) and clan chat (7, its text asked).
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

	private sbyte[] buttons()
	{
		if (type == 1)
		{
			return new sbyte[] { 0 };
		}
		if (clanFocus == null)
		{
			return new sbyte[0];
		}
		return (clanFocus.idClan == Canvas.avatar.idClan) ? new sbyte[] { 6, 9, 4, 7 } : new sbyte[] { 5 };
	}

	private static string caption(sbyte sub)
	{
		string[] captions = new string[] { MyTT.createClan, null, null, null, MyTT.donggop, MyTT.joinClan, MyTT.roiclan, MyTT.chat, null, MyTT.huyclan };
		return captions[sub];
	}

	/// <summary>A button, by its sub-command: donate and chat ask first (an empty answer sends
	/// nothing); leave and close are confirmed when the server asks (their step 1).</summary>
	public override void commandAction(int index)
	{
		if (index == 4)
		{
			TextFieldPopup.gI().start(MyTT.donggop, new sbyte[] { 9, 9 }, new string[] { MyTT.xu, MyTT.gem }, delegate(string[] s)
			{
				int coin;
				int gem;
				int.TryParse(s[0], out coin);
				int.TryParse(s[1], out gem);
				if (coin > 0 || gem > 0)
				{
					GlobalService.gI().addMoneyToClan(4, coin, gem);
				}
			});
		}
		else if (index == 7)
		{
			TextFieldPopup.gI().start(MyTT.chat, new sbyte[] { 100 }, new string[] { MyTT.chat }, delegate(string[] s)
			{
				if (s[0].Trim() != string.Empty)
				{
					GlobalService.gI().ChatClanGroup(7, s[0].Trim(), 0);
				}
			});
		}
		else
		{
			GlobalService.gI().requestClan((sbyte)index, 0, (clanFocus != null) ? clanFocus.idClan : (short)-1, 0);
		}
	}

	public override void updateKey()
	{
		if (!tap(70))
		{
			return;
		}
		sbyte[] b = buttons();
		int k = boxAt(b.Length, Canvas.w - 220, Canvas.h - 90, -220, 0, 200, 70);
		if (k >= 0)
		{
			commandAction(b[k]);
			return;
		}
		if (type != 1)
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
		sbyte[] b = buttons();
		for (int i = 0; i < b.Length; i++)
		{
			Canvas.iPaint.paintButton(g, Canvas.w - 120 - i * 220, Canvas.h - 90, 0, caption(b[i]));
		}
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
