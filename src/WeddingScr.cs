using UnityEngine;

/// <summary>
/// A wedding ceremony: the couple, MC and map, and the server's script of steps. Each step puts
/// the couple at its end positions, plays its chats at their times and lasts timeEndStep seconds.
/// </summary>
public class WeddingScr : MyScreen
{
	public static WeddingScr me;

	public static bool isOnWedding;

	public int idGroom;

	public int idBride;

	public int idMC;

	public short idCamera;

	public short idMusic;

	public short MapID;

	public sbyte stateWedding;

	public MyVector listMusiker = new MyVector();

	public MyVector listWeddingInfo = new MyVector();

	public int curStep = -1;

	public float timeStep;

	public static WeddingScr gI()
	{
		if (me == null)
		{
			me = new WeddingScr();
		}
		return me;
	}

	public override void show()
	{
		isOnWedding = true;
		MyScreen.isEnableChat = true;
		base.show();
	}

	public void clearData()
	{
		listMusiker = new MyVector();
		listWeddingInfo = new MyVector();
		curStep = -1;
		timeStep = 0f;
	}

	public void deleteData()
	{
		clearData();
		idGroom = idBride = idMC = 0;
		stateWedding = 0;
	}

	public void startWedding()
	{
		curStep = -1;
		nextStep();
		show();
	}

	private void nextStep()
	{
		curStep++;
		timeStep = 0f;
		if (curStep >= listWeddingInfo.size())
		{
			return;
		}
		WeddingInfo info = (WeddingInfo)listWeddingInfo.elementAt(curStep);
		placeAvatar(idGroom, info.posToGroom);
		placeAvatar(idBride, info.posToBride);
		for (int i = 0; i < info.listChatInfo.size(); i++)
		{
			((WeddingChatInfo)info.listChatInfo.elementAt(i)).isShow = false;
		}
	}

	private static void placeAvatar(int id, Vector3 pos)
	{
		Avatar ava = (Canvas.avatar != null && Canvas.avatar.ID == id) ? Canvas.avatar : Load.getAvatar(id);
		if (ava != null && ava.transform != null && pos != Vector3.zero)
		{
			ava.transform.position = pos;
		}
	}

	public override void update()
	{
		Canvas.load.update();
		if (curStep < 0 || curStep >= listWeddingInfo.size())
		{
			return;
		}
		timeStep += Time.deltaTime;
		WeddingInfo info = (WeddingInfo)listWeddingInfo.elementAt(curStep);
		for (int i = 0; i < info.listChatInfo.size(); i++)
		{
			WeddingChatInfo chat = (WeddingChatInfo)info.listChatInfo.elementAt(i);
			if (!chat.isShow && timeStep >= chat.timeChat)
			{
				chat.isShow = true;
				MyScreen.onChatPublic(chat.idPlayer, chat.infoChat);
			}
		}
		if (timeStep >= info.timeEndStep)
		{
			nextStep();
		}
	}

	public override void updateKey()
	{
		base.updateKey();
		updateKeyChatButton();
		Canvas.load.updateKey();
	}

	public override void paint(MyGraphics g)
	{
		Canvas.load.paint(g);
		base.paint(g);
		Canvas.resetTrans(g);
		Avatar groom = Load.getAvatar(idGroom);
		Avatar bride = Load.getAvatar(idBride);
		string names = ((groom != null) ? groom.name : string.Empty) + " & " + ((bride != null) ? bride.name : string.Empty);
		Canvas.text32.drawString(g, names, Canvas.w / 2, 10, 2);
	}
}
