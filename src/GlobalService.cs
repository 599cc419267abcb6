/*
 * Builds and sends the game client's requests to the server. The sending methods open a message
 * with the inherited init and a command code, write their fields with the inherited write calls,
 * and finish with send, so each method's write order is that message's layout. Many commands begin
 * with a sub-type byte, and several methods share one code and differ only in that byte and what
 * follows: -14 for data versions, -47 for location, -85 for rocks, -89 for pets. One shared
 * instance is reached through gI, and the methods read global state such as Canvas, Main,
 * SystemInfo and Input.location.
 */
using UnityEngine;

public class GlobalService : Cmd_Message
{
	/// <summary>
	/// Shared instance, created by the first gI call and returned by every later one.
	/// </summary>
	protected static GlobalService instance;

	private int testRandom;

	/// <summary>
	/// Returns the shared instance, creating it if no instance exists yet.
	/// </summary>
	public static GlobalService gI()
	{
		if (instance == null)
		{
			instance = new GlobalService();
		}
		return instance;
	}

	/// <summary>
	/// Command -1 carries the client type byte, then the device ID and sub IMEI. doGetHandler uses
	/// the same command and layout with a caller-chosen first byte.
	/// </summary>
	public void setProviderAndClientType()
	{
		Out.printLine("setProviderAndClientType ");
		init(-1);
		writeByte(Canvas.CLIENT_TYPE);
		writeUTF(Main.GetDeviceID());
		writeUTF(Canvas.getSubIMEI());
		send();
	}

	/// <summary>
	/// Logs in by device identity alone: command -36 carries only the device ID and sub IMEI, with
	/// no user name or password.
	/// </summary>
	public void loginWithEmei()
	{
		string deviceID = Main.GetDeviceID();
		init(-36);
		writeUTF(deviceID);
		writeUTF(Canvas.getSubIMEI());
		Out.Log("loginWithEmei " + deviceID);
		send();
	}

	/// <summary>
	/// Command -2 carries user, pass, device ID and sub IMEI in that order. loginByFaceBookID sends
	/// the same four-string shape under -44, with an ID and token in place of user and pass.
	/// </summary>
	public void doLogin(string user, string pass)
	{
		string deviceID = Main.GetDeviceID();
		init(-2);
		writeUTF(user);
		writeUTF(pass);
		writeUTF(deviceID);
		writeUTF(Canvas.getSubIMEI());
		Out.Log("doLogin: " + user);
		send();
	}

	public void loginByFaceBookID(string id, string token)
	{
		string deviceID = Main.GetDeviceID();
		init(-44);
		writeUTF(id);
		writeUTF(token);
		writeUTF(deviceID);
		writeUTF(Canvas.getSubIMEI());
		Out.Log("login by nick fb " + id);
		send();
	}

	/// <summary>
	/// Writes a short count, then one entry per object: a type byte and either a file name or a
	/// short ID. For an anim entry named X followed by an entry with ID 40, the body is 2, then 11
	/// and X, then that entry's type byte and 40.
	/// </summary>
	public void getDownloadSize(MyVector listDownload)
	{
		init(-4);
		// The list size is cast to short, and the loop counts with the same short, so the count
		// written matches the number of entries written.
		short numDownload = (short)listDownload.size();
		writeShort(numDownload);
		for (short i = 0; i < numDownload; i = (short)(i + 1))
		{
			DownloadObject downloadObject = (DownloadObject)listDownload.elementAt(i);
			writeByte(downloadObject.type);
			// TYPE_ANIM (11) entries are named by file name and every other type by a short ID, so
			// the receiver must branch on the type byte the same way.
			if (downloadObject.type == DownloadObject.TYPE_ANIM)
			{
				writeUTF(downloadObject.fileName);
			}
			else
			{
				writeShort(downloadObject.ID);
			}
		}
		send();
	}

	/// <summary>
	/// Command -30 carries the name, gender, day and month as bytes, and the year as a short. Then
	/// come the current avatar's part IDs from Canvas.avatar.listPart, led by their count in one
	/// byte, then the gift code and the profile fields.
	/// </summary>
	public void createChar(string name, int gender, int ngay, int thang, int nam, string giftcode, string realName, string address, string phoneEmail, string id, int ngay2, int thang2, int nam2, string adressID)
	{
		Out.Log("createChar: " + name + "   " + gender + "   " + ngay + "    " + thang + "    " + nam + " " + giftcode);
		Out.Log("createCharInfo: " + realName + "   " + address + "   " + phoneEmail + "    " + id + "    " + ngay2 + "/" + thang2 + "/" + nam2 + " " + adressID);
		init(-30);
		writeUTF(name);
		writeByte(gender);
		writeByte(ngay);
		writeByte(thang);
		writeShort(nam);
		writeByte(Canvas.avatar.listPart.size());
		for (int j = 0; j < Canvas.avatar.listPart.size(); j++)
		{
			SeriPart seriPart = (SeriPart)Canvas.avatar.listPart.elementAt(j);
			Out.printLine("seri: " + seriPart.idPart);
			writeShort(seriPart.idPart);
		}
		writeUTF(giftcode);
		writeUTF(realName);
		writeUTF(address);
		writeUTF(id);
		// The second date goes out as one string joined with slashes, not as three numbers.
		// phoneEmail is written last, after adressID, although it comes earlier in the parameter
		// list.
		writeUTF(ngay2 + "/" + thang2 + "/" + nam2);
		writeUTF(adressID);
		writeUTF(phoneEmail);
		send();
	}

	public void doGetHandler(int handler)
	{
		Out.printLine("doGetHandler: " + handler);
		init(-1);
		writeByte(handler);
		writeUTF(Main.GetDeviceID());
		writeUTF(Canvas.getSubIMEI());
		send();
	}

