using UnityEngine;

/// <summary>
/// The idol stage (map 5). The server names the idols on stage and the gift ranking (setInfoTop),
/// tells whether the player is a top idol (setMainCharInfo: only then can the player walk there),
/// and sends fans' gift actions (addActionGift). Actions play one after another: the fan (made from
/// the info when not on the map) appears at posStart, walks to posAction, turns to angleAction and
/// does its action while the idol answers with action2, then walks to posEnd, where it is removed
/// if deleteWhenEnd. A type 10 fan only walks through.
/// </summary>
public class TopIdolManager
{
	public static bool paintMainChar = false;
	/// <summary>IDs (int) of the idols on stage.</summary>
	public static MyVector listIdol = new MyVector();
	/// <summary>TopGiftInfo, best first.</summary>
	public static MyVector listTopGift = new MyVector();
	public static string nameTop = string.Empty;
	public static MyVector listActionGift = new MyVector();

	private const float TIME_ACTION = 3f;
	private const float TIME_WALK_MAX = 15f;
	private static ActionGiftInfo curGift;
	private static Avatar curFan;
	private static bool isNewFan;
	/// <summary>0 walking to posAction, 1 doing the action, 2 walking to posEnd.</summary>
	private static int stateGift;
	private static float timeState;

	public static void setInfoTop(MyVector listPlayer, MyVector listTop, string name)
	{
		listIdol = listPlayer;
		listTopGift = listTop;
		nameTop = name;
	}

	public static void setMainCharInfo(int IDuser, bool isIdolTop)
	{
		if (Canvas.avatar != null && IDuser == Canvas.avatar.ID)
		{
			paintMainChar = isIdolTop;
		}
	}

	public static void addActionGift(ActionGiftInfo info)
	{
		listActionGift.addElement(info);
	}

	public static void update()
	{
		if (Load.mapCurrent != 5)
		{
			return;
		}
		if (curGift == null)
		{
			if (listActionGift.size() > 0)
			{
				curGift = (ActionGiftInfo)listActionGift.elementAt(0);
				listActionGift.removeElementAt(0);
				startGift();
			}
			return;
		}
		timeState += Time.deltaTime;
		if (stateGift == 0)
		{
			if (isArrived(curGift.posAction))
			{
				timeState = 0;
				if (curGift.type == 10)
				{
					stateGift = 2;
					curFan.setPosTo(curGift.posEnd.x, curGift.posEnd.z);
					return;
				}
				stateGift = 1;
				curFan.setRotateAngle(curGift.angleAction);
				curFan.setActionQuest(curGift.action);
				Avatar idol = Load.getAvatar(curGift.IDidol);
				if (idol != null && curGift.action2 > 0)
				{
					idol.setActionQuest(curGift.action2);
				}
			}
		}
		else if (stateGift == 1)
		{
			if (timeState > TIME_ACTION)
			{
				curFan.setActionQuest(-1);
				Avatar idol = Load.getAvatar(curGift.IDidol);
				if (idol != null && curGift.action2 > 0)
				{
					idol.setActionQuest(-1);
				}
				stateGift = 2;
				timeState = 0;
				curFan.setPosTo(curGift.posEnd.x, curGift.posEnd.z);
			}
		}
		else if (isArrived(curGift.posEnd))
		{
			endGift();
		}
	}

	/// <summary>
	/// The ranking panel: the title, then one line per entry.
	/// </summary>
	public static void paintTopGift(MyGraphics g)
	{
		int x = Canvas.w - 330;
		int y = 90;
		int hLine = 30;
		g.setColor(0x202838);
		g.fillRect(x, y, 320, (listTopGift.size() + 1) * hLine + 10);
		Canvas.normalWhiteFont.drawString(g, nameTop, x + 160, y + 5, 2);
		for (int i = 0; i < listTopGift.size(); i++)
		{
			TopGiftInfo t = (TopGiftInfo)listTopGift.elementAt(i);
			Canvas.normalWhiteFont.drawString(g, (i + 1) + ". " + t.Name, x + 10, y + 5 + (i + 1) * hLine, 0);
			Canvas.normalWhiteFont.drawString(g, t.score + string.Empty, x + 310, y + 5 + (i + 1) * hLine, 1);
		}
	}

	/// <summary>
	/// Called on joining any map: the stage state starts over.
	/// </summary>
	public static void clearData()
	{
		if (curGift != null)
		{
			endGift();
		}
		listActionGift.removeAllElements();
		listIdol = new MyVector();
		listTopGift = new MyVector();
		nameTop = string.Empty;
		paintMainChar = false;
	}

	private static void startGift()
	{
		stateGift = 0;
		timeState = 0;
		curFan = Load.getAvatar(curGift.IDuser);
		isNewFan = curFan == null;
		if (isNewFan)
		{
			curFan = new Avatar();
			curFan.ID = curGift.IDuser;
			curFan.name = curGift.name;
			curFan.gender = curGift.gender;
			curFan.nameColor = curGift.nameColor;
			curFan.chatColor = curGift.chatColor;
			curFan.listPart = new MyVector();
			for (int i = 0; i < curGift.listPart.size(); i++)
			{
				SeriPart part = new SeriPart((short)curGift.listPart.elementAt(i));
				part.sub_Cmd = 1;
				curFan.addSeri(part);
			}
			curFan.createBody();
			Load.listPlayer.addElement(curFan);
		}
		curFan.setPosition(curGift.posStart);
		curFan.setPosTo(curGift.posAction.x, curGift.posAction.z);
	}

	/// <summary>
	/// True within 5 units on the ground, or when the walk has taken too long.
	/// </summary>
	private static bool isArrived(Vector3 pos)
	{
		if (timeState > TIME_WALK_MAX)
		{
			return true;
		}
		if (curFan.transform == null)
		{
			return false;
		}
		Vector3 p = curFan.transform.position;
		return Vector2.Distance(new Vector2(p.x, p.z), new Vector2(pos.x, pos.z)) < 5f;
	}

	private static void endGift()
	{
		if (isNewFan && curGift.deleteWhenEnd)
		{
			Load.removePlayer(curFan);
		}
		curGift = null;
		curFan = null;
	}
}
