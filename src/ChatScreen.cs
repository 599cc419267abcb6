/// <summary>
/// Message screen: one conversation per sender id (-12 the public channel, -11 the clan, 0 the
/// admin, others private), newest last. Messages that arrive elsewhere raise MyScreen.numMess.
/// </summary>
public class ChatScreen : BackScr
{
	public static ChatScreen me;

	/// <summary>Conversations, each a ChatPlayer.</summary>
	public MyVector listPlayer = new MyVector();

	public int indexFocus;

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
		keepLast();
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
		// Public lines come with their speaker already (MyScreen.onChatPublic).
		p.listText.addElement(idPlayer == -12 ? text : (isMe ? Canvas.avatar.name : name) + ": " + text);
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

	public override void updateKey()
	{
		updateKeyChatButton();
		int i = tap(70) ? boxAt(listPlayer.size(), 10, 80, 0, 40, 250, 38) : -1;
		if (i >= 0)
		{
			indexFocus = i;
		}
	}

	/// <summary>A typed character (or the chat button) opens the chat line for the shown conversation.</summary>
	public override void keyPress(int keyCode)
	{
		ChatTextField.gI().startChat(keyCode, this);
	}

	/// <summary>A player's conversation sends the line to that player and lists it as the own
	/// line; the public one (or none) chats publicly, the clan one goes to the clan (as ClanScr's
	/// chat: its reply lists it) and the admin one sends nothing.</summary>
	public override void sendChat(string text, string convertText)
	{
		ChatPlayer p = indexFocus < listPlayer.size() ? (ChatPlayer)listPlayer.elementAt(indexFocus) : null;
		if (p == null || p.id <= 0)
		{
			if (p == null || p.id == -12)
			{
				base.sendChat(text, convertText);
			}
			else if (p.id == -11)
			{
				GlobalService.gI().ChatClanGroup(7, text, 0);
			}
			return;
		}
		GlobalService.gI().doChatPrivate(p.id, text, convertText);
		addPlayer(p.id, p.name, convertText, true, null, p.typeInvite);
	}

	public override void paint(MyGraphics g)
	{
		paintTop(g, 0x202838, MyTT.tinden);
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
		paintChatButton(g);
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