	/// <summary>
	/// Sends the raw text and its converted form as two separate strings under command 55.
	/// </summary>
	public void doChatPublic(string text, string convertText)
	{
		Out.Log("doChatPublic: " + text);
		init(55);
		writeUTF(text);
		writeUTF(convertText);
		send();
	}

	/// <summary>A private message: the receiver, the text and the converted text (what the -24 reply carries).</summary>
	public void doChatPrivate(int idTo, string text, string convertText)
	{
		init(-24);
		writeInt(idTo);
		writeUTF(text);
		writeUTF(convertText);
		send();
	}

	public void doChangePart(short id)
	{
		Out.printLine("doChangePart: " + id);
		init(-25);
		writeShort(id);
		send();
	}

	/// <summary>
	/// Passes a label and the command code to GameData.addText before building the -26 request.
	/// </summary>
	public void getObjectBytes(sbyte subCmd, int idObj)
	{
		GameData.addText("Get object data " + idObj, -26);
		init(-26);
		writeByte(subCmd);
		writeShort(idObj);
		send();
	}

	public void getAvatarPart()
	{
		Out.printLine("getAvatarPart");
		GameData.addText("getAvatarPart", -28);
		init(-28);
		send();
	}

	/// <summary>
	/// Command -13 carries a single 0 byte. The -14 version requests below send a type byte and
	/// then the same trailing 0.
	/// </summary>
	public void getVersionData()
	{
		init(-13);
		Out.Log("CHECK FULL DATA!");
		writeByte(0);
		send();
	}

	/// <summary>
	/// Type 11 is the anim type that getAnimData and getMusicData also use.
	/// </summary>
	public void getVerDataAnimNew()
	{
		GameData.addText("Get Anim data", -14);
		init(-14);
		writeByte(11);
		Out.Log("Check ver full!");
		writeByte(0);
		send();
	}

	public void getVerDataAnimMusic(sbyte type)
	{
		GameData.addText("Get music info", -14);
		init(-14);
		writeByte(type);
		Out.Log("Check ver full!");
		writeByte(0);
		send();
	}

	/// <summary>
	/// Only type 5 gets its own label, and every other type is labelled as particle info. The bytes
	/// sent are the same shape for all types.
	/// </summary>
	public void getverDataPartical(sbyte type)
	{
		Out.printLine("getverDataPartical: " + type);
		if (type == 5)
		{
			GameData.addText("Get icon part info", -14);
		}
		else
		{
			GameData.addText("Get partical info", -14);
		}
		init(-14);
		writeByte(type);
		Out.Log("Check ver full!");
		writeByte(0);
		send();
	}

	/// <summary>
	/// The if chain only picks the label for GameData.addText. Types not listed, such as 11 or 15,
	/// get no label but are still sent as -14 with the type and a trailing 0.
	/// </summary>
	public void getverDataHouseItem(sbyte type)
	{
		Out.printLine("getverDataHouseItem: " + type);
		if (type == 9)
		{
			GameData.addText("Get icon item house", -14);
		}
		else if (type == 10)
		{
			GameData.addText("Get model item house", -14);
		}
		else if (type == 12)
		{
			GameData.addText("Get Action Info", -14);
		}
		else if (type == 13)
		{
			GameData.addText("Get Face Info", -14);
		}
		else if (type == 14)
		{
			GameData.addText("Get texture particle Info", -14);
		}
		else if (type == 16)
		{
			GameData.addText("Get Item Inventory Info", -14);
		}
		else if (type == 18)
		{
			GameData.addText("Get Emotion Info", -14);
		}
		else if (type == 19)
		{
			GameData.addText("Get Shop Info", -14);
		}
		else if (type == 20)
		{
			GameData.addText("Get Nick Name Info", -14);
		}
		else if (type == 21)
		{
			GameData.addText("Get icon clan", -14);
		}


		init(-14);
		writeByte(type);
		Out.Log("Check ver full!");
		writeByte(0);
		send();
	}

	/// <summary>
	/// Command -15 carries a type byte and a short ID. The switch only picks the label, and
	/// unlisted types such as 4 or 6 fall to the default label.
	/// </summary>
	public void getMusicData(sbyte type, short id)
	{
		switch (type)
		{
			case 2:
				GameData.addText("get music data " + id, -15);
				break;
			case 3:
				GameData.addText("get particle data " + id, -15);
				break;
			case 5:
				GameData.addText("Get icon part", -15);
				break;
			case 9:
				GameData.addText("Get icon item House", -15);
				break;
			case 10:
				GameData.addText("Get Model House", -15);
				break;
			case 11:
				GameData.addText("Get anim data", -15);
				break;
			case 12:
				GameData.addText("Get icon Action", -15);
				break;
			case 13:
				GameData.addText("Get texture face", -15);
				break;
			case 14:
				GameData.addText("Get texture particle", -15);
				break;
			case 15:
				GameData.addText("Get music info", -15);
				break;
			case 17:
				GameData.addText("Get info Music Dowload", -15);
				break;
			default:
				GameData.addText("Get data new", -15);
				break;
		}
		init(-15);
		writeByte(type);
		writeShort(id);
		send();
	}

	/// <summary>
	/// Uses the same -15 command as getMusicData, but type 11 is followed by a file name string
	/// instead of a short ID. This matches how getDownloadSize names anim entries.
	/// </summary>
	public void getAnimData(string fileName)
	{
		GameData.addText("Get Anim data", -15);
		init(-15);
		writeByte(11);
		writeUTF(fileName);
		send();
	}

