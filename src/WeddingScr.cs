/*
 * Runs a wedding as a timed script: listWeddingInfo holds the steps, curStep is the one running
 * and timeStep counts seconds into it. startWedding shows the screen and enters step 0. update
 * adds frame time, shows each chat once its time passes, makes each item once its time passes and
 * turns it, then moves on at timeEndStep. clearData removes every item's object and resets the
 * script; deleteData also forgets the couple, MC and state.
 */
using UnityEngine;

/// <summary>
/// A wedding ceremony: the couple, MC and map, and the server's script of steps. Each step puts
/// the couple at its end positions and its custom guests where it says, plays their actions, its
/// chats and its items (dynamic objects, made at their times and kept until clearData) and lasts
/// timeEndStep seconds.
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

	/// <summary>
	/// -1 before the start; a value at or past the step count means finished, and update then only
	/// runs the map.
	/// </summary>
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
		// Items outlive their step, so every step's items are removed here, not when the step
		// ends.
		for (int i = 0; i < listWeddingInfo.size(); i++)
		{
			MyVector items = ((WeddingInfo)listWeddingInfo.elementAt(i)).listWeddingItemMap;
			for (int j = 0; j < items.size(); j++)
			{
				WeddingItemMap item = (WeddingItemMap)items.elementAt(j);
				Load.removeDynamicObj(item.idItemMap);
				item.obj = null;
			}
		}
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
		// nextStep increments first, so -1 makes the ceremony start at step 0.
		curStep = -1;
		show();
		nextStep();
	}

	private void nextStep()
	{
		curStep++;
		timeStep = 0f;
		// Past the last step nothing is placed or played; curStep stays there and update stops
		// advancing.
		if (curStep >= listWeddingInfo.size())
		{
			return;
		}
		WeddingInfo info = (WeddingInfo)listWeddingInfo.elementAt(curStep);
		// placeAvatar skips a zero position, so a step can leave a person where they stand.
		placeAvatar(idGroom, info.posToGroom);
		placeAvatar(idBride, info.posToBride);
		playAction(idGroom, info.actionGroom, info.angleGroom);
		playAction(idBride, info.actionBride, info.angleBride);
		for (int i = 0; i < info.listWeddingCustomGuest.size(); i++)
		{
			WeddingCustomGuest guest = (WeddingCustomGuest)info.listWeddingCustomGuest.elementAt(i);
			placeAvatar(guest.idGuest, guest.posGuest);
			playAction(guest.idGuest, guest.actionGuest, guest.angleGuest);
		}
		// Clearing isShow lets update show the step's chats again if startWedding replays the same
		// script.
		for (int i = 0; i < info.listChatInfo.size(); i++)
		{
			((WeddingChatInfo)info.listChatInfo.elementAt(i)).isShow = false;
		}
	}

	private static void placeAvatar(int id, Vector3 pos)
	{
		// The local player is matched first; other ids are looked up among the loaded players, and
		// unknown ids are skipped.
		Avatar ava = (Canvas.avatar != null && Canvas.avatar.ID == id) ? Canvas.avatar : Load.getAvatar(id);
		if (ava != null && ava.transform != null && pos != Vector3.zero)
		{
			ava.transform.position = pos;
		}
	}

	/// <summary>An action the catalogue knows (0 or an unknown one plays nothing).</summary>
	private static void playAction(int id, short action, short angle)
	{
		if (GameData.getActionInfo(action) != null)
		{
			GameScr.gI().onAction(id, action, angle);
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
			// isShow makes each chat fire once: with timeChat 2.5, the first frame at or past 2.5
			// seconds shows it and later frames skip it.
			if (!chat.isShow && timeStep >= chat.timeChat)
			{
				chat.isShow = true;
				MyScreen.onChatPublic(chat.idPlayer, chat.infoChat);
			}
		}
		for (int i = 0; i < info.listWeddingItemMap.size(); i++)
		{
			WeddingItemMap item = (WeddingItemMap)info.listWeddingItemMap.elementAt(i);
			DynamicObject dynamicObj = Load.getDynamicObj(item.idItemMap);
			// Items are matched by idItemMap, so an object already on the map with that id, even
			// one from an earlier step, is reused instead of made again.
			if (dynamicObj == null && timeStep >= item.timePlay)
			{
				dynamicObj = new DynamicObject(item.idItemMap, 0, item.idModel, 0, item.posItem);
				Load.addDynamicObj(dynamicObj);
			}
			// The turn waits until the object has a model and is done once, since item.obj is then
			// set.
			if (dynamicObj != null && item.obj == null && dynamicObj.modelObj != null)
			{
				item.obj = dynamicObj.modelObj;
				item.obj.transform.eulerAngles = new Vector3(0f, item.angleItem, 0f);
			}
		}
		// At most one step per frame; nextStep sets timeStep to 0, so overshoot is dropped: with
		// timeEndStep 5 and a frame ending at 5.03, the next step starts at 0.
		if (timeStep >= info.timeEndStep)
		{
			nextStep();
		}
	}

	public override void keyPress(int keyCode)
	{
		ChatTextField.gI().startChat(keyCode, this);
		base.keyPress(keyCode);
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
		// A missing groom or bride leaves that name blank around the ampersand.
		string names = ((groom != null) ? groom.name : string.Empty) + " & " + ((bride != null) ? bride.name : string.Empty);
		Canvas.text32.drawString(g, names, Canvas.w / 2, 10, 2);
		paintChatButton(g);
	}
}
