/// <summary>
/// Message screen: one conversation per sender id (-12 the public channel, -11 the clan, 0 the
/// admin, others private), newest last. Messages that arrive elsewhere raise MyScreen.numMess.
/// </summary>
public class ChatScreen : MyScreen
{
	public static ChatScreen me;

	/// <summary>Conversations, each a ChatPlayer.</summary>
	public MyVector listPlayer = new MyVector();

	public int indexFocus;

	public MyScreen lastScreen;

	public static ChatScreen gI()
	{
		if (me == null)
		{
			me = new ChatScreen();
		}
		return me;
	}

	public void start()
	{
		if (Canvas.currentScreen != this)
		{
			lastScreen = Canvas.currentScreen;
		}
		MyScreen.numMess = 0;
		show();
	}

	public ChatPlayer getPlayer(int id)
	{
		for (int i = 0; i < listPlayer.size(); i++)
		{
			ChatPlayer p = (ChatPlayer)listPlayer.elementAt(i);
			if (p.id == id)
			{
				return p;
			}
		}
		return null;
	}

	public void addPlayer(int idPlayer, string name, string text, bool isMe, Image imgVip, sbyte typeInvite)
	{
		ChatPlayer p = getPlayer(idPlayer);
		if (p == null)
		{
			p = new ChatPlayer();
			p.id = idPlayer;
			p.name = name;
			listPlayer.addElement(p);
		}
		p.typeInvite = typeInvite;
		p.listText.addElement((isMe ? Canvas.avatar.name : name) + ": " + text);
		if (p.listText.size() > 50)
		{
			p.listText.removeElementAt(0);
		}
		if (!isMe && Canvas.currentScreen != this && MyScreen.numMess < 99)
		{
			MyScreen.numMess++;
		}
	}

	public void clearData()
	{
		listPlayer.removeAllElements();
		indexFocus = 0;
		MyScreen.numMess = 0;
	}

	public void quitScreenIfFinishDance()
	{
		if (Canvas.currentScreen == this && DanceScr.me != null)
		{
			DanceScr.me.show();
		}
	}

	public void back()
	{
		(lastScreen ?? GameScr.gI()).show();
	}

	public override void updateKey()
	{
		if (!Canvas.isPointerRelease)
		{
			return;
		}
		Canvas.isPointerRelease = false;
		if (Canvas.isPoint(0, 0, 120, 70))
		{
			back();
			return;
		}
		for (int i = 0; i < listPlayer.size(); i++)
		{
			if (Canvas.isPoint(10, 80 + i * 40, 250, 38))
			{
				indexFocus = i;
			}
		}
	}

	public override void keyPress(int keyCode)
	{
		back();
	}

	public override void paint(MyGraphics g)
	{
		Canvas.resetTrans(g);
		g.setColor(0x202838);
		g.fillRect(0, 0, Canvas.w, Canvas.h);
		Canvas.normal25.drawString(g, "< " + MyTT.trove, 10, 20, 0);
		Canvas.text32.drawString(g, MyTT.tinden, Canvas.w / 2, 20, 2);
		for (int i = 0; i < listPlayer.size(); i++)
		{
			ChatPlayer p = (ChatPlayer)listPlayer.elementAt(i);
			Canvas.normal21.drawString(g, ((i == indexFocus) ? "> " : string.Empty) + p.name, 20, 80 + i * 40, 0);
		}
		if (indexFocus < listPlayer.size())
		{
			ChatPlayer p = (ChatPlayer)listPlayer.elementAt(indexFocus);
			int y = Canvas.h - 40;
			for (int i = p.listText.size() - 1; i >= 0 && y > 70; i--, y -= 28)
			{
				Canvas.normal21.drawString(g, (string)p.listText.elementAt(i), 280, y, 0);
			}
		}
	}

	/// <summary>One conversation.</summary>
	public class ChatPlayer
	{
		public int id;

		public string name;

		public sbyte typeInvite;

		public MyVector listText = new MyVector();
	}
}