	/// <summary>
	/// Unlike getMusicData, this -15 request carries only the type byte and no ID.
	/// </summary>
	public void getHouseData(sbyte type)
	{
		Out.printLine("getHouseData: " + type);
		switch (type)
		{
			case 6:
				GameData.addText("get tree data", -15);
				break;
			case 7:
				GameData.addText("Get product item", -15);
				break;
			default:
				GameData.addText("Get house item", -15);
				break;
		}
		init(-15);
		writeByte(type);
		send();
	}

	// Gui thong tin mo ta device-------------------
	public void setDiviceType(sbyte type, string version, string subVersion)
	{
		Out.printLine("setDiviceType: " + type);
		init(-34);
		writeByte(type);
		writeUTF(version);
		writeUTF(Canvas.deviceModel);
		writeUTF(Canvas.Provider);
		writeUTF(Canvas.Agent);
		writeInt(SystemInfo.systemMemorySize);
		writeInt(SystemInfo.processorCount);
		writeUTF(SystemInfo.processorType);
		writeUTF(SystemInfo.operatingSystem);
		writeBoolean(SystemInfo.supportsVibration);
		writeBoolean(SystemInfo.supportsAccelerometer);
		writeBoolean(SystemInfo.supportsGyroscope);
		Out.Log("@@@@@ SEND LANGUAGE: " + MyTT.curLange);
		// curLange is narrowed to sbyte, so the language index must fit in one signed byte.
		writeByte((sbyte)MyTT.curLange);
		writeUTF(subVersion);
		writeUTF(Main.GetDeviceID());
		writeBoolean(Application.genuineCheckAvailable);
		writeBoolean(Application.genuine);
		writeUTF(Canvas.getSubIMEI());
		send();
	}

	/// <summary>
	/// Writes the same bytes as getMusicData with type 3. Only the log and label text differ.
	/// </summary>
	public void getParticalData(short id)
	{
		Out.printLine("getParticalData: " + id);
		GameData.addText("Get partical data " + id, -15);
		init(-15);
		writeByte(3);
		writeShort(id);
		send();
	}

	/// <summary>
	/// Sends and labels exactly as getverDataPartical does; only the log line differs.
	/// </summary>
	public void getverDataFarm(sbyte type)
	{
		Out.printLine("getverDataFarm: " + type);
		if (type == 5)
		{
			GameData.addText("Get icon part info", -14);
		}
		else
		{
			GameData.addText("Get partical info", -14);
		}
		init(-14);
		writeByte(type);
		Out.Log("Check ver full!");
		writeByte(0);
		send();
	}

	public void doRegister(string idUser, string pass, string email)
	{
		Out.printLine("register Account: " + idUser + "  " + email);
		init(-69);
		writeUTF(idUser);
		writeUTF(pass);
		writeUTF(email);
		send();
	}

	/// <summary>
	/// Command -39 starts with the type byte. deleteCurrentCharactor reuses -39 with type 4 and
	/// nothing after it.
	/// </summary>
	public void linkAccount(string name, string pass, sbyte type)
	{
		Out.printLine("link Account: " + name);
		init(-39);
		writeByte(type);
		writeUTF(name);
		writeUTF(pass);
		send();
	}

	public void deleteCurrentCharactor()
	{
		Out.printLine("deleteCurrentCharactor");
		init(-39);
		writeByte(4);
		send();
	}
	/// <summary>
	/// Sends three separate -41 messages, for types 0, 1 and 2 in that order, each with its own
	/// init and send.
	/// </summary>
	public void getTopMusic()
	{
		init(-41);
		writeByte(0);
		send();
		init(-41);
		writeByte(1);
		send();
		init(-41);
		writeByte(2);
		send();
	}

	public void linkAccountFaceBook(string idFace, string token, string nameFace, sbyte type)
	{
		Out.printLine("link Account Face Book: " + idFace);
		init(-45);
		writeByte(type);
		writeUTF(idFace);
		writeUTF(token);
		writeUTF(nameFace);
		send();
	}

	public void setDataType(sbyte type)
	{
		Out.Log("SET_DATA_TYPE " + type);
		init(-49);
		writeByte(type);
		send();
	}

	public void upgradeLevel(sbyte type)
	{
		Out.Log("upgradeLevel " + type);
		init(-50);
		writeByte(type);
		send();
	}

	/// <summary>
	/// Only types 1 and 2 append the tab and quest ID. Any other type sends the type byte alone,
	/// and tabQ and idQ are ignored.
	/// </summary>
	public void getQuest(sbyte type, sbyte tabQ, short idQ)
	{
		Out.Log("GET_QUEST " + type + " " + tabQ + " " + idQ);
		init(-53);
		writeByte(type);
		switch (type)
		{
			case 1:
			case 2:
				writeByte(tabQ);
				writeShort(idQ);
				break;
		}
		send();
	}

	/// <summary>
	/// Sub-type 0 of -54 is a bare ping. sendCheckSpeed uses sub-type 1 and adds data.
	/// </summary>
	public void sendPing()
	{
		init(-54);
		writeByte(0);
		send();
	}

	/// <summary>
	/// FPS and time are cast to short, so values above 32767 wrap in C#'s default unchecked
	/// conversion.
	/// </summary>
	public void sendCheckSpeed(int FPS, int timeSecond)
	{
		Out.Log("sendCheckSpeed fps " + FPS + " time " + timeSecond);
		init(-54);
		writeByte(1);
		writeShort((short)FPS);
		writeShort((short)timeSecond);
		send();
	}

	/// <summary>
	/// Writes -1 for both shorts so this -55 message has the same layout as getInfoHouseItem, which
	/// sends type 2 with real item and info IDs.
	/// </summary>
	public void getInfoNPC(int idNPC, sbyte type)
	{
		init(-55);
		writeInt(idNPC);
		writeByte(type);
		writeShort(-1);
		writeShort(-1);
		send();
	}

