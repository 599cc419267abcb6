using UnityEngine;

/// <summary>
/// The message box: text with one button (center) or two (center accepts, left refuses; the
/// gamepad's A and B press them), or none while something is awaited. A button performs its
/// Command, whose action closes the box (InfoPopup.end) as it sees fit.
/// </summary>
public class InfoPopup : Popup
{
	public static InfoPopup me;

	// Set while a Facebook request is awaited; the box then turns a loading icon.
	public static bool isLoadingFB;

	public string[] texts = new string[0];

	public Command center;

	public Command left;

	private int focus = -1;

	private const int W = 640;

	public class IActionEnd : IAction
	{
		public void perform()
		{
			InfoPopup.end();
		}
	}

	// Closes the box, then runs the given step.
	private class IActionThen : IAction
	{
		private System.Action step;

		public IActionThen(System.Action step)
		{
			this.step = step;
		}

		public void perform()
		{
			InfoPopup.end();
			step();
		}
	}

	public static InfoPopup gI()
	{
		if (me == null)
		{
			me = new InfoPopup();
		}
		return me;
	}

	public void start(string text, Command center)
	{
		start(text, center, null);
	}

	/// <summary>Without center, a box without buttons, closed by end() or endWaitTime().</summary>
	public void start(string text, Command center, Command left)
	{
		texts = Canvas.blueText25.splitFontBStrInLine(text, W - 60);
		this.center = center;
		this.left = left;
		focus = -1;
		show();
	}

	public static void end()
	{
		if (me != null && Canvas.currentPopup == me)
		{
			Canvas.currentPopup = null;
		}
	}

	/// <summary>
	/// Closes the box if it is a wait (no buttons).
	/// </summary>
	public static void endWaitTime()
	{
		if (me != null && me.center == null && me.left == null)
		{
			end();
		}
	}

	public static void startOK(string text)
	{
		gI().start(text, new Command(MyTT.OK, new IActionEnd()));
	}

	public static void startYesNo(string text, Command yes)
	{
		gI().start(text, yes, new Command(MyTT.no, new IActionEnd()));
	}

	private static void ask(string text, System.Action onYes)
	{
		gI().start(text, new Command(MyTT.yes, new IActionThen(onYes)), new Command(MyTT.no, new IActionEnd()));
	}

	/// <summary>
	/// OK opens url in the browser.
	/// </summary>
	public static void startServerPopupURL(string text, string url)
	{
		ask(text, delegate
		{
			Application.OpenURL(url);
		});
	}

	public static void startRequestAddFriend(int id, string name)
	{
		ask(name + MyTT.muonketbanvoiban, delegate
		{
			ParkService.gI().requestAddFriend(id);
		});
	}

	/// <summary>
	/// After a found player was asked to be friends: offers a chat with them.
	/// </summary>
	public static void startChatWithSearchFriend(string name, int id)
	{
		ask(MyTT.ketbanvachat + " " + name + "?", delegate
		{
			ChatScreen.gI().addPlayer(id, name, MyTT.DaGuiyeuCauKetBan, true, null, 0);
			ChatScreen.gI().start();
		});
	}

	public static void startRequestHealBuff(short idParent, short id, string time)
	{
		ask(time, delegate
		{
			FarmService.gI().healBuffPet(idParent, id);
		});
	}

	public static void startRequestHealBuffTree(sbyte idCell, string time)
	{
		ask(time, delegate
		{
			FarmService.gI().healBuffTree(idCell);
		});
	}

	public static void startRequestSellProduct(ProductItem p)
	{
		ask(MyTT.BanMuonBan + p.name + " x" + p.countProduct, delegate
		{
			FarmService.gI().sellProduct(p.IDProduct, p.countProduct);
		});
	}

	/// <summary>
	/// "Upgrade the warehouse to level+1 holding capacity for price?" (money type 1 coins, else gems).
	/// </summary>
	public static void startRequestUpFarmCapacity(int level, int capacity, sbyte moneyType, int price)
	{
		string text = MyTT.bancomuonnangcap + " " + MyTT.KhoNongTrai + MyTT.lencapdo + (level + 1) + MyTT.cosucchua + capacity + MyTT.voigia + price + " " + ((moneyType == 1) ? MyTT.xu : MyTT.luong);
		ask(text, delegate
		{
			FarmService.gI().upFarmCapacity();
		});
	}