	public void getInfoHouseItem(int idNPC, short idItem, short idInfo)
	{
		init(-55);
		writeInt(idNPC);
		writeByte(2);
		writeShort(idItem);
		writeShort(idInfo);
		send();
	}

	/// <summary>
	/// Item and info IDs are sent only for type 2. Other types write -1 twice, so the layout stays
	/// an int, three bytes and two shorts.
	/// </summary>
	public void actionWithNPC(int idNPC, sbyte idMenu, sbyte index, sbyte type, short idItem, short idInfo)
	{
		Out.Log("send request to NPC -56: " + idNPC + "   " + idMenu + "   " + index);
		init(-56);
		writeInt(idNPC);
		writeByte(idMenu);
		writeByte(index);
		writeByte(type);
		if (type == 2)
		{
			writeShort(idItem);
			writeShort(idInfo);
		}
		else
		{
			writeShort(-1);
			writeShort(-1);
		}
		send();
	}

	/// <summary>
	/// Step 0 sends the selected gift ID and step 1 sends the step alone. Any other step sends -57
	/// with no body at all.
	/// </summary>
	public void requestRotateRandomGift(sbyte step, short idGiftSelect)
	{
		init(-57);
		switch (step)
		{
			case 0:
				writeByte(step);
				writeShort(idGiftSelect);
				break;
			case 1:
				writeByte(step);
				break;
		}
		send();
	}
	/// <summary>
	/// Sends sub-type 4, a byte count, then a byte and a short per item from each Vector2's x and
	/// y, with the fraction dropped. For (3.0, 120.0) it writes 3 and 120. A null array writes a
	/// count of 0.
	/// </summary>
	public void requestRotateRandomGiftNew(Vector2[] listItem)
	{
		init(-57);
		writeByte(4);
		if (listItem != null)
		{
			writeByte((sbyte)listItem.Length);
			for (int i = 0; i < listItem.Length; i++)
			{
				writeByte((sbyte)listItem[i].x);
				writeShort((short)listItem[i].y);
			}
		}
		else
		{
			writeByte(0);
		}
		send();
	}
	public void getListTop(sbyte type)
	{
		Out.Log("getListTop " + type);
		init(-22);
		writeByte(type);
		send();
	}

	public void getListEmotion()
	{
		init(-60);
		send();
	}

	public void searchFriend(string utf)
	{
		init(-9);
		writeUTF(utf);
		send();
	}

	public void getinfo1ST()
	{
		init(-61);
		send();
	}

	/// <summary>
	/// Type 1 adds the shop type, type 2 adds the shop type and item ID, and any other type sends
	/// the type byte alone.
	/// </summary>
	public void getInfoShopSupItem(sbyte type, sbyte typeShop, short idItem)
	{
		init(-62);
		writeByte(type);
		if (type == 1)
		{
			writeByte(typeShop);
		}
		else if (type == 2)
		{
			writeByte(typeShop);
			writeShort(idItem);
		}
		send();
	}

	/// <summary>
	/// Sub-type 0 of -63 carries the type, the user ID and the verImg version number.
	/// </summary>
	public void getAvatarProfile(int ID, sbyte type, short verImg)
	{
		init(-63);
		writeByte(0);
		writeByte(type);
		writeInt(ID);
		writeShort(verImg);
		send();
	}

	/// <summary>
	/// A null image returns before init, so nothing is sent. Otherwise sub-type 1 carries an int
	/// length followed by the raw bytes.
	/// </summary>
	public void uploadAvatarProfile(byte[] dataImg)
	{
		if (dataImg == null)
		{
			return;
		}
		Out.Log("uploadAvatarProfile " + dataImg.Length);
		init(-63);
		writeByte(1);
		writeInt(dataImg.Length);
		writeByte(dataImg);
		send();
	}

	/// <summary>
	/// Sub-type 2 of the same -63 command, carrying only the reported user ID.
	/// </summary>
	public void reportAvatarProfile(int IDuser)
	{
		Out.Log("reportAvatarProfile " + IDuser);
		init(-63);
		writeByte(2);
		writeInt(IDuser);
		send();
	}

	public void purchaseProduct(string productID, string token)
	{
		Out.Log("send purchaseProduct " + productID);
		init(-66);
		writeUTF(productID);
		writeUTF(token);
		send();
	}

	public void getAdmodInfo(sbyte type)
	{
		Out.Log("send getAdmodInfo " + type);
		init(-67);
		writeByte(type);
		send();
	}

	/// <summary>
	/// Shares -67 with getAdmodInfo and adds a step byte after the type.
	/// </summary>
	public void sendAdmodInfo(sbyte type, sbyte step)
	{
		Out.Log("sendAdmodInfo " + type + " " + step);
		init(-67);
		writeByte(type);
		writeByte(step);
		send();
	}

	public void confirmQuest(int id, sbyte lvl, sbyte numChoice)
	{
		Out.Log("confirmQuest " + id);
		init(-64);
		writeInt(id);
		writeByte(lvl);
		writeByte(numChoice);
		send();
	}

	/// <summary>
	/// Under -65 the type byte comes before the player ID. cancelFood uses type 5 and
	/// sendInfoDeliverFood uses type 3, each with its own body.
	/// </summary>
	public void deliverFood(int idReceivePlayer, sbyte type, sbyte step)
	{
		Debug.Log("deliverFood " + idReceivePlayer + "   type: " + type + "   step: " + step);
		init(-65);
		writeByte(type);
		writeInt(idReceivePlayer);
		writeByte(step);
		send();
	}

	public void cancelFood()
	{
		Out.Log("cancelFood!!!!");
		init(-65);
		writeByte(5);
		send();
	}

	/// <summary>
	/// Position floats are cast to short, which truncates toward zero: 12.7 becomes 12 and -3.9
	/// becomes -3.
	/// </summary>
	public void sendInfoDeliverFood(Vector3 posMove, short angle)
	{
		Debug.Log("sendInfoDeliverFood " + posMove + " angle " + angle);
		init(-65);
		writeByte(3);
		writeShort((short)posMove.x);
		writeShort((short)posMove.y);
		writeShort((short)posMove.z);
		writeShort(angle);
		send();
	}

	/// <summary>
	/// Type 0 adds the shop ID, type 1 adds the item ID, and other types send only the type byte.
	/// </summary>
	public void noteShop(sbyte type, sbyte idShop, short idItem)
	{
		Out.Log("noteShop: " + type + " - " + idShop + " - " + idItem);
		init(-68);
		writeByte(type);
		if (type == 0)
		{
			writeByte(idShop);
		}
		else if (type == 1)
		{
			writeShort(idItem);
		}
		send();
	}

	/// <summary>
	/// Friend IDs go out as a short count followed by one string each. A null array throws at
	/// utf.Length in the log line, before init is called.
	/// </summary>
	public void inviteFriendFacebook(string[] utf)
	{
		Out.Log("invite friend facebook " + utf.Length);
		init(-70);
		writeShort(utf.Length);
		for (int i = 0; i < utf.Length; i++)
		{
			writeUTF(utf[i]);
		}
		send();
	}

	/// <summary>
	/// What follows the sub-command depends on it: 0, 6 and 9 add the step, 1 and 5 add the clan
	/// ID, and 2 adds the start index. 3 or any other value adds nothing. Sub-commands 4 and 7 are
	/// built by the two methods below.
	/// </summary>
	public void requestClan(sbyte subCmd, sbyte step, short clanID, short beginIndex)
	{
		Out.Log("requestClan: " + subCmd + " - " + step + " - " + clanID + " - " + beginIndex);
		init(-71);
		writeByte(subCmd);
		if (subCmd == 0)
		{
			writeByte(step);
		}
		else if (subCmd == 1)
		{
			writeShort(clanID);
		}
		else if (subCmd == 2)
		{
			writeShort(beginIndex);
		}
		else if (subCmd != 3)
		{
			if (subCmd == 5)
			{
				writeShort(clanID);
			}
			else if (subCmd == 6)
			{
				writeByte(step);
			}
			else if (subCmd == 9)
			{
				writeByte(step);
			}
		}
		send();
	}

	/// <summary>
	/// Only sub-command 4 writes a body. For any other value, the -71 message is sent with nothing
	/// after init, not even the sub-command byte.
	/// </summary>
	public void addMoneyToClan(sbyte subCmd, int coin, int gem)
	{
		init(-71);
		if (subCmd == 4)
		{
			writeByte(subCmd);
			writeInt(coin);
			writeInt(gem);
		}
		send();
	}

	/// <summary>
	/// As in addMoneyToClan, only sub-command 7 writes anything, here the text and chat type. Other
	/// values send an empty -71 message.
	/// </summary>
	public void ChatClanGroup(sbyte subCmd, string ss, sbyte typeChat)
	{
		init(-71);
		if (subCmd == 7)
		{
			writeByte(subCmd);
			writeUTF(ss);
			writeByte(typeChat);
		}
		send();
	}

	/// <summary>
	/// Sub-type 1 of command 80 carries the user ID, the position truncated to shorts, the angle
	/// and the action.
	/// </summary>
	public void sendInfoNPCInteract(int IDuser, Vector3 posMove, short angle, short actionChar)
	{
		Debug.Log("sendInfoNPCInteract " + IDuser + " posMove " + posMove + " angle " + angle + " actionChar " + actionChar);
		init(80);
		writeByte(1);
		writeInt(IDuser);
		writeShort((short)posMove.x);
		writeShort((short)posMove.y);
		writeShort((short)posMove.z);
		writeShort(angle);
		writeShort(actionChar);
		send();
	}

	/// <summary>
	/// Sub-type 2 carries the target position, the from and to angles, the from and to actions, and
	/// the interaction action, all as shorts.
	/// </summary>
	public void setNPCInteract(int IDuser, Vector3 posTo, short angleFrom, short angleTo, short actionFrom, short actionTo, short actionInteract)
	{
		Debug.Log("setNPCInteract " + IDuser + " actionInteract " + actionInteract);
		init(80);
		writeByte(2);
		writeInt(IDuser);
		writeShort((short)posTo.x);
		writeShort((short)posTo.y);
		writeShort((short)posTo.z);
		writeShort(angleFrom);
		writeShort(angleTo);
		writeShort(actionFrom);
		writeShort(actionTo);
		writeShort(actionInteract);
		send();
	}

	public void getInfoAdminHouse(sbyte type)
	{
		Out.printLine("request House Admin " + type);
		init(-5);
		writeByte(type);
		send();
	}

	public void getHealthProfile(sbyte type)
	{
		Out.printLine("getHealthProfile " + type);
		init(-74);
		writeByte(type);
		send();
	}

	/// <summary>
	/// A null array is sent as count -1 and an empty one as count 0, so the two cases stay distinct
	/// on the wire. The count is narrowed to sbyte.
	/// </summary>
	public void requestTextFieldPopup(int id, sbyte subID, string[] text)
	{
		init(-75);
		writeInt(id);
		writeByte(subID);
		if (text == null)
		{
			writeByte(-1);
		}
		else
		{
			sbyte numText = (sbyte)text.Length;
			writeByte(numText);
			for (int i = 0; i < text.Length; i++)
			{
				writeUTF(text[i]);
			}
		}
		send();
	}