	/// <summary>
	/// The server asks to confirm linking this character to the account being logged in with.
	/// </summary>
	public static void startRequestLinkAccount(string text)
	{
		ask(text, delegate
		{
			GlobalService.gI().linkAccount(LoginPopup.name, LoginPopup.pass, 1);
		});
	}

	public static void startRequestLinkAccountFaceBook(string text)
	{
		ask(text, delegate
		{
			isLoadingFB = true;
			GlobalService.gI().linkAccountFaceBook(MyFaceBook.currentIDFaceBook, MyFaceBook.currentToken, MyFaceBook.nameUserFB, 1);
		});
	}

	/// <summary>
	/// Clan task 0: the server's create-clan offer; yes answers with its step (type).
	/// </summary>
	public static void createClan(string text, sbyte task, sbyte type)
	{
		ask(text, delegate
		{
			GlobalService.gI().requestClan(task, type, -1, 0);
		});
	}

	public static void confirmLeaveClan(string text)
	{
		ask(text, delegate
		{
			GlobalService.gI().requestClan(6, 1, -1, 0);
		});
	}

	public static void confirmDestroyClan(string text)
	{
		ask(text, delegate
		{
			GlobalService.gI().requestClan(9, 1, -1, 0);
		});
	}

	private int height()
	{
		return texts.Length * Canvas.blueText25.getHeight() + 60 + ((center != null) ? (MyScreen.hButton + 20) : 40);
	}

	private int xButton(int i)
	{
		return (left == null) ? (Canvas.w / 2) : (Canvas.w / 2 + ((i == 0) ? (-W / 4) : (W / 4)));
	}

	private int yButton()
	{
		return (Canvas.h + height()) / 2 - MyScreen.hButton - 20;
	}

	private Command button(int i)
	{
		return (i == 0) ? center : left;
	}

	public override void updateKey()
	{
		if (center == null)
		{
			Canvas.isPointerClick = Canvas.isPointerRelease = false;
			return;
		}
		int i = tapButtons(ref focus, (left != null) ? 2 : 1, xButton(0), xButton(1), yButton());
		if (i > -1)
		{
			button(i).perform();
		}
	}

	/// <summary>n (1 or 2) buttons centred at x0 and x1, at y: a press marks the one under it
	/// (focus); a release on that one returns its index, otherwise -1.</summary>
	public static int tapButtons(ref int focus, int n, int x0, int x1, int y)
	{
		if (Canvas.isPointerClick)
		{
			Canvas.isPointerClick = false;
			focus = -1;
			for (int i = 0; i < n; i++)
			{
				if (Canvas.isPoint(((i == 0) ? x0 : x1) - MyScreen.wButton / 2, y, MyScreen.wButton, MyScreen.hButton))
				{
					focus = i;
				}
			}
		}
		if (!Canvas.isPointerRelease)
		{
			return -1;
		}
		Canvas.isPointerRelease = false;
		int f = focus;
		focus = -1;
		return (f > -1 && Canvas.isPoint(((f == 0) ? x0 : x1) - MyScreen.wButton / 2, y, MyScreen.wButton, MyScreen.hButton)) ? f : -1;
	}

	/// <summary>
	/// Enter presses center.
	/// </summary>
	public override void keyPress(int keyCode)
	{
		if (keyCode == -5 && center != null)
		{
			center.perform();
		}
	}

	public override void paint(MyGraphics g)
	{
		Canvas.resetTrans(g);
		int h = height();
		int y = (Canvas.h - h) / 2;
		Canvas.iPaint.paintBoxBg(g, (Canvas.w - W) / 2, y, W, h);
		for (int i = 0; i < texts.Length; i++)
		{
			Canvas.blueText25.drawColorString(g, texts[i], Canvas.w / 2, y + 30 + i * Canvas.blueText25.getHeight(), 2);
		}
		for (int i = 0; i < 2; i++)
		{
			if (button(i) != null)
			{
				Canvas.iPaint.paintButton(g, xButton(i), yButton(), (focus == i) ? 1 : 0, button(i).caption);
			}
		}
		if (center == null || isLoadingFB)
		{
			g.drawImage_Rotate(ResGame.imgWifi, Canvas.w / 2, y + h - 35, 3, ResGame.timeWifiLoading);
		}
	}
}