	/// <summary>
	/// Each item sends its short ID and an int quantity. Any countBuy of 1 or less, including 0 or
	/// negative, is sent as 1. So ID 7 with countBuy 3 and ID 9 with countBuy 0 write 7, 3 and 9,
	/// 1.
	/// </summary>
	public void buySuportItem(MyVector list, sbyte idShop)
	{
		init(-76);
		writeByte(idShop);
		sbyte numItem = (sbyte)list.size();
		writeByte(numItem);
		for (int i = 0; i < list.size(); i++)
		{
			SuportItem suportItem = (SuportItem)list.elementAt(i);
			writeShort(suportItem.ID);
			if (suportItem.countBuy > 1)
			{
				writeInt(suportItem.countBuy);
			}
			else
			{
				writeInt(1);
			}
		}
		send();
	}

	public void doActionSubMenu(int idPlayer, sbyte type, short idAction, short indexAction)
	{
		Out.Log("doActionSubMenu " + idPlayer + " " + type + " " + idAction + " " + indexAction);
		init(-77);
		writeInt(idPlayer);
		writeByte(1);
		writeByte(type);
		writeShort(idAction);
		writeShort(indexAction);
		send();
	}

	/// <summary>
	/// -79 is shared by three methods: getMyAction (sub-type 1), getActionChar (11, with a player
	/// ID) and doSVmenu (10, with a type and menu ID).
	/// </summary>
	public void getMyAction()
	{
		init(-79);
		writeByte(1);
		send();
	}

	public void getActionChar(int idPlayer)
	{
		init(-79);
		writeByte(11);
		writeInt(idPlayer);
		send();
	}

	public void doSVmenu(sbyte type, short idMenu)
	{
		Out.Log("doSVmenu " + type + " " + idMenu);
		init(-79);
		writeByte(10);
		writeByte(type);
		writeShort(idMenu);
		send();
	}

	/// <summary>
	/// -81 sub-types: 1 requests info, 2 uploads a clip (sendDataChatVoice) and 3 fetches one clip
	/// by its ID and player.
	/// </summary>
	public void getInfoChatVoice()
	{
		init(-81);
		writeByte(1);
		send();
	}

	public void getDataChatVoice(int IDchatVoice, int idPlayer)
	{
		init(-81);
		writeByte(3);
		writeInt(IDchatVoice);
		writeInt(idPlayer);
		send();
	}

	/// <summary>
	/// The data goes out as an int length, then one byte per element in order. A null data array
	/// throws at data.Length in the log line, before init.
	/// </summary>
	public void sendDataChatVoice(sbyte type, int IDuser, short frequency, short time, sbyte[] data)
	{
		Out.Log("sendDataChatVoice type " + type + " IDuser " + IDuser + " frequency " + frequency + " time " + time + " data " + data.Length);
		init(-81);
		writeByte(2);
		writeByte(type);
		writeInt(IDuser);
		writeShort(frequency);
		writeShort(time);
		writeInt(data.Length);
		for (int i = 0; i < data.Length; i++)
		{
			writeByte(data[i]);
		}
		send();
	}

	public void getObjDynamic(sbyte type, short IDobj, short version)
	{
		init(-83);
		writeByte(type);
		writeShort(IDobj);
		writeShort(version);
		send();
	}

	/// <summary>
	/// Unlike the version requests above, -14 types 26, 25 (getDataPet) and 24 (getDataGift) send
	/// no trailing 0 byte.
	/// </summary>
	public void getDataUpdate()
	{
		Out.Log("getDataUpdate");
		init(-14);
		writeByte(26);
		send();
	}

	public void getDataPet()
	{
		Out.Log("---getDataPet");
		init(-14);
		writeByte(25);
		send();
	}

	/// <summary>
	/// idRock and count are narrowed to short, and the money type byte follows them.
	/// </summary>
	public void doBuyRock(sbyte type, int idRock, int count, sbyte typeMoney)
	{
		Out.printLine("doBuyRock: " + type + " " + idRock + " " + typeMoney + " " + count);
		init(-85);
		writeByte(type);// loai giao dich mua v b
		writeShort((short)idRock);
		writeShort((short)count);
		writeByte(typeMoney);
		send();
	}

	/// <summary>
	/// The first pass counts entries whose id is not -1, and the second writes only those ids in
	/// array order, so the count comes before the list. For ids 7, -1, 9 it writes 2, 7, 9.
	/// </summary>
	public void doUpdateRock(sbyte type, int id, int typeMoney, UpdateDlg.MaterialItem[] listSubMat)
	{
		init(-85);
		writeByte(type);
		writeShort((short)id);
		writeByte((sbyte)typeMoney);
		sbyte numSubMat = 0;
		for (int i = 0; i < listSubMat.Length; i++)
		{
			if (listSubMat[i].id != -1)
			{
				numSubMat++;
			}
		}
		writeByte(numSubMat);
		Out.printLine("doUpdateRock: " + type + " " + id + " " + typeMoney + " " + numSubMat);
		for (int j = 0; j < listSubMat.Length; j++)
		{
			if (listSubMat[j].id != -1)
			{
				writeShort(listSubMat[j].id);
			}
		}
        send();
	}
	/// <summary>
	/// Sub-type 14 of -85 carries the id, the rock ID and the money type. doRefreshGhepDa sends
	/// sub-type 4 alone.
	/// </summary>
	public void doGhepDa(int id,int idRock, int typeMoney)
	{
		Out.printLine("doUpdateRock: " + id + " " + typeMoney + " " + idRock);
		init(-85);
		writeByte(14); writeShort((short)id);
		writeShort((short)idRock);
		writeByte((sbyte)typeMoney);
		send();
	}
	public void doRefreshGhepDa()
	{
		Out.printLine("doRefreshGhepDa");
		init(-85);
		writeByte(4);
		send();
	}
	/// <summary>
	/// -86 carries a type and a short of info. sendPrivateSetting and GetHomepageUrl use the same
	/// command with types 0 and 10.
	/// </summary>
	public void sendCheckTime(sbyte type, short info)
	{
		Out.Log("sendCheckTime: " + type + " info " + info);
		init(-86);
		writeByte(type);
		writeShort(info);
		send();
	}

	public void requestCustomMenu(sbyte type, short idTab, sbyte idButtom)
	{// lay ve idtab
		Out.Log("requestCustomMenu: " + type + "   " + idTab + "   " + idButtom);
		init(-87);
		writeByte(type);
		writeShort(idTab);
		writeByte(idButtom);
		send();
	}

	public void requestCustomMenuList(sbyte type, short idTab, sbyte idButtom, int indexList)
	{// lay ve danh sach tab
		Out.printLine2("requestCustomMenuList: " + type + "  " + idTab + "  " + idButtom + "   " + indexList);
		init(-87);
		writeByte(type);
		writeShort(idTab);
		writeByte(idButtom);
		writeShort(indexList);
		send();
	}

	/// <summary>
	/// Sub-type 3 under -87. With a null array the message ends after the button ID; otherwise an
	/// int length and the bytes follow.
	/// </summary>
	public void sendCustomImage(short idTab, sbyte idButton, byte[] arr)
	{
		Out.printLine2("sendCustomImage: " + idTab + "   " + idButton + "   " + arr);
		Canvas.test = "sendCustomImage: " + idTab + "   " + idButton + "   " + arr;
		init(-87);
		writeByte(3);
		writeShort(idTab);
		writeByte(idButton);
		if (arr != null)
		{
			Out.printLine2("length: " + arr.Length);
			writeInt(arr.Length);
			writeByte(arr);
		}
		send();
	}

	public void getDataGift()
	{
		Out.Log("getDataGiftaaaaaaaaaaaaa");
		init(-14);
		writeByte(24);
		send();
	}

	public void openGift(sbyte type, short idItem)
	{
		Out.printLine2("openGift: " + type + "   " + idItem);
		init(-88);
		writeByte(type);
		writeShort(idItem);
		send();
	}

	/// <summary>
	/// Maps Unity's LocationServiceStatus to 1 Initializing, 2 Running, 3 Stopped and 4 Failed. 0
	/// remains only if none of these match.
	/// </summary>
	public void sendLocationStatus()
	{
		init(-47);
		writeByte(0);
		writeBoolean(Input.location.isEnabledByUser);
		sbyte locationStatus = 0;
		if (Input.location.status == LocationServiceStatus.Initializing)
		{
			locationStatus = 1;
		}
		if (Input.location.status == LocationServiceStatus.Running)
		{
			locationStatus = 2;
		}
		if (Input.location.status == LocationServiceStatus.Stopped)
		{
			locationStatus = 3;
		}
		if (Input.location.status == LocationServiceStatus.Failed)
		{
			locationStatus = 4;
		}
		writeByte(locationStatus);
		writeByte(LocationSV.mockLocation);
		send();
	}

	/// <summary>
	/// Sub-type 1 carries three location strings. Like sendLocationStatus and sendLocationQuest, it
	/// ends with the LocationSV.mockLocation byte.
	/// </summary>
	public void sendLocation(string altitude, string longitude, string address)
	{
		Out.Log("sendLocation " + altitude + " " + longitude + " " + address);
		init(-47);
		writeByte(1);
		writeUTF(altitude);
		writeUTF(longitude);
		writeUTF(address);
		writeByte(LocationSV.mockLocation);
		send();
	}

	public void sendCheckMockLocation(sbyte type, sbyte number)
	{
		Out.Log("sendCheckMockLocation " + type + " " + number);
		init(-47);
		writeByte(type);
		writeByte(number);
		send();
	}

	/// <summary>
	/// The caller chooses the type, which goes before the quest ID and step, with the coordinate
	/// strings after them. Sub-types 12 and 13 in the methods below carry no coordinates or mock
	/// byte.
	/// </summary>
	public void sendLocationQuest(string altitude, string longitude, string address, sbyte type, short IDQuest, sbyte step)
	{
		Out.Log("sendLocation " + altitude + " " + longitude + " " + address + " type " + type + " IDQuest " + IDQuest + " step " + step);
		init(-47);
		writeByte(type);
		writeShort(IDQuest);
		writeByte(step);
		writeUTF(altitude);
		writeUTF(longitude);
		writeUTF(address);
		writeByte(LocationSV.mockLocation);
		send();
	}

	public void sendTouchLocationItem(short IDQuest, sbyte step, int IDitem)
	{
		Out.Log("sendTouchLocationItem " + IDQuest + " " + step + " " + IDitem);
		init(-47);
		writeByte(13);
		writeShort(IDQuest);
		writeByte(step);
		writeInt(IDitem);
		send();
	}

	public void sendEndLocationQuest(short IDQuest, sbyte step)
	{
		Out.Log("sendEndLocationQuest " + IDQuest + " " + step);
		init(-47);
		writeByte(12);
		writeShort(IDQuest);
		writeByte(step);
		send();
	}

	public void getStatusPet(int IDplayer, short IDpet)
	{
		Out.Log("getStatusPet " + IDplayer + " " + IDpet);
		init(-89);
		writeByte(3);
		writeInt(IDplayer);
		writeShort(IDpet);
		send();
	}

	/// <summary>
	/// A flag byte of 0 when IDpet is 0, and 1 otherwise, comes before the ID. So ID 0 is sent as
	/// 0, 0 and ID 5 as 1, 5.
	/// </summary>
	public void changePet(short IDpet)
	{
		Out.Log("changePet " + IDpet);
		init(-89);
		writeByte(7);
		if (IDpet == 0)
		{
			writeByte(0);
		}
		else
		{
			writeByte(1);
		}
		writeShort(IDpet);
		send();
	}

	public void sendPetMove(short IDpet, sbyte type, short angle, Vector3 pos)
	{
		init(-89);
		writeByte(13);
		writeShort(IDpet);
		writeByte(type);
		writeShort(angle);
		writeShort((short)pos.x);
		writeShort((short)pos.y);
		writeShort((short)pos.z);
		send();
	}

	/// <summary>
	/// The float angle is truncated to a short, as are the position components.
	/// </summary>
	public void doActionPet(int IDplayer, short IDpet, short action, float angle, Vector3 pos)
	{
		Out.Log("doActionPet " + IDplayer + " " + IDpet + " " + action);
		init(-89);
		writeByte(11);
		writeInt(IDplayer);
		writeShort(IDpet);
		writeShort(action);
		writeShort((short)angle);
		writeShort((short)pos.x);
		writeShort((short)pos.y);
		writeShort((short)pos.z);
		send();
	}

	public void clearInteractPet(int IDplayer, short IDpet, short IDmyPet)
	{
		Out.Log("clearInteractPet " + IDplayer + " " + IDpet + " " + IDmyPet);
		init(-89);
		writeByte(12);
		writeInt(IDplayer);
		writeShort(IDpet);
		writeShort(IDmyPet);
		send();
	}

	public void clearFollowPet(int IDplayer, short IDpet, short IDmyPet)
	{
		init(-89);
		writeByte(16);
		writeInt(IDplayer);
		writeShort(IDpet);
		writeShort(IDmyPet);
		send();
	}

	public void callPet(int IDplayer, short IDpet, float angle, Vector3 pos)
	{
		Out.Log("callPet " + IDplayer + " " + IDpet + " " + angle + " " + pos);
		init(-89);
		writeByte(17);
		writeInt(IDplayer);
		writeShort(IDpet);
		writeShort((short)angle);
		writeShort((short)pos.x);
		writeShort((short)pos.y);
		writeShort((short)pos.z);
		send();
	}

	public void useIemPet(short IDitem,short count)
	{
		Out.Log("useIemPet " + IDitem+" "+ count);
		init(-89);
		writeByte(20);
		writeShort(IDitem);
		writeShort(count);
		send();
	}

	/// <summary>
	/// Uses the same -89 sub-type 21 as buyIemPet, with a 1 byte after it and a fixed count of 1.
	/// buyIemPet writes 2 there and the caller's count.
	/// </summary>
	public void buyPet(short IDitem)
	{
		Out.Log("buyPet " + IDitem);
		init(-89);
		writeByte(21);
		writeByte(1);
		writeShort(IDitem);
		writeShort(1);
		send();
	}

	public void buyIemPet(short IDitem, short count)
	{
		Out.Log("buyIemPet " + IDitem+" "+ count);
		init(-89);
		writeByte(21);
		writeByte(2);
		writeShort(IDitem);
		writeShort(count);
		send();
	}

	/// <summary>
	/// angleCam is truncated to a short after the AR flag.
	/// </summary>
	public void catchPet(int IDpet, short IDitem, bool useAR, float angleCam)
	{
		Out.Log("catchPet " + IDpet + " IDitem " + IDitem + " " + useAR + " " + angleCam);
		init(-89);
		writeByte(31);
		writeInt(IDpet);
		writeShort(IDitem);
		writeBoolean(useAR);
		writeShort((short)angleCam);
		send();
	}

	/// <summary>
	/// Sub-type 3 of -10 carries the popup ID, the step and the accept flag.
	/// </summary>
	public void sendSVPopup(int ID, sbyte step, bool isAccept)
	{
		Out.Log("sendSVPopup " + ID + " step " + step + " " + isAccept);
		init(-10);
		writeByte(3);
		writeInt(ID);
		writeByte(step);
		writeBoolean(isAccept);
		send();
	}

	/// <summary>
	/// -90 is shared by three methods: getPetArenaInfo (sub-type 1, with the racing ID),
	/// sendInfoBetPet (2, with the pet ID and an int amount) and getInfoTopPetRacing (4, alone).
	/// </summary>
	public void getPetArenaInfo(short IDracing)
	{
		Out.Log("getPetArenaInfo " + IDracing);
		init(-90);
		writeByte(1);
		writeShort(IDracing);
		send();
	}

	public void sendInfoBetPet(short IDpet, int money)
	{
		Out.Log("sendInfoBetPet " + IDpet + " " + money);
		init(-90);
		writeByte(2);
		writeShort(IDpet);
		writeInt(money);
		send();
	}

	public void getInfoTopPetRacing()
	{
		Out.Log("getInfoTopPetRacing");
		init(-90);
		writeByte(4);
		send();
	}

	/// <summary>
	/// Sends the four privacy indexes from SettingPopup, each narrowed to one byte, under -86 type
	/// 0.
	/// </summary>
	public void sendPrivateSetting()
	{
		Out.Log("sendPrivateSetting");
		init(-86);
		writeByte(0);
		writeByte((sbyte)SettingPopup.indexPriv1);
		writeByte((sbyte)SettingPopup.indexPriv2);
		writeByte((sbyte)SettingPopup.indexPriv3);
		writeByte((sbyte)SettingPopup.indexPriv4);
		send();
	}

	public void GetHomepageUrl()
	{
		Out.Log("GetHomepageUrl");
		init(-86);
		writeByte(10);
		send();
    }
}
