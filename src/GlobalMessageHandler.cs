/*
 * Decodes server packets for the shared game session and applies them to client state. onMessage
 * switches on msg.command, reads that command's fields from msg.reader() in the order the server
 * wrote them, and passes the decoded values to screens, managers and static state such as
 * Canvas.avatar, Canvas.gamedata and GameData. The three connection callbacks forward to
 * GlobalLogicHandler, command 0 goes to FarmMessageHandle, and any command without a case goes to
 * miniGameMessageHandler when one is set. Many cases check available() before trailing fields, so
 * shorter payloads still decode and keep their defaults. Any exception thrown while decoding is
 * caught and logged; changes made before the exception stay in place, and newData checks each
 * declared blob length against the bytes that remain.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Implements IMessageHandler, so the network layer delivers connection events and decoded Message
/// objects here; static gI gives access to one shared instance.
/// </summary>
public class GlobalMessageHandler : IMessageHandler
{
	/// <summary>
	/// Stays null until the first gI call, which creates the handler; every later gI call returns
	/// that same object.
	/// </summary>
	public static GlobalMessageHandler me;

	/// <summary>
	/// Receives the connect-success and connect-failure callbacks. Disconnect and the GET_HANDLER
	/// packet go through static GlobalLogicHandler members instead of this field.
	/// </summary>
	public GlobalLogicHandler globalLogicHandler = new GlobalLogicHandler();

	/// <summary>
	/// Fallback for command codes that have no case in onMessage. When it is null those packets are
	/// dropped without being read and without any log line beyond the command trace.
	/// </summary>
	public IMiniGameMsgHandler miniGameMessageHandler;

	private bool is11;

	/// <summary>
	/// Creates the handler lazily on first use and returns the stored instance on every call after
	/// that.
	/// </summary>
	public static GlobalMessageHandler gI()
	{
		if (me == null)
		{
			me = new GlobalMessageHandler();
		}
		return me;
	}

	public void onConnectOK()
	{
		globalLogicHandler.onConnectOK();
	}

	public void onConnectionFail()
	{
		globalLogicHandler.onConnectFail();
	}

	/// <summary>
	/// Unlike the two callbacks above, disconnect calls the static GlobalLogicHandler.onDisconnect
	/// and does not use the globalLogicHandler field.
	/// </summary>
	public void onDisconnected()
	{
		GlobalLogicHandler.onDisconnect();
	}

	/// <summary>
	/// Dispatches one packet. Reads move through the payload in order, so each case must read
	/// exactly the widths and count the server wrote; one field too few or too many shifts every
	/// field after it. Both return and break leave the method, because nothing follows the switch
	/// inside the try. Optional tails are detected only with available(), so a later optional group
	/// can be present only when every earlier one is.
	/// </summary>
	public void onMessage(Message msg)
	{
		try
		{
			// Command 54, the avatar move packet decoded below, is the only command left out of
			// this trace line.
			if (msg.command != 54)
			{
				Out.printLine("on Msg GLobal: " + msg.command);
			}
			switch (msg.command)
			{
			// Gift packet. Only sub-command 0 is decoded; any other sub-command reads nothing
			// further and the case returns.
			case -88:
			{
				sbyte subCmd = msg.reader().readByte();
				if (subCmd == 0)
				{
					short idGift2 = msg.reader().readShort();
					sbyte typeGift2 = msg.reader().readByte();
					Out.printLine2("OPEN_GIFT: " + typeGift2 + "   " + idGift2 + "   " + typeGift2);
					// The gift type decides the rest of the layout: 0 carries coin and gem ints, 1
					// only confirms the gift id, and 2 carries a gift name plus a list of rewards.
					// Other types read nothing more.
					switch (typeGift2)
					{
					case 0:
					{
						int coin = msg.reader().readInt();
						int gem = msg.reader().readInt();
						StoreScreen.gI().onOpenGift(idGift2, typeGift2, coin, gem);
						break;
					}
					case 1:
						StoreScreen.gI().onOpenGiftSuccess(idGift2);
						break;
					case 2:
					{
						string nameGift2 = msg.reader().readUTF();
						sbyte count2 = msg.reader().readByte();
						// Each reward record starts with a type byte that decides which fields
						// follow: 0 to 3 an int amount, 4 a part id and name, 5 or 6 a material
						// id, count and name, and 7 a nested gift id and name. Each branch ends in
						// continue so the next record starts straight after its fields.
						for (int i = 0; i < count2; i++)
						{
							sbyte typeGiftGet2 = msg.reader().readByte();
							Out.printLine2("typeGiftGet: " + typeGiftGet2);
							// Types 0 to 3 share one money callback and pass their type through,
							// so StoreScreen tells the currencies apart from the type value.
							if (typeGiftGet2 == 0 || typeGiftGet2 == 1 || typeGiftGet2 == 2 || typeGiftGet2 == 3)
							{
								int money = msg.reader().readInt();
								StoreScreen.gI().onGetMoneyFromGift(nameGift2, typeGiftGet2, money);
								continue;
							}
							if (typeGiftGet2 == 4)
							{
								short idPart = msg.reader().readShort();
								string nameItem2 = msg.reader().readUTF();
								StoreScreen.gI().onGetItemFromGift(nameGift2, idPart, nameItem2);
								continue;
							}
							// Types 5 and 6 share the material layout (short id, short count,
							// name) and pass the type on to onGetMaterial.
							if (typeGiftGet2 == 5 || typeGiftGet2 == 6)
							{
								short idMat2 = msg.reader().readShort();
								short count3 = msg.reader().readShort();
								string nameMaterial3 = msg.reader().readUTF();
								StoreScreen.gI().onGetMaterial(typeGiftGet2, nameGift2, idMat2, count3, nameMaterial3);
								continue;
							}
							if (typeGiftGet2 == 7)
							{
								short idGift3 = msg.reader().readShort();
								string nameGift3 = msg.reader().readUTF();
								StoreScreen.gI().onGetGiftOpen(nameGift2, idGift3, nameGift3);
								continue;
							}
						}
						break;
					}
					}
				}
				return;
			}
			// Item upgrade packet. The leading type selects the branch: below 4 opens the dialog,
			// 4 opens it with a part list, 10 and above reports a result, and 5 to 9 read nothing
			// further.
			case -85:
			{
				sbyte type2 = msg.reader().readByte();
				Out.Log("ON UPGRADE_ITEM " + type2);
				// Every value below 4, negative ones included, opens the upgrade dialog with a
				// null part list and reads no more bytes.
				if (type2 < 4)
				{
					UpdateDlg.gI().openUpgradeItem(type2, null);
					return;
				}
				if (type2 == 4)
				{
					// Type 4 carries the parts to show: a short count, then for each part its id
					// and a byte count of upgrade entries.
					MyVector listPart = new MyVector();
					short c = msg.reader().readShort();
					Out.Log("onGhepDa " + c);
					for (int j = 0; j < c; j++)
					{
						SeriPart part = new SeriPart(msg.reader().readShort());
						sbyte numP2 = msg.reader().readByte();
						for (int p = 0; p < numP2; p++)
						{
							// The particle array is created on the first entry and sized to numP2,
							// so a part with zero entries keeps particalUpgrade null.
							if (part.particalUpgrade == null)
							{
								part.particalUpgrade = new ParticalInfo[numP2];
							}
							// Each upgrade entry is a kind byte plus an id. Kind 0 is a material:
							// it is added to listRock only when GameData knows it, and its
							// particle comes from getUpdateParticleIBuyRock using the part's
							// zOrder. Kind 1 is a particle id looked up directly. Any other kind,
							// or a material whose part is unknown, leaves that array slot null
							// while its bytes are still consumed.
							sbyte typeP = msg.reader().readByte();
							short idP = msg.reader().readShort();
							if (typeP == 0)
							{
								materialUpdateInfo material = GameData.getMaterialUpdateInfo(idP);
								if (material != null)
								{
									if (part.listRock == null)
									{
										part.listRock = new MyVector();
									}
									part.listRock.addElement(idP);
									ItemPart legPart = GameData.getPart(part.idPart);
									if (legPart != null)
									{
										part.particalUpgrade[p] = GameData.getUpdateParticleIBuyRock(idP, legPart.zOrder);
									}
								}
							}
							else if (typeP == 1)
							{
								part.particalUpgrade[p] = GameData.getUpdateParticleInfo(idP);
							}
						}
						// Parts are added in wire order, so the dialog lists them in the order the
						// server sent them.
						listPart.addElement(part);
					}
					UpdateDlg.gI().openUpgradeItem(type2, listPart);
					return;
				}
				// Results always carry a success byte and a text first. The fields after that
				// depend on the type, so the type checks below must stay in step with the server's
				// layouts.
				if (type2 >= 10)
				{
					sbyte isSucces = msg.reader().readByte();
					string resultText = msg.reader().readUTF();
					// A failed result for types 12 or 13 ends the case before idMain is read, so
					// neither the inventory nor the dialog is updated and no result text is shown.
					if (isSucces == 0 && (type2 == 12 || type2 == 13))
					{
						return;
					}
					// idMain and type3 are present for every other result and are read before the
					// type-specific tail.
					short idMain = msg.reader().readShort();
					sbyte type3 = msg.reader().readByte();
					Out.Log("--onUpdate idMain " + idMain + " " + type3);
					// Types 10 and 11 list the materials used up. Each held material's count drops
					// by the sent amount and is clamped at 0; for example 3 held minus 5 used
					// gives 0. A material not held is skipped, but its two fields are still read.
					if (type2 == 10 || type2 == 11)
					{
						sbyte size = msg.reader().readByte();
						for (int i = 0; i < size; i++)
						{
							short idMat = msg.reader().readShort();
							sbyte count = msg.reader().readByte();
							ItemInventory item = InventoryScr.gI().getItemInventoryByIDINfo(idMat, 1);
							if (item != null)
							{
								item.count -= count;
								if (item.count < 0)
								{
									item.count = 0;
								}
							}
						}
						short num = msg.reader().readShort();
					}
					else if (type2 == 12 || type2 == 13)
					{
						// Types 12 and 13 report bought stones. A stone already in the inventory
						// simply gets the extra count; otherwise InventoryScr.isOpen is cleared
						// and the inventory is requested again through ParkService.openContain(0).
						short count2 = msg.reader().readShort();
						ItemInventory heldStone = InventoryScr.gI().getItemInventoryByIDINfo(idMain, 1);
						if (heldStone != null)
						{
							heldStone.count += count2;
						}
						else
						{
							InventoryScr.isOpen = false;
							ParkService.gI().openContain(0);
						}
						Out.Log("onBuyRock " + idMain + " " + count2);
					}
					else if (type2 == 14)
					{
						// Type 14 reports setting a stone into a part: the stone id comes first,
						// then the part id.
						short idDa = msg.reader().readShort();
						short idPart2 = msg.reader().readShort();
						Out.Log("GHEP DA ITEM " + idPart2 + " " + idDa);
						// One stone is taken from the held stack whatever the outcome, clamped at
						// 0.
						ItemInventory heldStone = InventoryScr.gI().getItemInventoryByIDINfo(idDa, 1);
						if (heldStone != null)
						{
							heldStone.count--;
							if (heldStone.count < 0)
							{
								heldStone.count = 0;
							}
						}
						// The new upgrade entries for the part follow only when isSucces is 1.
						if (isSucces == 1)
						{
							// The part is looked up only among the parts Canvas.avatar wears. When
							// it is not worn, the entry bytes are never read; nothing later in
							// this case reads the payload, so the skipped bytes do no harm.
							SeriPart wornPart = Canvas.avatar.getSeriByID(idPart2);
							if (wornPart != null)
							{
								// The old particles, particle list, upgrade array and rock list
								// are all cleared, so the entries below rebuild the upgrade state
								// from nothing rather than adding to it.
								wornPart.isGet = false;
								wornPart.deleteParticle();
								wornPart.listPartical.removeAllElements();
								wornPart.particalUpgrade = null;
								wornPart.listRock = null;
								sbyte numP = msg.reader().readByte();
								Out.Log("GHEP DA ITEM DANG MAC " + idPart2 + " " + numP);
								for (int i = 0; i < numP; i++)
								{
									// Allocated on the first entry, as in the type 4 list, so zero
									// entries leave particalUpgrade null after the reset above.
									if (wornPart.particalUpgrade == null)
									{
										wornPart.particalUpgrade = new ParticalInfo[numP];
									}
									sbyte t = msg.reader().readByte();
									short idDa2 = msg.reader().readShort();
									Out.Log("GHEP DA ITEMBBB " + wornPart.idPart + " t " + t + " id " + idDa2);
									if (t == 0)
									{
										materialUpdateInfo material2 = GameData.getMaterialUpdateInfo(idDa2);
										if (material2 != null)
										{
											if (wornPart.listRock == null)
											{
												wornPart.listRock = new MyVector();
											}
											wornPart.listRock.addElement(idDa2);
											ItemPart legPart2 = GameData.getPart(wornPart.idPart);
											if (legPart2 != null)
											{
												wornPart.particalUpgrade[i] = GameData.getUpdateParticleIBuyRock(idDa2, legPart2.zOrder);
											}
										}
									}
									else if (t == 1)
									{
										wornPart.particalUpgrade[i] = GameData.getUpdateParticleInfo(idDa2);
									}
								}
								// When the upgrade dialog is the current screen, its entries for
								// this part are pointed at the same rebuilt array, so the dialog
								// and the worn part share one particle array.
								if (Canvas.currentScreen == UpdateDlg.gI())
								{
									for (int m = 0; m < UpdateDlg.gI().listSeriPart.size(); m++)
									{
										SeriPart pp = (SeriPart)UpdateDlg.gI().listSeriPart.elementAt(m);
										if (pp.idPart == wornPart.idPart)
										{
											pp.particalUpgrade = wornPart.particalUpgrade;
										}
									}
								}
							}
						}
					}
					// The result goes to the upgrade dialog when it is current. Otherwise a
					// non-empty result text is shown in an OK popup, and an empty text shows
					// nothing.
					if (Canvas.currentScreen == UpdateDlg.gI())
					{
						UpdateDlg.gI().onUpgradeItem(type2, isSucces, resultText);
					}
					else if (resultText != string.Empty)
					{
						InfoPopup.startOK(resultText);
					}
				}
				return;
			}
			// Command -54 is accepted and ignored; its payload is never read.
			case -54:
				return;
			case -1:
				Out.printLine("GET_HANDLER");
				// The sbyte goes to the handler reached through GlobalLogicHandler.gI(), not to
				// the globalLogicHandler field.
				GlobalLogicHandler.gI().onHandler(msg.reader().readSByte());
				return;
			// Data version packet: fourteen shorts are always present, and up to eight more may
			// follow. Each optional short is read only while bytes remain and otherwise stays -1,
			// so a payload of 16 shorts gives real values for version15 and version16 and -1 for
			// version17 to version22.
			case -13:
			{
				Out.printLine("GET_VERSION_DATA");
				short version1 = msg.reader().readShort();
				short version2 = msg.reader().readShort();
				short version3 = msg.reader().readShort();
				short version4 = msg.reader().readShort();
				short version5 = msg.reader().readShort();
				short version6 = msg.reader().readShort();
				short version7 = msg.reader().readShort();
				short version8 = msg.reader().readShort();
				short version9 = msg.reader().readShort();
				short version10 = msg.reader().readShort();
				short version11 = msg.reader().readShort();
				short version12 = msg.reader().readShort();
				short version13 = msg.reader().readShort();
				short version14 = msg.reader().readShort();
				short version15 = -1;
				if (msg.reader().available() > 0)
				{
					version15 = msg.reader().readShort();
				}
				short version16 = -1;
				if (msg.reader().available() > 0)
				{
					version16 = msg.reader().readShort();
				}
				short version17 = -1;
				if (msg.reader().available() > 0)
				{
					version17 = msg.reader().readShort();
				}
				short version18 = -1;
				if (msg.reader().available() > 0)
				{
					version18 = msg.reader().readShort();
				}
				short version19 = -1;
				if (msg.reader().available() > 0)
				{
					version19 = msg.reader().readShort();
				}
				short version20 = -1;
				if (msg.reader().available() > 0)
				{
					version20 = msg.reader().readShort();
				}
				short version21 = -1;
				if (msg.reader().available() > 0)
				{
					version21 = msg.reader().readShort();
				}
				short version22 = -1;
				if (msg.reader().available() > 0)
				{
					version22 = msg.reader().readShort();
				}
				// All twenty-two values are passed in wire order, so a server that adds a version
				// field must append it after version22 to keep older fields in place.
				Canvas.gamedata.onCheckVersionData(version1, version2, version3, version4, version5, version6, version7, version8, version9, version10, version11, version12, version13, version14, version15, version16, version17, version18, version19, version20, version21, version22);
				return;
			}
			case -28:
			{
				Out.printLine("GET_AVATAR_PART");
				// Every remaining payload byte is taken as the part data. The command code -28 is
				// passed along so the receiver knows which packet the data came from.
				sbyte[] data = new sbyte[msg.reader().available()];
				msg.reader().read(ref data);
				Canvas.gamedata.onAvatarPart(data, -28);
				return;
			}
			// Login result. The type byte and the ID and name decide the path: an empty name leads
			// to the create-character branch, which always ends the case; a non-empty name
			// rebuilds Canvas.avatar from the full record that follows.
			case -2:
			{
				LoginPopup.currentTypeLogin = msg.reader().readByte();
				// For login type 2 the Facebook loading flag is cleared and InfoPopup is closed if
				// it is the current popup. For every other type, an active FB session is ended and
				// the stored MyFaceBook id and token are emptied.
				if (LoginPopup.currentTypeLogin == 2)
				{
					InfoPopup.isLoadingFB = false;
					if (InfoPopup.me != null && Canvas.currentPopup == InfoPopup.me)
					{
						InfoPopup.end();
					}
				}
				else if (FB.IsLoggedIn)
				{
					FB.Logout();
					MyFaceBook.currentIDFaceBook = string.Empty;
					MyFaceBook.currentToken = string.Empty;
				}
				Out.Log("type Login: " + LoginPopup.currentTypeLogin);
				// loginAvatar only holds ID and name; they are copied onto the new Canvas.avatar
				// further down once the old avatar has been removed.
				Avatar loginAvatar = new Avatar();
				loginAvatar.ID = msg.reader().readInt();
				loginAvatar.name = msg.reader().readUTF();
				// An empty name sends the flow to the create-character screen. Every path inside
				// this branch ends the case, so Canvas.avatar is not rebuilt and none of the
				// follow-up requests are sent.
				if (loginAvatar.name.Equals(string.Empty))
				{
					// Two optional groups follow, each checked with available(): showGiftCode on
					// its own, then showInfoReg and showDefaultInfo read together as a pair.
					if (msg.reader().available() > 0)
					{
						CreateCharScr.gI().showGiftCode = msg.reader().readBool();
					}
					if (msg.reader().available() > 0)
					{
						CreateCharScr.gI().showInfoReg = msg.reader().readBool();
						CreateCharScr.gI().showDefaultInfo = msg.reader().readBool();
					}
					Out.Log("showInfoReg " + CreateCharScr.gI().showInfoReg);
					// ID -1 means the password was rejected. The saved "avlogin" key is deleted
					// and the failure flag for login type 1 or 2 is set; the case then ends if the
					// create-character screen is already current, and otherwise calls
					// GlobalService.loginWithEmei.
					if (loginAvatar.ID == -1)
					{
						Out.Log("WRONG PASS!!!");
						RMS.deleteKey("avlogin");
						if (LoginPopup.currentTypeLogin == 1)
						{
							Out.Log("WRONG PASS TEAM_ACCOUNT!!!");
							CreateCharScr.gI().isFailLoginTeam = true;
						}
						else if (LoginPopup.currentTypeLogin == 2)
						{
							Out.Log("WRONG PASS FACEBOOK!!!");
							CreateCharScr.gI().isFailLoginFace = true;
						}
						if (Canvas.currentScreen == CreateCharScr.gI())
						{
							break;
						}
						GlobalService.gI().loginWithEmei();
						return;
					}
					// A successful login without a character shows the success text for the login
					// type and records idUser and isloginAcc. It then saves the login when the
					// create-character screen is already current, or opens that screen otherwise.
					if (LoginPopup.currentTypeLogin == 1)
					{
						InfoPopup.startOK(MyTT.dangnhaptaikhoanthanhcong);
						LoginPopup.idUser = LoginPopup.name;
						LoginPopup.isloginAcc = true;
					}
					else if (LoginPopup.currentTypeLogin == 2)
					{
						InfoPopup.startOK(MyTT.dangnhaptkfbthanhcong);
						if (MyFaceBook.nameUserFB != string.Empty)
						{
							LoginPopup.idUser = MyFaceBook.nameUserFB;
						}
						LoginPopup.isloginAcc = true;
					}
					if (Canvas.currentScreen == CreateCharScr.gI())
					{
						LoginPopup.saveLogin(LoginPopup.currentTypeLogin);
					}
					else
					{
						CreateCharScr.gI().show();
					}
					return;
				}
				else
				{
					// For a named character, idUser and isloginAcc are set for types 1 and 2, and
					// the login is saved for every type before the avatar is rebuilt.
					if (LoginPopup.currentTypeLogin == 1)
					{
						LoginPopup.idUser = LoginPopup.name;
						LoginPopup.isloginAcc = true;
					}
					else if (LoginPopup.currentTypeLogin == 2)
					{
						LoginPopup.isloginAcc = true;
						if (MyFaceBook.nameUserFB != string.Empty)
						{
							LoginPopup.idUser = MyFaceBook.nameUserFB;
						}
					}
					LoginPopup.saveLogin(LoginPopup.currentTypeLogin);
				}
				// Any previous avatar is detached with removePlayer and has its playerObj cleared
				// before Canvas.avatar is replaced; the same three steps appear in -30.
				if (Canvas.avatar != null)
				{
					Canvas.avatar.removePlayer();
					Canvas.avatar.playerObj = null;
					Canvas.avatar = null;
				}
				Canvas.avatar = new Avatar();
				Canvas.avatar.ID = loginAvatar.ID;
				Canvas.avatar.name = loginAvatar.name;
				// Fixed block, read in this order: three int money values, the dance level short
				// and percent byte, the farm level short and percent byte, gender, then the part
				// count byte.
				Canvas.avatar.money1 = msg.reader().readInt();
				Canvas.avatar.money2 = msg.reader().readInt();
				Canvas.avatar.money3 = msg.reader().readInt();
				Canvas.avatar.myDanceLevel = msg.reader().readShort();
				Canvas.avatar.myDancePercentLevel = msg.reader().readByte();
				Canvas.avatar.myFarmLevel = msg.reader().readShort();
				Canvas.avatar.myFarmPercentLevel = msg.reader().readByte();
				Canvas.avatar.gender = msg.reader().readByte();
				sbyte numPart2 = msg.reader().readByte();
				for (int partIndex = 0; partIndex < numPart2; partIndex++)
				{
					short idPart = msg.reader().readShort();
					Out.Log("-idPart: " + idPart);
					// Only parts GameData knows are added. Each is built from the catalog's ID and
					// zOrder, with sub_Cmd 1 and isGet false, and added through addSeriPartFromSv.
					ItemPart item = GameData.getPart(idPart);
					if (item != null)
					{
						SeriPart seriPart = new SeriPart(item.ID, item.zOrder);
						seriPart.sub_Cmd = 1;
						seriPart.isGet = false;
						// SeriPart.ReadParticleUpgrade switches the wire format for every part
						// list in this file: when it is set, each part id is followed by a byte
						// count of upgrade entries, decoded as in the -85 handler.
						if (SeriPart.ReadParticleUpgrade)
						{
							int numP = msg.reader().readByte();
							if (numP > 0)
							{
								seriPart.particalUpgrade = new ParticalInfo[numP];
								for (int i = 0; i < numP; i++)
								{
									sbyte t = msg.reader().readByte();
									short idDa = msg.reader().readShort();
									if (t == 0)
									{
										materialUpdateInfo material = GameData.getMaterialUpdateInfo(idDa);
										if (material != null)
										{
											if (seriPart.listRock == null)
											{
												seriPart.listRock = new MyVector();
											}
											seriPart.listRock.addElement(idDa);
											ItemPart legPart = GameData.getPart(seriPart.idPart);
											if (legPart != null)
											{
												seriPart.particalUpgrade[i] = GameData.getUpdateParticleIBuyRock(idDa, legPart.zOrder);
											}
										}
									}
									else if (t == 1)
									{
										seriPart.particalUpgrade[i] = GameData.getUpdateParticleInfo(idDa);
									}
								}
							}
						}
						Canvas.avatar.addSeriPartFromSv(seriPart);
					}
				}
				// Four optional trailing groups follow in this order: stand action, clan block,
				// ring image and vip image. The stand action is sent as a byte and widened to
				// short, and the avatar is put straight into that stand action.
				if (msg.reader().available() > 0)
				{
					Canvas.avatar.setMoveStandAction((short)msg.reader().readByte());
					Canvas.avatar.action = Canvas.avatar.STAND_ACTION_CURRENT;
				}
				if (msg.reader().available() > 0)
				{
					Canvas.avatar.idClan = msg.reader().readShort();
					Canvas.avatar.idImgClan = msg.reader().readShort();
					IconPartInfo iconPartInfoClan = GameData.getIconClanInfo(Canvas.avatar.idImgClan);
					if (iconPartInfoClan != null)
					{
						Canvas.avatar.imgClan = iconPartInfoClan.image();
					}
					short idRankClan = msg.reader().readShort();
					// A rank id of -1 leaves imgRankClan unset. The ring and vip images below use
					// a different rule and are loaded only for ids above 0.
					if (idRankClan != -1)
					{
						Canvas.avatar.imgRankClan = ResGame.getImgOnNameChar(idRankClan);
					}
					Canvas.avatar.permissionClan = msg.reader().readByte();
				}
				if (msg.reader().available() > 0)
				{
					short idImgRing = msg.reader().readShort();
					if (idImgRing > 0)
					{
						Canvas.avatar.imgWeddingRing = ResGame.getImgOnNameChar(idImgRing);
					}
				}
				if (msg.reader().available() > 0)
				{
					short idImgVip = msg.reader().readShort();
					if (idImgVip > 0)
					{
						Canvas.avatar.imgVip = ResGame.getImgOnNameChar(idImgVip);
					}
				}
				// createBody runs after all parts and icons are assigned. The follow-up requests
				// are sent only on this named-character path; -30 sends a similar set but without
				// getMyAction and the reconnect, purchase, screenshot and analytics setup at the
				// end.
				Canvas.avatar.createBody();
				GlobalService.gI().setDataType(0);
				GlobalService.gI().getListTop(0);
				GlobalService.gI().getListEmotion();
				GlobalService.gI().getinfo1ST();
				GlobalService.gI().getInfoAdminHouse(1);
				GlobalService.gI().getMyAction();
				GlobalService.gI().GetHomepageUrl();
				// The full animation load is started only when isStartLoadFullAnim is not already
				// set, so repeated logins do not start it again.
				if (!Canvas.gamedata.isStartLoadFullAnim)
				{
					Canvas.gamedata.AddAnim(false, loadFullAnim: true);
				}
				VoiceRecordManager.init();
				ReconnectInfo.checkReconnect();
				InAppManager.init();
				ScreenshotManager.init();
				GGAnalyticsManager.StartAnalytics();
				return;
			}
			// Rebuilds Canvas.avatar from a shorter record than -2: ID, name, gender, then parts
			// that each carry a leftTime string and no upgrade entries.
			case -30:
			{
				if (Canvas.avatar != null)
				{
					Canvas.avatar.removePlayer();
					Canvas.avatar.playerObj = null;
					Canvas.avatar = null;
				}
				Canvas.avatar = new Avatar();
				Canvas.avatar.ID = msg.reader().readInt();
				Canvas.avatar.name = msg.reader().readUTF();
				Canvas.avatar.gender = msg.reader().readByte();
				// listPart is replaced with an empty vector before the parts are added through
				// addSeri; -2 uses addSeriPartFromSv instead.
				Canvas.avatar.listPart = new MyVector();
				sbyte size3 = msg.reader().readByte();
				for (int i = 0; i < size3; i++)
				{
					short idPart3 = msg.reader().readShort();
					SeriPart seriPart = new SeriPart(idPart3);
					seriPart.leftTime = msg.reader().readUTF();
					seriPart.sub_Cmd = 1;
					Canvas.avatar.addSeri(seriPart);
				}
				// The three money ints are held in locals and assigned only after createBody. The
				// optional name and chat colors sit between them and createBody in the stream.
				int moneyFarm = msg.reader().readInt();
				int moneyDance = msg.reader().readInt();
				int gem = msg.reader().readInt();
				if (msg.reader().available() > 0)
				{
					Canvas.avatar.nameColor = msg.reader().readInt();
					Canvas.avatar.chatColor = msg.reader().readInt();
				}
				Canvas.avatar.createBody();
				Canvas.avatar.money1 = moneyFarm;
				Canvas.avatar.money2 = moneyDance;
				Canvas.avatar.money3 = gem;
				// Load.clearData runs before the same follow-up requests as -2. The avatar is then
				// sent home with GameScr.doGoHome, and the music top list and friend list are
				// requested.
				Load.clearData();
				GlobalService.gI().setDataType(0);
				GlobalService.gI().getListTop(0);
				GlobalService.gI().getListEmotion();
				GlobalService.gI().getinfo1ST();
				GlobalService.gI().getInfoAdminHouse(1);
				GlobalService.gI().GetHomepageUrl();
				if (!Canvas.gamedata.isStartLoadFullAnim)
				{
					Canvas.gamedata.AddAnim(false, loadFullAnim: true);
				}
				VoiceRecordManager.init();
				GameScr.doGoHome(Canvas.avatar.ID);
				GlobalService.gI().getTopMusic();
				ParkService.gI().requestFriendList();
				return;
			}
			case 55:
			{
				int IDAc2 = msg.reader().readInt();
				string afterTxt = msg.reader().readUTF();
				string beforeTxt = msg.reader().readUTF();
				// Public chat carries two strings. The second one is shown whenever it is
				// non-empty, and the first one only when the second is empty.
				if (beforeTxt.Equals(string.Empty))
				{
					MyScreen.onChatPublic(IDAc2, afterTxt);
				}
				else
				{
					MyScreen.onChatPublic(IDAc2, beforeTxt);
				}
				return;
			}
			// Server text with an optional display type (default 0) and an optional color. Type 1
			// goes to addQuickMsg, 2 to addQuickMsgNow, 3 to an auto-hiding popup, and 0 or any
			// other value to an OK popup.
			case -10:
			{
				string serverText = msg.reader().readUTF();
				sbyte type8 = 0;
				if (msg.reader().available() > 0)
				{
					type8 = msg.reader().readByte();
				}
				// This color is used when the field is absent and also when the server sends 0, so
				// 0 can never be chosen as a color.
				int color = 16777215;
				if (msg.reader().available() > 0)
				{
					color = msg.reader().readInt();
					if (color == 0)
					{
						color = 16777215;
					}
				}
				if (type8 == 1)
				{
					MyScreen.addQuickMsg(serverText, color);
					return;
				}
				if (type8 == 2)
				{
					MyScreen.addQuickMsgNow(serverText, color);
					return;
				}
				if (type8 == 3)
				{
					// Type 3 defaults are no quest (-1 and -1), a 5 second wait and an "OK"
					// button. Quest id, quest type and button text are replaced only as a group;
					// timeWait always stays 5.
					int idQuest2 = -1;
					sbyte typeQuest2 = -1;
					float timeWait = 5f;
					string btnText2 = "OK";
					if (msg.reader().available() > 0)
					{
						idQuest2 = msg.reader().readInt();
						typeQuest2 = msg.reader().readByte();
						btnText2 = msg.reader().readUTF();
					}
					AutoHidePopup.gI().start(idQuest2, typeQuest2, serverText, btnText2, timeWait);
					return;
				}
				// Before the OK popup, an open MsgPopup is closed at once and a FadeInOutScr popup
				// is cleared, so the server text is not shown behind them.
				if (Canvas.currentPopup == MsgPopup.gI())
				{
					MsgPopup.endNoWait();
				}
				if (Canvas.currentPopup == FadeInOutScr.gI())
				{
					Canvas.currentPopup = null;
				}
				InfoPopup.startOK(serverText);
				Out.printLine("SERVER_POPUP: " + serverText);
				return;
			}
			case -25:
			{
				Out.printLine("CHANGE_PART");
				int idAvatar = msg.reader().readInt();
				short idPart = msg.reader().readShort();
				GameScr.gI().onChangePart(idAvatar, idPart);
				return;
			}
			case 0:
				// Command 0 goes whole to FarmMessageHandle, which receives the message with none
				// of its payload read.
				FarmMessageHandle.gI().onMessage(msg);
				return;
			// Part data blob: a type, a model id, a declared length, then that many bytes.
			case -26:
			{
				sbyte type = msg.reader().readByte();
				short idModel2 = msg.reader().readShort();
				int sizeData3 = msg.reader().readInt();
				// newData throws when the declared length is negative or larger than the bytes
				// left. The catch at the bottom logs this and the blob is never passed on.
				sbyte[] dataModel3 = newData(msg, sizeData3);
				msg.reader().read(ref dataModel3);
				// ArrayCast.cast turns the sbyte buffer into the byte array the gamedata parsers
				// take, and -26 tells the receiver which command delivered it.
				Canvas.gamedata.onPartData(type, idModel2, ArrayCast.cast(dataModel3), -26);
				return;
			}
			case -4:
			{
				int sizeDowload3 = msg.reader().readInt();
				Canvas.gamedata.setDownloadSize(sizeDowload3);
				return;
			}
			// Catalog tables sorted by type: each known type passes all remaining bytes to its own
			// gamedata parser. Types with no branch here, such as 0, 1, 4, 6 to 8, 15, 17, 23 and
			// anything above 26, are ignored without reading.
			case -14:
			{
				sbyte type = msg.reader().readByte();
				Out.printLine("GET_VERSION_DATA_ANIM_MUSIC: " + type);
				if (type == 2)
				{
					sbyte[] dataVersions4 = new sbyte[msg.reader().available()];
					msg.reader().read(ref dataVersions4);
					Canvas.gamedata.onVersionDataAnimMusic(dataVersions4, -14);
				}
				else if (type == 3)
				{
					sbyte[] dataVer7 = new sbyte[msg.reader().available()];
					msg.reader().read(ref dataVer7);
					Canvas.gamedata.onVerDataPartical(dataVer7, -14);
				}
				else if (type == 5)
				{
					sbyte[] dataVersions7 = new sbyte[msg.reader().available()];
					msg.reader().read(ref dataVersions7);
					Canvas.gamedata.onIconPartInfo(dataVersions7, -14);
				}
				else if (type == 9)
				{
					sbyte[] dataVersions8 = new sbyte[msg.reader().available()];
					msg.reader().read(ref dataVersions8);
					Canvas.gamedata.onIconHouseItemInfo(dataVersions8, -14);
				}
				else if (type == 10)
				{
					sbyte[] dataVersions9 = new sbyte[msg.reader().available()];
					msg.reader().read(ref dataVersions9);
					Canvas.gamedata.onModelHouseItemInfo(dataVersions9, -14);
				}
				else if (type == 11)
				{
					sbyte[] dataVersions10 = new sbyte[msg.reader().available()];
					msg.reader().read(ref dataVersions10);
					Canvas.gamedata.onAnimInfo(dataVersions10, -14);
				}
				else if (type == 12)
				{
					sbyte[] dataVersions11 = new sbyte[msg.reader().available()];
					msg.reader().read(ref dataVersions11);
					Canvas.gamedata.onActionInfo(dataVersions11, -14);
				}
				else if (type == 13)
				{
					sbyte[] dataVersions12 = new sbyte[msg.reader().available()];
					msg.reader().read(ref dataVersions12);
					Canvas.gamedata.onTextureFaceInfo(dataVersions12, -14);
				}
				else if (type == 14)
				{
					sbyte[] dataVersions13 = new sbyte[msg.reader().available()];
					msg.reader().read(ref dataVersions13);
					Canvas.gamedata.onTextureParInfo(dataVersions13, -14);
				}
				else if (type == 16)
				{
					sbyte[] dataVersions14 = new sbyte[msg.reader().available()];
					msg.reader().read(ref dataVersions14);
					Canvas.gamedata.onItemInventoryInfo(dataVersions14, -14);
				}
				else if (type == 18)
				{
					sbyte[] dataVersions15 = new sbyte[msg.reader().available()];
					msg.reader().read(ref dataVersions15);
					Canvas.gamedata.onEmotionInfo(dataVersions15, -14);
				}
				else if (type == 19)
				{
					sbyte[] dataVersions16 = new sbyte[msg.reader().available()];
					msg.reader().read(ref dataVersions16);
					Canvas.gamedata.onShopInfo(dataVersions16, -14);
				}
				else if (type == 20)
				{
					sbyte[] dataVersions17 = new sbyte[msg.reader().available()];
					msg.reader().read(ref dataVersions17);
					Canvas.gamedata.onNickNameInfo(dataVersions17, -14);
				}
				else if (type == 21)
				{
					sbyte[] dataVersions18 = new sbyte[msg.reader().available()];
					msg.reader().read(ref dataVersions18);
					Canvas.gamedata.onIconClanInfo(dataVersions18, -14);
				}
				else if (type == 22)
				{
					sbyte[] dataVersions19 = new sbyte[msg.reader().available()];
					msg.reader().read(ref dataVersions19);
					Canvas.gamedata.onSuportShopInfo(dataVersions19, -14);
				}
				else if (type == 24)
				{
					sbyte[] dataVersions20 = new sbyte[msg.reader().available()];
					msg.reader().read(ref dataVersions20);
					Canvas.gamedata.onDataGift(dataVersions20, -14);
				}
				else if (type == 25)
				{
					sbyte[] dataVersions21 = new sbyte[msg.reader().available()];
					msg.reader().read(ref dataVersions21);
					Canvas.gamedata.onDataPet(dataVersions21, -14);
				}
				else if (type == 26)
				{
					sbyte[] dataVersions22 = new sbyte[msg.reader().available()];
					msg.reader().read(ref dataVersions22);
					Canvas.gamedata.onDataUpdate(dataVersions22, -14);
				}
				return;
			}
			// Download packet. The sub-command selects action defaults (1), music (2 and 15), info
			// tables taking every remaining byte (6 to 8), or an id followed by a length-prefixed
			// blob (the others). Unknown sub-commands are ignored.
			case -15:
			{
				sbyte cmd2 = msg.reader().readByte();
				// Sub-command 1 is split into steps: 0 is the full action table, 1 to 3 set one
				// avatar's stand state, face or size, and 11 to 13 are the batched forms of 1 to
				// 3, each with a short count.
				if (cmd2 == 1)
				{
					sbyte step = msg.reader().readByte();
					if (step == 0)
					{
						short sizeActionDefault = msg.reader().readShort();
						MyVector listActionDefault = new MyVector();
						for (int m = 0; m < sizeActionDefault; m++)
						{
							// C# evaluates constructor arguments left to right, so the two shorts
							// and the byte are consumed in wire order. Reordering these arguments
							// would misread the record.
							ActionDefault ad = new ActionDefault(msg.reader().readShort(), msg.reader().readShort(), msg.reader().readByte());
							listActionDefault.addElement(ad);
						}
						short sizeActionType = msg.reader().readShort();
						MyVector listActionType = new MyVector();
						for (int l = 0; l < sizeActionType; l++)
						{
							ActionType at = new ActionType(msg.reader().readShort(), msg.reader().readShort());
							listActionType.addElement(at);
						}
						// Two optional tails follow: a short id that defaults to 0, and a
						// byte-counted emotion list that defaults to empty.
						short id = 0;
						if (msg.reader().available() > 0)
						{
							id = msg.reader().readShort();
						}
						MyVector listEmotion = new MyVector();
						if (msg.reader().available() > 0)
						{
							sbyte size2 = msg.reader().readByte();
							for (int j = 0; j < size2; j++)
							{
								short idE = msg.reader().readShort();
								listEmotion.addElement(idE);
							}
						}
						ActionManager.setData(listActionDefault, listActionType, listEmotion, id);
						return;
					}
					if (step == 1)
					{
						int idAvatar = msg.reader().readInt();
						// The byte after the avatar id is read to keep the reader aligned with the
						// model id that follows.
						sbyte type3 = msg.reader().readByte();
						short idModel = msg.reader().readShort();
						Out.Log("setStateDefault " + idAvatar + " " + idModel);
						ActionManager.setStateDefault(idAvatar, idModel);
						return;
					}
					if (step == 2)
					{
						int idAvatar2 = msg.reader().readInt();
						short idIcon = msg.reader().readShort();
						short idModel2 = msg.reader().readShort();
						ActionManager.setFaceDefault(idAvatar2, idIcon, idModel2);
						return;
					}
					if (step == 3)
					{
						int idAvatar3 = msg.reader().readInt();
						// Each axis is a short divided by 100, so 150 becomes 1.5. The three reads
						// run x, y, z in argument order.
						Vector3 size3 = new Vector3(msg.reader().readShort() / 100f, msg.reader().readShort() / 100f, msg.reader().readShort() / 100f);
						ActionManager.setSizePlayer(idAvatar3, size3);
						return;
					}
					if (step == 11)
					{
						short size4 = msg.reader().readShort();
						for (int k = 0; k < size4; k++)
						{
							int idAvatar4 = msg.reader().readInt();
							sbyte type4 = msg.reader().readByte();
							short idModel3 = msg.reader().readShort();
							Out.Log("setStateDefault " + idAvatar4 + " " + idModel3);
							ActionManager.setStateDefault(idAvatar4, idModel3);
						}
						return;
					}
					if (step == 12)
					{
						short size5 = msg.reader().readShort();
						for (int i = 0; i < size5; i++)
						{
							int idAvatar5 = msg.reader().readInt();
							short idIcon2 = msg.reader().readShort();
							short idModel4 = msg.reader().readShort();
							ActionManager.setFaceDefault(idAvatar5, idIcon2, idModel4);
						}
						return;
					}
					if (step == 13)
					{
						short size6 = msg.reader().readShort();
						for (int n = 0; n < size6; n++)
						{
							int idAvatar6 = msg.reader().readInt();
							Vector3 size7 = new Vector3(msg.reader().readShort() / 100f, msg.reader().readShort() / 100f, msg.reader().readShort() / 100f);
							ActionManager.setSizePlayer(idAvatar6, size7);
						}
						return;
					}
				}
				else if (cmd2 == 2 || cmd2 == 15)
				{
					short idDanceInfo = msg.reader().readShort();
					string nameSong = msg.reader().readUTF();
					string nameSinger = msg.reader().readUTF();
					short idIconSinger = msg.reader().readShort();
					short idImage = msg.reader().readShort();
					int sizeAnim = msg.reader().readInt();
					byte[] dataAnim = null;
					if (sizeAnim > 0)
					{
						sbyte[] dataAnims = newData(msg, sizeAnim);
						msg.reader().read(ref dataAnims);
						dataAnim = ArrayCast.cast(dataAnims);
					}
					byte[] dataMusic = null;
					int sizeMusic = msg.reader().readInt();
					if (sizeMusic > 0)
					{
						sbyte[] dataMusics = newData(msg, sizeMusic);
						msg.reader().read(ref dataMusics);
						dataMusic = ArrayCast.cast(dataMusics);
					}
					// A trailing int size always follows the blobs. When an animation blob was
					// sent its length replaces this value, so with sizeAnim 2048 the call receives
					// 2048 whatever the trailing int holds.
					int size8 = msg.reader().readInt();
					if (sizeAnim > 0)
					{
						size8 = sizeAnim;
					}
					Canvas.gamedata.onMusicData(idDanceInfo, nameSong, nameSinger, idIconSinger, idImage, dataAnim, dataMusic, -15, size8);
					return;
				}
				// Sub-commands 3, 5, 9 to 14, 17 and 21 share one shape: an id (a file name for
				// 11), an int length, and a blob checked by newData.
				if (cmd2 == 3)
				{
					short idPar2 = msg.reader().readShort();
					int sizeData4 = msg.reader().readInt();
					sbyte[] dataPartical2 = newData(msg, sizeData4);
					msg.reader().read(ref dataPartical2);
					Canvas.gamedata.onParticalData(idPar2, ArrayCast.cast(dataPartical2), -15);
					return;
				}
				if (cmd2 == 5)
				{
					short idIconPart = msg.reader().readShort();
					int sizeData5 = msg.reader().readInt();
					sbyte[] dataIcon = newData(msg, sizeData5);
					msg.reader().read(ref dataIcon);
					Canvas.gamedata.onDataIconPart(idIconPart, ArrayCast.cast(dataIcon), -15);
					return;
				}
				// Sub-commands 6 to 8 are whole tables: every remaining byte is handed over, and
				// no command code is passed with them.
				if (cmd2 == 6)
				{
					sbyte[] dataVersions5 = new sbyte[msg.reader().available()];
					msg.reader().read(ref dataVersions5);
					Canvas.gamedata.onGet_Tree_Info(dataVersions5);
					return;
				}
				if (cmd2 == 7)
				{
					sbyte[] dataVersions6 = new sbyte[msg.reader().available()];
					msg.reader().read(ref dataVersions6);
					Canvas.gamedata.onGet_product_Info(dataVersions6);
					return;
				}
				if (cmd2 == 8)
				{
					sbyte[] dataVersions3 = new sbyte[msg.reader().available()];
					msg.reader().read(ref dataVersions3);
					Canvas.gamedata.onGet_house_item_Info(dataVersions3);
					return;
				}
				if (cmd2 == 9)
				{
					short idModel5 = msg.reader().readShort();
					int sizeData6 = msg.reader().readInt();
					sbyte[] dataModel4 = newData(msg, sizeData6);
					msg.reader().read(ref dataModel4);
					Canvas.gamedata.onIconHouseData(idModel5, ArrayCast.cast(dataModel4), -15);
					return;
				}
				if (cmd2 == 10)
				{
					short idModel6 = msg.reader().readShort();
					int sizeData7 = msg.reader().readInt();
					sbyte[] dataModel5 = newData(msg, sizeData7);
					msg.reader().read(ref dataModel5);
					Canvas.gamedata.onModelHouseData(idModel6, ArrayCast.cast(dataModel5), -15);
					return;
				}
				if (cmd2 == 11)
				{
					string fileName4 = msg.reader().readUTF();
					int sizeData8 = msg.reader().readInt();
					sbyte[] dataAnim2 = newData(msg, sizeData8);
					msg.reader().read(ref dataAnim2);
					Canvas.gamedata.onAnimData(fileName4, ArrayCast.cast(dataAnim2), -15);
					return;
				}
				if (cmd2 == 12)
				{
					short idAction3 = msg.reader().readShort();
					int sizeData9 = msg.reader().readInt();
					sbyte[] dataAction3 = newData(msg, sizeData9);
					msg.reader().read(ref dataAction3);
					Canvas.gamedata.onActionImgData(idAction3, ArrayCast.cast(dataAction3), -15);
					return;
				}
				if (cmd2 == 13)
				{
					short idface = msg.reader().readShort();
					int sizeData10 = msg.reader().readInt();
					sbyte[] dataface = newData(msg, sizeData10);
					msg.reader().read(ref dataface);
					Canvas.gamedata.onTextureFaceData(idface, ArrayCast.cast(dataface), -15);
					return;
				}
				if (cmd2 == 14)
				{
					short idTextPar = msg.reader().readShort();
					int sizeData11 = msg.reader().readInt();
					sbyte[] dataTextPar = newData(msg, sizeData11);
					msg.reader().read(ref dataTextPar);
					Canvas.gamedata.onTextureParData(idTextPar, ArrayCast.cast(dataTextPar), -15);
					return;
				}
				// Music downloads go to DownloadMusic rather than gamedata and carry no command
				// code.
				if (cmd2 == 17)
				{
					short idMusicDonwload = msg.reader().readShort();
					int sizeData12 = msg.reader().readInt();
					sbyte[] dataMusicDownload = newData(msg, sizeData12);
					msg.reader().read(ref dataMusicDownload);
					DownloadMusic.gI().onDataAnimMusicDownload(idMusicDonwload, ArrayCast.cast(dataMusicDownload));
					return;
				}
				if (cmd2 == 21)
				{
					short idIconclan = msg.reader().readShort();
					int sizeData13 = msg.reader().readInt();
					sbyte[] dataIconClan = newData(msg, sizeData13);
					msg.reader().read(ref dataIconClan);
					Canvas.gamedata.onIconClanData(idIconclan, ArrayCast.cast(dataIconClan), -15);
					return;
				}
				// Any other sub-command is ignored, leaving the payload unread.
				return;
			}
			case -3:
			{
				// The login dialog is closed before the two strings are read and passed to
				// Main.sendSMS as message content and phone number.
				if (Canvas.currentDialog == LoginPopup.gI())
				{
					Canvas.currentDialog = null;
				}
				Out.printLine("GET_REQUEST_REGISTER");
				string smsContent = msg.reader().readUTF();
				Out.printLine("content Request:" + smsContent);
				string nPhone = msg.reader().readUTF();
				Out.printLine("numberPhone:" + nPhone);
				Main.sendSMS(smsContent, nPhone, null, null);
				return;
			}
			case -69:
			{
				Out.printLine("NEW_REGISTER");
				sbyte isregnew = msg.reader().readByte();
				string textregnew = msg.reader().readUTF();
				// The login dialog is closed only when the flag is 1; the server text is shown in
				// an OK popup either way.
				if (isregnew == 1 && Canvas.currentDialog == LoginPopup.gI())
				{
					Canvas.currentDialog = null;
				}
				InfoPopup.startOK(textregnew);
				return;
			}
			// Account link result. Any loading popup is closed first. Type 0 asks the player to
			// confirm with the server's text, 1 records a successful link, 2 and 3 switch the
			// saved login to type 1, and 4 deletes the saved login and restarts the app.
			case -39:
			{
				Out.printLine("REQUEST_LINK_ACCOUNT");
				sbyte type7 = msg.reader().readByte();
				Out.Log("typelink: " + type7);
				InfoPopup.isLoadingFB = false;
				InfoPopup.end();
				// This is a separate if rather than part of the else-if chain below; a type of 0
				// matches none of those branches, so only the request popup opens.
				if (type7 == 0)
				{
					string requestText = msg.reader().readUTF();
					InfoPopup.startRequestLinkAccount(requestText);
				}
				// A successful link keeps the current account, so isChangeAcc is false here, while
				// types 2 and 3 set it to true.
				if (type7 == 1)
				{
					LoginPopup.currentTypeLogin = 1;
					InfoPopup.startOK(MyTT.lienketixdelio);
					LoginPopup.saveLogin();
					LoginPopup.isloginAcc = true;
					LoginPopup.idUser = LoginPopup.name;
					Main.isChangeAcc = false;
				}
				else if (type7 == 2)
				{
					// Type 2 saves the login as type 1 with the current name and ends any active
					// FB session. The string that follows is read but not shown.
					LoginPopup.currentTypeLogin = 1;
					string text8 = msg.reader().readUTF();
					Out.Log("name: " + LoginPopup.name);
					LoginPopup.saveLogin();
					if (FB.IsLoggedIn)
					{
						FB.Logout();
						MyFaceBook.currentIDFaceBook = string.Empty;
						MyFaceBook.currentToken = string.Empty;
					}
					LoginPopup.idUser = LoginPopup.name;
					Main.isChangeAcc = true;
				}
				else if (type7 == 3)
				{
					// Type 3 replaces the stored name and password with the values from the
					// payload before saving, then shows the text for the new login method.
					LoginPopup.currentTypeLogin = 1;
					LoginPopup.name = msg.reader().readUTF();
					LoginPopup.pass = msg.reader().readUTF();
					LoginPopup.saveLogin();
					Main.isChangeAcc = true;
					LoginPopup.idUser = LoginPopup.name;
					InfoPopup.startOK(MyTT.hinhthucdangnhapixdelio);
				}
				else if (type7 == 4)
				{
					// Deleting "avlogin" before the restart means the app does not log in with the
					// old saved details when it starts again.
					RMS.deleteKey("avlogin");
					LoginPopup.isloginAcc = false;
					Main.doRestartApp();
				}
				return;
			}
			// Updates xp and both level pairs on Canvas.avatar in place, in the same field order
			// as the login record.
			case -12:
				Canvas.avatar.xp = msg.reader().readInt();
				Canvas.avatar.myDanceLevel = msg.reader().readShort();
				Canvas.avatar.myDancePercentLevel = msg.reader().readByte();
				Canvas.avatar.myFarmLevel = msg.reader().readShort();
				Canvas.avatar.myFarmPercentLevel = msg.reader().readByte();
				return;
			case -24:
			{
				int idAvatar9 = msg.reader().readInt();
				string name = msg.reader().readUTF();
				string chatText = msg.reader().readUTF();
				string priorityText = msg.reader().readUTF();
				sbyte typeInvite2 = msg.reader().readByte();
				// A non-empty priorityText replaces the chat text for this private message; the
				// sender is never marked as the local player.
				if (!priorityText.Equals(string.Empty))
				{
					ChatScreen.gI().addPlayer(idAvatar9, name, priorityText, isMe: false, null, typeInvite2);
				}
				else
				{
					ChatScreen.gI().addPlayer(idAvatar9, name, chatText, isMe: false, null, typeInvite2);
				}
				return;
			}
			// Server message with an optional style block. Without it the defaults are type 0,
			// size 20, color 0, waitToStart true and a zero note rectangle; when present, all five
			// fields are read together.
			case -17:
			{
				string messageText = msg.reader().readUTF();
				sbyte type6 = 0;
				sbyte size16 = 20;
				int color7 = 0;
				bool waitToStart = true;
				Vector2 noteRect = Vector2.zero;
				if (msg.reader().available() > 0)
				{
					type6 = msg.reader().readByte();
					size16 = msg.reader().readByte();
					color7 = msg.reader().readInt();
					waitToStart = msg.reader().readBool();
					noteRect = new Vector2(msg.reader().readShort(), msg.reader().readShort());
				}
				MyScreen.addMessFromSV(messageText, type6, size16, color7, waitToStart, noteRect);
				return;
			}
			// Music list packet. Type 2 replaces the list of new songs and leaves the case. Every
			// other type carries grouped top lists, the category and filter table, and per-song
			// filter ids.
			case -41:
			{
				sbyte type9 = msg.reader().readByte();
				if (type9 == 2)
				{
					DownloadData.listMusicNew.removeAllElements();
					short sizeNewMusic = msg.reader().readShort();
					for (int i = 0; i < sizeNewMusic; i++)
					{
						short idMusic11 = msg.reader().readShort();
						DownloadData.listMusicNew.addElement(idMusic11);
						Canvas.gamedata.setNewMusicDownload(idMusic11);
					}
					HouseScr.gI().isGetInfoMusic = true;
					// For type 2, HouseScr.isGetInfoMusic is set once the new-music list and the
					// per-song download flags are updated.
					break;
				}
				sbyte sizeGroup = msg.reader().readByte();
				string[] gName = new string[sizeGroup];
				MyVector[] gList = new MyVector[sizeGroup];
				// Each group is a name followed by a short-counted list of song records, and each
				// record carries an id, an event type and an event text.
				for (sbyte i = 0; i < sizeGroup; i++)
				{
					gList[i] = new MyVector();
					string groupName = msg.reader().readUTF();
					gName[i] = groupName;
					short size11 = msg.reader().readShort();
					for (short j = 0; j < size11; j++)
					{
						short idMusic2 = msg.reader().readShort();
						sbyte typeEvent2 = msg.reader().readByte();
						string infoEvent2 = msg.reader().readUTF();
						// Songs unknown to GameData are left out of the group, but all three
						// fields are still read. Known songs get the event data and copies of
						// singer and song names passed through ResGame.ConvertVN.
						MusicInfo m = GameData.getMusicInfo(idMusic2);
						if (m != null)
						{
							m.typeEvent = typeEvent2;
							m.infoEvent = infoEvent2;
							m.nameSingerConvert = ResGame.ConvertVN(m.nameSinger);
							m.nameSongConvert = ResGame.ConvertVN(m.name);
							gList[i].addElement(m);
						}
					}
				}
				sbyte sizeType = msg.reader().readByte();
				// listTypeMusic is replaced rather than merged each time this packet arrives, even
				// for types that keep no groups below.
				GameData.listTypeMusic = new MyVector();
				for (sbyte k = 0; k < sizeType; k++)
				{
					TypeMusic t = new TypeMusic();
					t.idGroup = msg.reader().readByte();
					t.idImgGroup = msg.reader().readShort();
					t.nameGroup = msg.reader().readUTF();
					t.listFilter = new MyVector();
					sbyte size2 = msg.reader().readByte();
					for (sbyte l = 0; l < size2; l++)
					{
						TypeMusicFilter tf = new TypeMusicFilter();
						tf.type = msg.reader().readByte();
						tf.idImgType = msg.reader().readShort();
						tf.nameType = msg.reader().readUTF();
						t.listFilter.addElement(tf);
					}
					GameData.listTypeMusic.addElement(t);
				}
				// The filter table assigns a byte array of filter ids to each song. The ids are
				// read even for unknown songs so that later records stay aligned.
				short numFilter = msg.reader().readShort();
				for (short i = 0; i < numFilter; i++)
				{
					short idMusic3 = msg.reader().readShort();
					MusicInfo music = GameData.getMusicInfo(idMusic3);
					sbyte sizeFilter = msg.reader().readByte();
					sbyte[] idF = new sbyte[sizeFilter];
					for (sbyte n = 0; n < sizeFilter; n++)
					{
						idF[n] = msg.reader().readByte();
					}
					if (music != null)
					{
						music.idFilter = idF;
					}
				}
				// Only type 0 (city) and type 1 (beach) store the decoded groups and names. Other
				// types keep none of the groups, though listTypeMusic and the song filters were
				// already updated above.
				switch (type9)
				{
				case 0:
					GameData.listCityTopMusic = gList;
					GameData.nameCityTopMusic = gName;
					break;
				case 1:
					GameData.listBeachTopMusic = gList;
					GameData.nameBeachTopMusic = gName;
					break;
				}
				return;
			}
			// Facebook link result, following the same pattern as -39 but for login type 2. Types
			// 1 to 3 set idUser from MyFaceBook.nameUserFB and save the login as type 2.
			case -45:
			{
				Out.printLine("REQUEST_LINK_ACCOUNT_FACEBOOK");
				InfoPopup.isLoadingFB = false;
				InfoPopup.end();
				sbyte type5 = msg.reader().readByte();
				Out.Log("type Face: " + type5);
				if (type5 == 0)
				{
					string requestText = msg.reader().readUTF();
					InfoPopup.startRequestLinkAccountFaceBook(requestText);
				}
				// Only type 1 keeps the current account (isChangeAcc false); types 2 and 3 mark an
				// account change.
				if (type5 == 1)
				{
					InfoPopup.startOK(MyTT.lienketfacebook);
					LoginPopup.isloginAcc = true;
					LoginPopup.idUser = MyFaceBook.nameUserFB;
					Main.isChangeAcc = false;
					LoginPopup.saveLogin(2);
				}
				else if (type5 == 2)
				{
					string text12 = msg.reader().readUTF();
					Main.isChangeAcc = true;
					LoginPopup.idUser = MyFaceBook.nameUserFB;
					LoginPopup.saveLogin(2);
				}
				else if (type5 == 3)
				{
					InfoPopup.isLoadingFB = false;
					if (InfoPopup.me != null && Canvas.currentPopup == InfoPopup.me)
					{
						InfoPopup.end();
					}
					// Type 3 stores the id and token sent by the server into MyFaceBook before
					// saving the login.
					MyFaceBook.currentIDFaceBook = msg.reader().readUTF();
					MyFaceBook.currentToken = msg.reader().readUTF();
					Main.isChangeAcc = true;
					LoginPopup.idUser = MyFaceBook.nameUserFB;
					LoginPopup.saveLogin(2);
					InfoPopup.startOK(MyTT.hinhthucdangnhapfacebook);
				}
				return;
			}
			case 54:
			{
				int idAvatar7 = msg.reader().readInt();
				// Position arrives as three shorts in x, y, z order and is widened to floats
				// without scaling; the action byte and move time follow.
				Vector3 position = new Vector3(msg.reader().readShort(), msg.reader().readShort(), msg.reader().readShort());
				sbyte action = msg.reader().readByte();
				short timeMove2 = msg.reader().readShort();
				GameScr.gI().onMove(idAvatar7, position, action, timeMove2);
				return;
			}
			case 51:
			{
				int idAvatar2 = msg.reader().readInt();
				// A join for an avatar that is already loaded only re-checks the dance rejoin;
				// none of the rest of the payload is read.
				if (Load.getAvatar(idAvatar2) != null)
				{
					Out.Log("PLAYER_JOIN_PARK Same ID: " + idAvatar2);
					Load.checkPlayerReJoinDance(idAvatar2);
					return;
				}
				Avatar ava4 = new Avatar();
				ava4.ID = idAvatar2;
				ava4.name = msg.reader().readUTF();
				// Parts are decoded with the same upgrade-entry layout as -85 when
				// SeriPart.ReadParticleUpgrade is set. Unlike -2, every part id is kept, even one
				// GameData does not know.
				sbyte numPart = msg.reader().readByte();
				for (int n = 0; n < numPart; n++)
				{
					short partId = msg.reader().readShort();
					SeriPart seri = new SeriPart(partId);
					seri.sub_Cmd = 1;
					if (SeriPart.ReadParticleUpgrade)
					{
						int numP = msg.reader().readByte();
						if (numP > 0)
						{
							seri.particalUpgrade = new ParticalInfo[numP];
							for (int p = 0; p < numP; p++)
							{
								sbyte t = msg.reader().readByte();
								short idDa = msg.reader().readShort();
								if (t == 0)
								{
									materialUpdateInfo material = GameData.getMaterialUpdateInfo(idDa);
									if (material != null)
									{
										if (seri.listRock == null)
										{
											seri.listRock = new MyVector();
										}
										seri.listRock.addElement(idDa);
										ItemPart legPart = GameData.getPart(seri.idPart);
										if (legPart != null)
										{
											seri.particalUpgrade[p] = GameData.getUpdateParticleIBuyRock(idDa, legPart.zOrder);
										}
									}
								}
								else if (t == 1)
								{
									seri.particalUpgrade[p] = GameData.getUpdateParticleInfo(idDa);
								}
							}
						}
					}
					ava4.addSeri(seri);
				}
				ava4.isJoin = true;
				// After the parts comes a fixed block: position, stand action, first direction,
				// gender, clan id, clan image, rank image, ring image and vip image. Only the name
				// and chat colors at the end are optional.
				ava4.position = new Vector3(msg.reader().readShort(), msg.reader().readShort(), msg.reader().readShort());
				ava4.setMoveStandAction(msg.reader().readShort());
				ava4.action = ava4.STAND_ACTION_CURRENT;
				ava4.setFirDirect(msg.reader().readShort());
				ava4.gender = msg.reader().readByte();
				ava4.idClan = msg.reader().readShort();
				ava4.idImgClan = msg.reader().readShort();
				short idRankClan = msg.reader().readShort();
				// Clan images are resolved only when idClan is not -1, but all three clan shorts
				// are read in every case so the ring and vip shorts stay aligned.
				if (ava4.idClan != -1)
				{
					IconPartInfo iconPartInfoClan = GameData.getIconClanInfo(ava4.idImgClan);
					if (iconPartInfoClan != null)
					{
						ava4.imgClan = iconPartInfoClan.image();
					}
					if (idRankClan != -1)
					{
						ava4.imgRankClan = ResGame.getImgOnNameChar(idRankClan);
					}
				}
				short idImgRing = msg.reader().readShort();
				if (idImgRing > 0)
				{
					ava4.imgWeddingRing = ResGame.getImgOnNameChar(idImgRing);
				}
				short idImgVip = msg.reader().readShort();
				if (idImgVip > 0)
				{
					ava4.imgVip = ResGame.getImgOnNameChar(idImgVip);
				}
				if (msg.reader().available() > 0)
				{
					ava4.nameColor = msg.reader().readInt();
					ava4.chatColor = msg.reader().readInt();
				}
				// WaitingRoomScr.isDance decides which screen receives the new avatar: the waiting
				// room during a dance, the game screen otherwise.
				if (WaitingRoomScr.isDance)
				{
					WaitingRoomScr.gI().onAnyJoin(ava4);
				}
				else
				{
					GameScr.gI().onAnyJoin(ava4);
				}
				return;
			}
			case 53:
			{
				int idAvatar = msg.reader().readInt();
				GameScr.gI().onPlayerLeave(idAvatar);
				return;
			}
			case 57:
			{
				int idAvatar = msg.reader().readInt();
				sbyte type = msg.reader().readByte();
				short idAction2 = msg.reader().readShort();
				short idIconEmotion = msg.reader().readShort();
				// The wire sends the action before the emotion icon, but onAction takes the
				// emotion icon first. The type byte is read only to keep the reader aligned.
				GameScr.gI().onAction(idAvatar, idIconEmotion, idAction2);
				return;
			}
			case 72:
			{
				sbyte type10 = msg.reader().readByte();
				int idPlayer = msg.reader().readInt();
				int idgift = msg.reader().readInt();
				// Type 0 clears the interaction between the player and the gift. Any other type
				// reads the full interaction record and sets it up.
				if (type10 == 0)
				{
					GameScr.gI().onClearInterract(idPlayer, idgift);
				}
				else
				{
					sbyte typeGift = msg.reader().readByte();
					Vector3 position2 = new Vector3(msg.reader().readShort(), msg.reader().readShort(), msg.reader().readShort());
					short angle2 = msg.reader().readShort();
					sbyte type11 = msg.reader().readByte();
					short action4 = msg.reader().readShort();
					short idEmo = msg.reader().readShort();
					// The argument order differs from the wire: the action comes before the
					// position, and the angle and emotion come after it.
					GameScr.gI().onSetInterract(idPlayer, idgift, action4, position2, angle2, idEmo);
				}
				return;
			}
			case 61:
			{
				int idPlayer11 = msg.reader().readInt();
				int idgift = msg.reader().readInt();
				sbyte type12 = msg.reader().readByte();
				Vector3 position3 = new Vector3(msg.reader().readShort(), msg.reader().readShort(), msg.reader().readShort());
				short idEmo2 = msg.reader().readShort();
				short action5 = msg.reader().readShort();
				// As in 72, onActionInterract takes the action ahead of the position, although the
				// action is the last field on the wire.
				GameScr.gI().onActionInterract(idPlayer11, idgift, action5, position3, idEmo2);
				return;
			}
			case 59:
			{
				int idAvatar3 = msg.reader().readInt();
				short idAction = msg.reader().readShort();
				short player = 0;
				short gift = 0;
				Vector2 pos = Vector2.zero;
				// An idAction of -1 means there is no target. Player, gift and the 2D position are
				// then absent from the payload and stay at 0 and zero.
				if (idAction != -1)
				{
					player = msg.reader().readShort();
					gift = msg.reader().readShort();
					pos = new Vector2(msg.reader().readShort(), msg.reader().readShort());
				}
				// The optional trailing int defaults to -1 when it is not sent.
				int h = -1;
				if (msg.reader().available() > 0)
				{
					h = msg.reader().readInt();
				}
				GameScr.gI().onSetAction(idAvatar3, idAction, player, gift, pos, h);
				return;
			}
			case 79:
			{
				sbyte type14 = msg.reader().readByte();
				Out.Log("INVITE_PLAY_ACTION " + type14);
				// Only invite type 0 is decoded; other types read nothing more.
				if (type14 == 0)
				{
					int idAvatarInvited = msg.reader().readInt();
					int idAvatarInvite = msg.reader().readInt();
					int hp = msg.reader().readInt();
					short action6 = msg.reader().readShort();
					string inviteText = msg.reader().readUTF();
					GameScr.gI().onInvitePlayAction(idAvatarInvited, idAvatarInvite, hp, action6, inviteText);
				}
				return;
			}
			case 74:
			{
				int idNPC4 = msg.reader().readInt();
				sbyte type13 = msg.reader().readByte();
				short idModel7 = msg.reader().readShort();
				sbyte angle3 = msg.reader().readByte();
				Vector3 position4 = new Vector3(msg.reader().readShort(), msg.reader().readShort(), msg.reader().readShort());
				// Every dynamic object shares the header read above (id, type, model, angle byte,
				// position). Type 3 adds interaction texts, 0 and 1 add nothing, and 2 adds an
				// emotion icon and interaction points; other types are ignored.
				if (type13 == 3)
				{
					short actionInteract = msg.reader().readShort();
					string askInfo = msg.reader().readUTF();
					string inviteInfo = msg.reader().readUTF();
					DynamicObject dn5 = new DynamicObject(idNPC4, type13, idModel7, angle3, position4);
					dn5.actionInteract = actionInteract;
					dn5.askInfo = askInfo;
					dn5.inviteInfo = inviteInfo;
					if (msg.reader().available() > 0)
					{
						dn5.LoadModelNOW = msg.reader().readBool();
					}
					// When the optional LoadModelNOW flag is set, the model is loaded before the
					// object is registered with Load; otherwise registration happens without
					// loading.
					if (dn5.LoadModelNOW)
					{
						dn5.loadModel();
					}
					Load.addDynamicObj(dn5);
				}
				else if (type13 == 0 || type13 == 1)
				{
					DynamicObject dn6 = new DynamicObject(idNPC4, type13, idModel7, angle3, position4);
					if (msg.reader().available() > 0)
					{
						dn6.LoadModelNOW = msg.reader().readBool();
					}
					if (dn6.LoadModelNOW)
					{
						dn6.loadModel();
					}
					Load.addDynamicObj(dn6);
				}
				else if (type13 == 2)
				{
					bool isEmotion = msg.reader().readBool();
					short idIcon = msg.reader().readShort();
					// Interaction points are a byte count of positions, each three shorts,
					// collected in wire order.
					int size18 = msg.reader().readByte();
					MyVector interacts = new MyVector();
					for (int i = 0; i < size18; i++)
					{
						Vector3 pos2 = new Vector3(msg.reader().readShort(), msg.reader().readShort(), msg.reader().readShort());
						interacts.addElement(pos2);
					}
					DynamicObject dn7 = new DynamicObject(idNPC4, type13, idModel7, angle3, position4, isEmotion, idIcon, interacts);
					if (msg.reader().available() > 0)
					{
						dn7.LoadModelNOW = msg.reader().readBool();
					}
					if (dn7.LoadModelNOW)
					{
						dn7.loadModel();
					}
					Load.addDynamicObj(dn7);
				}
				return;
			}
			case 73:
			{
				int idNPC3 = msg.reader().readInt();
				sbyte type15 = msg.reader().readByte();
				// Dynamic object update by type: 1 and 2 play or stop an animation with a loop
				// flag, 3 sets the catching state, 0 removes the object and 100 moves it. Every
				// other type falls through to the interaction record at the end.
				if (type15 == 1)
				{
					bool loop2 = msg.reader().readBoolean();
					Load.playStopAnimDynamicObj(idNPC3, 1, loop2);
					return;
				}
				if (type15 == 2)
				{
					bool loop3 = msg.reader().readBoolean();
					Load.playStopAnimDynamicObj(idNPC3, 2, loop3);
					return;
				}
				// The catching flag is always read, but it is applied only when the object is
				// loaded.
				if (type15 == 3)
				{
					bool isCatching = msg.reader().readBoolean();
					DynamicObject dn = Load.getDynamicObj(idNPC3);
					if (dn != null)
					{
						dn.isCatching = isCatching;
					}
					return;
				}
				if (type15 == 0)
				{
					Load.removeDynamicObj(idNPC3);
					return;
				}
				if (type15 == 100)
				{
					Vector3 position = new Vector3(msg.reader().readShort(), msg.reader().readShort(), msg.reader().readShort());
					Load.moveDynamicObj(idNPC3, position);
					return;
				}
				// Interaction record: the interacting player, an action sent as a byte and widened
				// to short, the object's interaction slot, and a gift id.
				int idInteractPlayer = msg.reader().readInt();
				short idAction = msg.reader().readByte();
				sbyte idInteractNPC2 = msg.reader().readByte();
				int idgift = msg.reader().readInt();
				Load.onInteractDynamicObj(idInteractPlayer, idAction, idNPC3, idInteractNPC2, idgift);
				return;
			}
			case -46:
			{
				sbyte type = msg.reader().readByte();
				short idA = msg.reader().readShort();
				short param = msg.reader().readShort();
				short time = msg.reader().readShort();
				// The effect position is optional and stays Vector3.zero when the payload ends
				// after the time.
				Vector3 p = Vector3.zero;
				if (msg.reader().available() > 0)
				{
					p = new Vector3(msg.reader().readShort(), msg.reader().readShort(), msg.reader().readShort());
				}
				MyScreen.onWeather(type, idA, param, time, p);
				return;
			}
			case -50:
			{
				int idPlayer13 = msg.reader().readInt();
				sbyte type16 = msg.reader().readByte();
				// Types 1 and 2 report a level change with a value, an id and a text. Types 3 and
				// 4 start the level-up particle; other types read nothing more.
				if (type16 == 1 || type16 == 2)
				{
					short param4 = msg.reader().readShort();
					short id26 = msg.reader().readShort();
					string info = msg.reader().readUTF();
					GameScr.gI().onChangeLV(idPlayer13, type16, param4, id26, info);
				}
				else if (type16 == 3 || type16 == 4)
				{
					// Sub-type 0 adds time and count ints; other sub-types leave both at 0.
					sbyte type17 = msg.reader().readByte();
					int time3 = 0;
					int count = 0;
					if (type17 == 0)
					{
						time3 = msg.reader().readInt();
						count = msg.reader().readInt();
					}
					// The particle is created only for the local avatar. The payload has already
					// been read in full, so a packet about another player just ends here.
					if (Canvas.avatar.ID == idPlayer13)
					{
						Canvas.avatar.CreateLevelUpParticle(time3, count, type16, is11: false, type17);
					}
				}
				return;
			}
			case -51:
			{
				string popupText = msg.reader().readUTF();
				string url = msg.reader().readUTF();
				if (Canvas.currentPopup == MsgPopup.gI())
				{
					MsgPopup.endNoWait();
				}
				if (Canvas.currentPopup == FadeInOutScr.gI())
				{
					Canvas.currentPopup = null;
				}
				// As with the plain server popup, an open MsgPopup or fade popup is cleared first
				// so the URL popup becomes the current popup.
				InfoPopup.startServerPopupURL(popupText, url);
				Out.Log("SERVER_POPUP_URL: " + popupText + " " + url);
				return;
			}
			case -53:
			{
				sbyte cmd3 = msg.reader().readByte();
				// cmd3 0 replaces the whole quest list with main quests and their sub-quests, then
				// opens the quest screen.
				if (cmd3 == 0)
				{
					sbyte sizeQuest3 = msg.reader().readByte();
					QuestSrc.listQuest = new MyVector();
					for (int i = 0; i < sizeQuest3; i++)
					{
						MainQuest main = new MainQuest();
						main.idMainQuest = msg.reader().readByte();
						main.name = msg.reader().readUTF();
						main.listQuestDetail = new MyVector();
						short sizeSubQuest = msg.reader().readShort();
						for (int j = 0; j < sizeSubQuest; j++)
						{
							DetailQuest dt = new DetailQuest();
							dt.id = msg.reader().readShort();
							dt.name = msg.reader().readUTF();
							dt.process = msg.reader().readByte();
							main.listQuestDetail.addElement(dt);
						}
						QuestSrc.listQuest.addElement(main);
					}
					QuestSrc.gI().OpenQuestScr();
				}
				else if (cmd3 == 1)
				{
					// cmd3 1 fills in one sub-quest. All fields and reward icons are decoded
					// before the list is searched, so the whole record is consumed even when no
					// quest matches.
					sbyte idMain3 = msg.reader().readByte();
					short idDetail3 = msg.reader().readShort();
					string nameDetail = msg.reader().readUTF();
					string contentDetail = msg.reader().readUTF();
					string detailDuty = msg.reader().readUTF();
					sbyte process3 = msg.reader().readByte();
					string reward = msg.reader().readUTF();
					sbyte sizeReward = msg.reader().readByte();
					Image[] imgIcon = new Image[sizeReward];
					string[] descIcon = new string[sizeReward];
					for (int i = 0; i < sizeReward; i++)
					{
						sbyte type18 = msg.reader().readByte();
						// Reward icons are chosen by type: 0 to 3 are house icons built from
						// gamedata bytes, 4 are part icons and 5 are inventory item images. Other
						// types read neither id nor text and leave their slots null.
						switch (type18)
						{
						case 0:
						case 1:
						case 2:
						case 3:
						{
							short id18 = msg.reader().readShort();
							byte[] dataIconHouse11 = Canvas.gamedata.getDataIconHouse(id18);
							imgIcon[i] = Image.createImage(dataIconHouse11);
							descIcon[i] = msg.reader().readUTF();
							break;
						}
						case 4:
						{
							short id19 = msg.reader().readShort();
							IconPartInfo icon2 = GameData.getIconPartInfo(id19);
							imgIcon[i] = icon2.image();
							descIcon[i] = msg.reader().readUTF();
							break;
						}
						case 5:
						{
							short id16 = msg.reader().readShort();
							ItemInventory item = GameData.getItemInventoryInfo(id16);
							imgIcon[i] = item.getImage();
							descIcon[i] = msg.reader().readUTF();
							break;
						}
						}
					}
					// Only the first main quest with a matching id is searched. The outer loop
					// breaks after it whether or not a sub-quest matched.
					for (int i = 0; i < QuestSrc.listQuest.size(); i++)
					{
						MainQuest p = (MainQuest)QuestSrc.listQuest.elementAt(i);
						if (idMain3 != p.idMainQuest)
						{
							continue;
						}
						for (int m = 0; m < p.listQuestDetail.size(); m++)
						{
							DetailQuest d = (DetailQuest)p.listQuestDetail.elementAt(m);
							if (d.id == idDetail3)
							{
								d.name = nameDetail;
								d.content = contentDetail;
								d.detailDuty = detailDuty;
								d.process = process3;
								d.reward = reward;
								d.imgIcon = imgIcon;
								d.utfImg = descIcon;
								QuestSrc.gI().setInfoDetailQuest();
								break;
							}
						}
						break;
					}
				}
				else
				{
					// cmd3 2 updates a quest's progress; any other value leaves the switch without
					// reading more.
					if (cmd3 != 2)
					{
						break;
					}
					sbyte idMain = msg.reader().readByte();
					short idDetail = msg.reader().readShort();
					for (int i = 0; i < QuestSrc.listQuest.size(); i++)
					{
						MainQuest quest = (MainQuest)QuestSrc.listQuest.elementAt(i);
						if (idMain != quest.idMainQuest)
						{
							continue;
						}
						for (int j = 0; j < quest.listQuestDetail.size(); j++)
						{
							DetailQuest detail = (DetailQuest)quest.listQuestDetail.elementAt(j);
							if (detail.id == idDetail)
							{
								// The status byte is read only when a sub-quest matches, so it
								// must come straight after the two ids. Status 1 shows
								// MyTT.bandanhannv with the quest name and sets process 1, 2 sets
								// process 3, and 3 sets process 0.
								sbyte numOpen2 = msg.reader().readByte();
								if (numOpen2 == 1)
								{
									InfoPopup.startOK(MyTT.bandanhannv + " " + detail.name + ".");
									detail.process = 1;
								}
								else if (numOpen2 == 2)
								{
									detail.process = 3;
								}
								else if (numOpen2 == 3)
								{
									detail.process = 0;
								}
								// After a status change the sub-quest's details are requested
								// again with getQuest(1, ...), so the new state arrives as a later
								// cmd3 1 packet.
								GlobalService.gI().getQuest(1, idMain, idDetail);
							}
						}
					}
				}
				return;
			}
			// Four animation lists arrive in a fixed order: male win, male lose, female win,
			// female lose. Each entry is tagged with a mode (0 or 1) and a type (0 win, 1 lose),
			// and each list has its own byte count.
			case 77:
			{
				sbyte sizeWin3 = msg.reader().readByte();
				MyVector winMale = new MyVector();
				for (int i = 0; i < sizeWin3; i++)
				{
					DanceScr.InfoAnimWinLose animWinMale = new DanceScr.InfoAnimWinLose();
					animWinMale.mode = 0;
					animWinMale.type = 0;
					animWinMale.IDAnim = msg.reader().readShort();
					animWinMale.perCentPlay = msg.reader().readShort();
					winMale.addElement(animWinMale);
				}
				sbyte sizeLose3 = msg.reader().readByte();
				MyVector loseMale = new MyVector();
				for (int i = 0; i < sizeLose3; i++)
				{
					DanceScr.InfoAnimWinLose animLoseMale = new DanceScr.InfoAnimWinLose();
					animLoseMale.mode = 0;
					animLoseMale.type = 1;
					animLoseMale.IDAnim = msg.reader().readShort();
					animLoseMale.perCentPlay = msg.reader().readShort();
					loseMale.addElement(animLoseMale);
				}
				sbyte sizeWin4 = msg.reader().readByte();
				MyVector winFemale = new MyVector();
				for (int i = 0; i < sizeWin4; i++)
				{
					DanceScr.InfoAnimWinLose animWinFeMale = new DanceScr.InfoAnimWinLose();
					animWinFeMale.mode = 1;
					animWinFeMale.type = 0;
					animWinFeMale.IDAnim = msg.reader().readShort();
					animWinFeMale.perCentPlay = msg.reader().readShort();
					winFemale.addElement(animWinFeMale);
				}
				sbyte sizeLose5 = msg.reader().readByte();
				MyVector loseFemale = new MyVector();
				for (int i = 0; i < sizeLose5; i++)
				{
					DanceScr.InfoAnimWinLose animLoseFeMale = new DanceScr.InfoAnimWinLose();
					animLoseFeMale.mode = 1;
					animLoseFeMale.type = 1;
					animLoseFeMale.IDAnim = msg.reader().readShort();
					animLoseFeMale.perCentPlay = msg.reader().readShort();
					loseFemale.addElement(animLoseFeMale);
				}
				// An optional fifth list, with a short count, holds draw animations. Its entries
				// keep the default mode and type because only the animation id and play percent
				// are sent.
				MyVector animDrawn = new MyVector();
				if (msg.reader().available() > 0)
				{
					short sizeDrawn = msg.reader().readShort();
					for (int i = 0; i < sizeDrawn; i++)
					{
						DanceScr.InfoAnimWinLose animInfoDrawn = new DanceScr.InfoAnimWinLose();
						animInfoDrawn.IDAnim = msg.reader().readShort();
						animInfoDrawn.perCentPlay = msg.reader().readShort();
						animDrawn.addElement(animInfoDrawn);
					}
				}
				DanceScr.onAnimWinLose(winMale, loseMale, winFemale, loseFemale, animDrawn);
				return;
			}
			case -56:
			{
				int idNPC2 = msg.reader().readInt();
				sbyte typeMenu = msg.reader().readByte();
				sbyte length = msg.reader().readByte();
				sbyte size17 = msg.reader().readByte();
				MyVector items = new MyVector();
				for (sbyte i = 0; i < size17; i++)
				{
					ItemInventory item = new ItemInventory();
					item.ID = msg.reader().readShort();
					item.name = msg.reader().readUTF();
					// Each menu item uses its ID as its icon id, and getImage is called while the
					// list is built so each item's image is requested before the menu opens.
					item.IDIcon = item.ID;
					item.getImage();
					items.addElement(item);
				}
				MenuNPC.gI().startAt(idNPC2, items, typeMenu, length);
				return;
			}
			// Rotating-gift packet. Task 0 lists selectable parts, 1 lists the wheel icons, 2
			// gives a spin result, and 3 and 4 stop the spin with a message.
			case -57:
			{
				sbyte task = msg.reader().readByte();
				switch (task)
				{
				case 0:
				{
					sbyte sizePart = msg.reader().readByte();
					SeriPart[] seriParts = new SeriPart[sizePart];
					string[] desPart = new string[sizePart];
					string[] colorName = new string[sizePart];
					string[] price = new string[sizePart];
					for (sbyte i = 0; i < sizePart; i++)
					{
						seriParts[i] = new SeriPart(msg.reader().readShort());
						// Part upgrade entries use the shared layout. The description, color name
						// and price strings come after the entries, so the entries must be fully
						// consumed first.
						if (SeriPart.ReadParticleUpgrade)
						{
							int numP = msg.reader().readByte();
							if (numP > 0)
							{
								seriParts[i].particalUpgrade = new ParticalInfo[numP];
								for (int j = 0; j < numP; j++)
								{
									sbyte t = msg.reader().readByte();
									short idDa = msg.reader().readShort();
									if (t == 0)
									{
										materialUpdateInfo material = GameData.getMaterialUpdateInfo(idDa);
										if (material != null)
										{
											if (seriParts[i].listRock == null)
											{
												seriParts[i].listRock = new MyVector();
											}
											seriParts[i].listRock.addElement(idDa);
											ItemPart legPart = GameData.getPart(seriParts[i].idPart);
											if (legPart != null)
											{
												seriParts[i].particalUpgrade[j] = GameData.getUpdateParticleIBuyRock(idDa, legPart.zOrder);
											}
										}
									}
									else if (t == 1)
									{
										seriParts[i].particalUpgrade[j] = GameData.getUpdateParticleInfo(idDa);
									}
								}
							}
						}
						desPart[i] = msg.reader().readUTF();
						colorName[i] = msg.reader().readUTF();
						price[i] = msg.reader().readUTF();
					}
					SelectRotateItem.gI().StartSelectItem(seriParts, desPart, colorName, price);
					break;
				}
				case 1:
				{
					sbyte sizeIcon = msg.reader().readByte();
					Image[] imgIcon = new Image[sizeIcon];
					Vector2[] listItem = new Vector2[sizeIcon];
					for (sbyte j = 0; j < sizeIcon; j++)
					{
						sbyte idType2 = msg.reader().readByte();
						short idItem = msg.reader().readShort();
						// Icon type selects the source: 0 to 3 house icon bytes from gamedata, 4
						// part icons and 5 inventory item images.
						switch (idType2)
						{
						case 0:
						case 1:
						case 2:
						case 3:
						{
							byte[] dataIconHouse8 = Canvas.gamedata.getDataIconHouse(idItem);
							imgIcon[j] = Image.createImage(dataIconHouse8);
							break;
						}
						case 4:
						{
							IconPartInfo icon = GameData.getIconPartInfo(idItem);
							imgIcon[j] = icon.image();
							break;
						}
						case 5:
						{
							ItemInventory item = GameData.getItemInventoryInfo(idItem);
							imgIcon[j] = item.getImage();
							break;
						}
						}
						// The texture's anisotropic filtering level is raised to 5 for every wheel
						// icon. An icon type outside 0 to 5 leaves the slot null, and this access
						// then throws into the catch.
						imgIcon[j].texture.anisoLevel = 5;
						// listItem packs each slot as a Vector2 of (type, id); for example type 4
						// with id 120 becomes (4, 120).
						listItem[j] = new Vector2(idType2, idItem);
					}
					MenuNPC.gI().openRoateGiftScr(imgIcon, listItem);
					break;
				}
				case 2:
				{
					sbyte idItemCurse = msg.reader().readByte();
					// The waiting popup is closed as soon as the result index is read, before the
					// text and the optional note icon.
					InfoPopup.endWaitTime();
					string resultText = msg.reader().readUTF();
					// The note icon is optional. Without it the result is shown with a null image
					// and item id 0.
					if (msg.reader().available() > 0)
					{
						sbyte typeNote = msg.reader().readByte();
						short idItemNote = msg.reader().readShort();
						Image imgIcon2 = new Image();
						switch (typeNote)
						{
						case 0:
						case 1:
						case 2:
						case 3:
						{
							byte[] dataIconHouse7 = Canvas.gamedata.getDataIconHouse(idItemNote);
							imgIcon2 = Image.createImage(dataIconHouse7);
							break;
						}
						case 4:
						{
							IconPartInfo icon3 = GameData.getIconPartInfo(idItemNote);
							imgIcon2 = icon3.image();
							break;
						}
						case 5:
						{
							ItemInventory item = GameData.getItemInventoryInfo(idItemNote);
							imgIcon2 = item.getImage();
							break;
						}
						}
						RotateItemScr.gI().showRotateGiftForPlayer(idItemCurse, resultText, imgIcon2, idItemNote);
					}
					else
					{
						RotateItemScr.gI().showRotateGiftForPlayer(idItemCurse, resultText, null, 0);
					}
					break;
				}
				case 3:
				{
					// Tasks 3 and 4 both switch off auto spin, restore the spin button and clear
					// the rotating flag before the message is shown; task 4 also runs
					// commandAction(0).
					RotateItemScr.gI().isAuto = false;
					RotateItemScr.gI().RecoverButtonSpin();
					RotateItemScr.gI().isRotateItem = false;
					InfoPopup.endWaitTime();
					string message = msg.reader().readUTF();
					InfoPopup.startOK(message);
					break;
				}
				case 4:
				{
					RotateItemScr.gI().isAuto = false;
					RotateItemScr.gI().RecoverButtonSpin();
					RotateItemScr.gI().isRotateItem = false;
					InfoPopup.endWaitTime();
					RotateItemScr.gI().commandAction(0);
					string textMsg = msg.reader().readUTF();
					InfoPopup.startOK(textMsg);
					break;
				}
				}
				return;
			}
			case -22:
			{
				sbyte id21 = msg.reader().readByte();
				// Top lists. id 0 delivers the category ids and names. Any other id carries the
				// players for the category whose ID matches.
				if (id21 == 0)
				{
					sbyte sizeTop = msg.reader().readByte();
					sbyte[] id4 = new sbyte[sizeTop];
					string[] name2 = new string[sizeTop];
					for (short i = 0; i < sizeTop; i++)
					{
						id4[i] = msg.reader().readByte();
						name2[i] = msg.reader().readUTF();
					}
					TopScr.gI().onListTop(id4, name2);
				}
				else if (TopScr.listTopPlayer != null)
				{
					for (int topIndex = 0; topIndex < TopScr.listTopPlayer.size(); topIndex++)
					{
						ListTopPlayerInfo top = (ListTopPlayerInfo)TopScr.listTopPlayer.elementAt(topIndex);
						// Only a matching category reads player records, so when no category
						// matches, the player data is left unread.
						if (top.ID != id21)
						{
							continue;
						}
						// Players are appended to listPlayerTop, so repeated packets for the same
						// category add to the existing entries.
						short sizeSeri2 = msg.reader().readShort();
						for (short j = 0; j < sizeSeri2; j++)
						{
							TopPlayerDetail player = new TopPlayerDetail();
							player.idPlayer = msg.reader().readInt();
							player.name = msg.reader().readUTF();
							player.gender = msg.reader().readByte();
							player.info = msg.reader().readUTF();
							sbyte numSeri = msg.reader().readByte();
							player.listSeriPart = new SeriPart[numSeri];
							for (sbyte i = 0; i < numSeri; i++)
							{
								player.listSeriPart[i] = new SeriPart(msg.reader().readShort());
								if (SeriPart.ReadParticleUpgrade)
								{
									int numP = msg.reader().readByte();
									if (numP > 0)
									{
										player.listSeriPart[i].particalUpgrade = new ParticalInfo[numP];
										for (int n = 0; n < numP; n++)
										{
											sbyte t = msg.reader().readByte();
											short idDa = msg.reader().readShort();
											if (t == 0)
											{
												materialUpdateInfo material = GameData.getMaterialUpdateInfo(idDa);
												if (material != null)
												{
													if (player.listSeriPart[i].listRock == null)
													{
														player.listSeriPart[i].listRock = new MyVector();
													}
													player.listSeriPart[i].listRock.addElement(idDa);
													ItemPart legPart = GameData.getPart(player.listSeriPart[i].idPart);
													if (legPart != null)
													{
														player.listSeriPart[i].particalUpgrade[n] = GameData.getUpdateParticleIBuyRock(idDa, legPart.zOrder);
													}
												}
											}
											else if (t == 1)
											{
												player.listSeriPart[i].particalUpgrade[n] = GameData.getUpdateParticleInfo(idDa);
											}
										}
									}
								}
							}
							top.listPlayerTop.addElement(player);
						}
						// An optional second pass follows in the same player order. It addresses
						// players by index from the start of listPlayerTop and adds a vip image
						// and the pet fields.
						if (msg.reader().available() > 0)
						{
							for (short k = 0; k < sizeSeri2; k++)
							{
								TopPlayerDetail player2 = (TopPlayerDetail)top.listPlayerTop.elementAt(k);
								short id22 = msg.reader().readShort();
								if (id22 > 0)
								{
									player2.imgVip = ResGame.getImgOnNameChar(id22);
								}
								player2.IDmainPet = msg.reader().readShort();
								// The six pet fields follow only when IDmainPet is above 0, so a
								// player without a pet takes just two shorts in this pass.
								if (player2.IDmainPet > 0)
								{
									player2.IDinfoPet = msg.reader().readShort();
									player2.NameCustom = msg.reader().readUTF();
									player2.IDtexture = msg.reader().readShort();
									player2.IDparticle = msg.reader().readShort();
									player2.size = msg.reader().readByte();
									player2.standAction = msg.reader().readShort();
								}
							}
						}
					}
				}
				return;
			}
			case -9:
			{
				int idPlayer12 = msg.reader().readInt();
				string name3 = msg.reader().readUTF();
				// The friend request is sent before the chat popup opens for the found player.
				ParkService.gI().requestAddFriend(idPlayer12);
				InfoPopup.startChatWithSearchFriend(name3, idPlayer12);
				return;
			}
			case -60:
			{
				short size15 = msg.reader().readShort();
				short[] idTabEmotion = new short[size15];
				for (short j = 0; j < size15; j++)
				{
					idTabEmotion[j] = msg.reader().readShort();
				}
				sbyte size2_ = msg.reader().readByte();
				sbyte[] idTitles = new sbyte[size2_];
				for (int i = 0; i < idTitles.Length; i++)
				{
					idTitles[i] = msg.reader().readByte();
				}
				// Title ids are stored on the static Avatar.idTitle, and tab ids on the local
				// avatar only, before the emotion list is rebuilt.
				Avatar.idTitle = idTitles;
				Canvas.avatar.idTabEmotion = idTabEmotion;
				Canvas.avatar.updateListEmotion();
				return;
			}
			case -61:
			{
				MyVector list = new MyVector();
				sbyte size9 = msg.reader().readByte();
				Out.Log("INFO_1ST " + size9);
				for (int i = 0; i < size9; i++)
				{
					Load.oneSTinfo us = new Load.oneSTinfo();
					us.IDmap = msg.reader().readShort();
					us.IDmodel = msg.reader().readShort();
					us.info = msg.reader().readUTF();
					us.angle = msg.reader().readShort();
					us.action = msg.reader().readShort();
					us.type = msg.reader().readByte();
					us.IDTexture = msg.reader().readShort();
					us.position = new Vector3(msg.reader().readShort(), msg.reader().readShort(), msg.reader().readShort());
					us.gender = msg.reader().readByte();
					sbyte size22 = msg.reader().readByte();
					// Each record carries its own byte count of part ids, collected as a short
					// array.
					us.listPart = new short[size22];
					for (int j = 0; j < size22; j++)
					{
						us.listPart[j] = msg.reader().readShort();
					}
					list.addElement(us);
				}
				Load.setList1STinfo(list);
				return;
			}
			case -62:
			{
				sbyte task = msg.reader().readByte();
				Out.Log("ON SHOP_SUPITEM " + task);
				if (task == 1)
				{
					sbyte idShop = msg.reader().readByte();
					sbyte idDiag = msg.reader().readByte();
					sbyte numTab = msg.reader().readByte();
					sbyte numSell = msg.reader().readByte();
					Out.Log("ON SHOP_SUPITEMAA " + idShop + " " + idDiag + " " + numTab + " " + numSell);
					// The tab ids for sale are copied into both ItemKitDiag and FoodShopPopup,
					// whichever shop opens below.
					ItemKitDiag.gI().listIDTabSell = new MyVector();
					FoodShopPopup.gI().listIDTabSell = new MyVector();
					for (int i = 0; i < numSell; i++)
					{
						sbyte idTab = msg.reader().readByte();
						ItemKitDiag.gI().listIDTabSell.addElement(idTab);
						FoodShopPopup.gI().listIDTabSell.addElement(idTab);
					}
					// idDiag picks the shop: 0 opens the food popup with numTab, 1 the tool kit, 2
					// joins the "shopCustom" scene, and 3 sets the shop type to numTab and joins
					// the "shop" scene. Other values open nothing.
					if (idDiag == 0)
					{
						FoodShopPopup.gI().start(numTab);
					}
					else if (idDiag == 1)
					{
						ShopToolKit.gI().show();
					}
					else if (idDiag == 2)
					{
						GameScr.gI().doJoin("shopCustom");
					}
					else if (idDiag == 3)
					{
						ShopScr.setTypeShop(numTab);
						GameScr.gI().doJoin("shop");
					}
				}
				else if (task == 2)
				{
					sbyte res = msg.reader().readByte();
					short idItem3 = msg.reader().readShort();
					string msgError2 = msg.reader().readUTF();
					string thanks = msg.reader().readUTF();
					// Task 2 reads the result, item id and error text, but shows only the thanks
					// text.
					InfoPopup.startOK(thanks);
				}
				return;
			}
			case -63:
			{
				sbyte task = msg.reader().readByte();
				Out.Log("ON AVATAR_PROFILE: " + task);
				if (task == 0)
				{
					sbyte type2 = msg.reader().readByte();
					int idAvatar2 = msg.reader().readInt();
					short idImg = msg.reader().readShort();
					int sizeData2 = msg.reader().readInt();
					// The image blob is checked by newData before it is handed to
					// ProfileImageManager together with its owner, type and image id.
					sbyte[] dataImg = newData(msg, sizeData2);
					msg.reader().read(ref dataImg);
					ProfileImageManager.onProfileImage(idAvatar2, type2, idImg, ArrayCast.cast(dataImg));
				}
				else if (task == 1)
				{
					sbyte type = msg.reader().readByte();
					string text = msg.reader().readUTF();
					InfoPopup.startOK(text);
					// After a type 0 message, both profile images of the local avatar (types 0 and
					// 1) are requested again.
					if (type == 0)
					{
						GlobalService.gI().getAvatarProfile(Canvas.avatar.ID, 0, -1);
						GlobalService.gI().getAvatarProfile(Canvas.avatar.ID, 1, -1);
					}
				}
				else if (task == 2)
				{
					string message = msg.reader().readUTF();
					InfoPopup.startOK(message);
				}
				return;
			}
			case -48:
			{
				sbyte size13 = msg.reader().readByte();
				MyVector listCoin = new MyVector();
				MyVector listGem = new MyVector();
				MyVector listGemVnd = new MyVector();
				Out.Log("List Money " + size13);
				if (size13 > 0)
				{
					for (int i = 0; i < size13; i++)
					{
						sbyte id9 = msg.reader().readByte();
						string name2 = msg.reader().readUTF();
						string time2 = msg.reader().readUTF();
						string priceMoney2 = msg.reader().readUTF();
						string info = msg.reader().readUTF();
						string msg2 = msg.reader().readUTF();
						Out.Log("Money " + id9 + " " + name2 + " " + time2);
						MoneyItem mon = new MoneyItem(id9, name2, time2, priceMoney2, info, msg2);
						// Money ids are grouped in pairs: 1 and 2 into the coin list, 3 and 4 into
						// the gem list, 5 and 6 into listGemVnd. Other ids are decoded and
						// dropped.
						if (id9 == 1 || id9 == 2)
						{
							listCoin.addElement(mon);
						}
						else if (id9 == 3 || id9 == 4)
						{
							listGem.addElement(mon);
						}
						else if (id9 == 5 || id9 == 6)
						{
							listGemVnd.addElement(mon);
						}
					}
					// With a count of 0 or less, setListMoney is never called and the money screen
					// keeps its previous lists.
					MoneyScr.gI().setListMoney(listCoin, listGem, listGemVnd);
				}
				return;
			}
			case -66:
			{
				string productId = msg.reader().readUTF();
				string info = msg.reader().readUTF();
				// The product is consumed before the message is read, and an empty message shows
				// nothing.
				InAppManager.consumeProduct(productId, info);
				string message = msg.reader().readUTF();
				if (message != string.Empty)
				{
					InfoPopup.startOK(message);
				}
				return;
			}
			case -67:
			{
				sbyte type20 = msg.reader().readByte();
				// Ads and video control. Type 0 sets the AdmodManager unit ids, 1 to 5 drive
				// banner and interstitial display, 10 to 14 go to VServManager, and 20 and 21 play
				// video.
				if (type20 == 0)
				{
					string kID = msg.reader().readUTF();
					string BID = msg.reader().readUTF();
					string IID = msg.reader().readUTF();
					AdmodManager.setUnitID(kID, BID, IID);
				}
				// From here on the checks are separate if statements, but each tests one value of
				// type20, so at most one branch runs.
				if (type20 == 1)
				{
					sbyte v = msg.reader().readByte();
					sbyte h = msg.reader().readByte();
					short X = msg.reader().readShort();
					short Y = msg.reader().readShort();
					AdmodManager.RequestBanner(v, h, X, Y);
				}
				else if (type20 == 2)
				{
					AdmodManager.RequestInterstitial();
				}
				else if (type20 == 3)
				{
					AdmodManager.showAds();
				}
				else if (type20 == 4)
				{
					AdmodManager.hideAds();
				}
				else if (type20 == 5)
				{
					AdmodManager.clearData();
				}
				if (type20 == 10)
				{
					sbyte ZoneID = msg.reader().readByte();
					string Appid = msg.reader().readUTF();
					string AppKey = msg.reader().readUTF();
					VServManager.setZoneID(ZoneID, AppKey, Appid);
				}
				// Type 11 answers the server with sendAdmodInfo(11, 1) when VServManager has an ad
				// cached, and (11, 0) otherwise.
				if (type20 == 11)
				{
					if (VServManager.isCacheAds)
					{
						GlobalService.gI().sendAdmodInfo(11, 1);
					}
					else
					{
						GlobalService.gI().sendAdmodInfo(11, 0);
					}
				}
				// Type 12 sets onQuest, starts caching an interstitial and shows
				// MyTT.XinChoGiayLatDeTaiQC as a quick message.
				if (type20 == 12)
				{
					VServManager.onQuest = true;
					VServManager.catchIntertitialAds();
					MyScreen.addQuickMsg(MyTT.XinChoGiayLatDeTaiQC);
				}
				if (type20 == 13)
				{
					VServManager.showIntitialAds();
				}
				if (type20 == 14)
				{
					VServManager.closeIntitialAds();
				}
				if (type20 == 20)
				{
					sbyte typePlay2 = msg.reader().readByte();
					string url3 = msg.reader().readUTF();
					VideoManager.PlayVideoFullScreen(typePlay2, url3);
				}
				if (type20 == 21)
				{
					sbyte typePlay = msg.reader().readByte();
					short idVideoTV = msg.reader().readShort();
					string url = msg.reader().readUTF();
					// The scale byte is divided by 100, so 75 gives 0.75. Position and size are
					// two groups of three shorts in x, y, z order.
					float scale = msg.reader().readByte() / 100f;
					short _axisY = msg.reader().readShort();
					short angle = msg.reader().readShort();
					Vector3 pos = new Vector3(msg.reader().readShort(), msg.reader().readShort(), msg.reader().readShort());
					Vector3 size10 = new Vector3(msg.reader().readShort(), msg.reader().readShort(), msg.reader().readShort());
					VideoManager.PlayVideo3D(typePlay, idVideoTV, url, scale, _axisY, angle, pos, size10);
				}
				return;
			}
			case -65:
			{
				sbyte task = msg.reader().readByte();
				if (task == 0)
				{
					int idAvatar = msg.reader().readInt();
					short idModelFood = msg.reader().readShort();
					// An idModelFood of -1 ends sitting, but only for the local avatar; the packet
					// carries nothing more in that case.
					if (idModelFood == -1)
					{
						if (Canvas.avatar.ID == idAvatar)
						{
							Canvas.avatar.resetSitOnSomeThing();
						}
						return;
					}
					short idIcon3 = msg.reader().readShort();
					short idModelTimer = msg.reader().readShort();
					short animationLoop = msg.reader().readShort();
					// The remaining food fields are read before the avatar lookup, so an avatar
					// that is not loaded still consumes them.
					Avatar ava4 = Load.getAvatar(idAvatar);
					if (ava4 != null)
					{
						ava4.subMenu.addElementMenu(0, idIcon3, idAvatar);
						ava4.subMenu.idModelFood = idModelTimer;
						// The loop value comes as a short but is narrowed to sbyte for
						// actionAnimLoop.
						ava4.subMenu.actionAnimLoop = (sbyte)animationLoop;
					}
				}
				else if (task == 1)
				{
					// Type 1 cancels a pending food order on the character; type 0 transfers food
					// from one character to another.
					sbyte type19 = msg.reader().readByte();
					if (type19 == 1)
					{
						int idAvatar = msg.reader().readInt();
						int idCharA = msg.reader().readInt();
						Avatar charA2 = Load.getAvatar(idCharA);
						if (charA2 != null && charA2.isOrderFood())
						{
							charA2.subMenu.isOrderFood = false;
							charA2.subMenu.curAction = null;
						}
					}
					else if (type19 == 0)
					{
						int idCharA3 = msg.reader().readInt();
						int idAvatar2 = msg.reader().readInt();
						GameScr.gI().doTransferFood(idCharA3, idAvatar2);
					}
				}
				else if (task == 2)
				{
					int idAvatar = msg.reader().readInt();
					if (Canvas.avatar.ID == idAvatar)
					{
						// Only the local avatar reacts: it is marked as served, and its
						// pre-map-change actions, movement and current action are all cleared.
						Canvas.avatar.subMenu.isFoodSer = true;
						Canvas.avatar.clearActionBeforeChangeMap();
						Canvas.avatar.resetMove();
						Canvas.avatar.removeAction();
					}
				}
				else if (task == 3)
				{
					GameScr.gI().getInfoNPCSendFood();
				}
				else if (task == 4)
				{
					int idNPC = msg.reader().readInt();
					int idAvatar = msg.reader().readInt();
					short idMenu = msg.reader().readShort();
					short idAction = ActionInfo.ACTION_SENDFOOD;
					// The optional action id also overwrites the global
					// ActionInfo.ACTION_SENDFOOD, narrowed to sbyte, so later packets without it
					// reuse the last value sent.
					if (msg.reader().available() > 0)
					{
						idAction = msg.reader().readShort();
						ActionInfo.ACTION_SENDFOOD = (sbyte)idAction;
					}
					GameScr.gI().onNPCSendFood(idNPC, idAvatar, idMenu, idAction);
				}
				else if (task == 5)
				{
					int idAvatar = msg.reader().readInt();
					Avatar ava2 = Load.getAvatar(idAvatar);
					if (ava2 != null)
					{
						if (ava2.isOrderFood())
						{
							ava2.subMenu.isOrderFood = false;
							ava2.subMenu.curAction = null;
						}
						ava2.removePartFood();
						// A character sitting on the cafe sofa has its quest action reset to -1
						// once its food is removed.
						if (ava2.actionQuest == ActionInfo.ACTION_SOFA_CAFE)
						{
							ava2.setActionQuest(-1);
						}
					}
				}
				return;
			}
			case -64:
			{
				int idAvatarSend = msg.reader().readInt();
				sbyte type21 = msg.reader().readByte();
				string textQuest2 = msg.reader().readUTF();
				sbyte sizeMenu = msg.reader().readByte();
				string[] menuSelect = new string[sizeMenu];
				for (sbyte i = 0; i < sizeMenu; i++)
				{
					menuSelect[i] = msg.reader().readUTF();
				}
				// The menu strings are collected in wire order and handed with the sender id and
				// type to the cafe quest popup.
				PopupQuestSv.startQuestCafe(idAvatarSend, type21, textQuest2, menuSelect);
				return;
			}
			case -71:
			{
				sbyte task = msg.reader().readByte();
				// Clan packet. Tasks 0 to 9 cover creation messages, clan details, the clan list
				// page, contributions, leaving, chat, the local avatar's clan badge, and
				// disbanding.
				if (task == 0)
				{
					sbyte type = msg.reader().readByte();
					string message = msg.reader().readUTF();
					InfoPopup.createClan(message, task, type);
				}
				else if (task == 1)
				{
					short idClan2 = msg.reader().readShort();
					// An id of -1 leaves the switch without touching ClanScr.
					if (idClan2 == -1)
					{
						break;
					}
					// Viewing the local avatar's own clan switches ClanScr to type 2 and focuses
					// tab 1.
					if (idClan2 == Canvas.avatar.idClan)
					{
						ClanScr.gI().type = 2;
						ClanScr.gI().indexTabFocus = 1;
					}
					// clanFocus is reused when it exists, so every field below overwrites the
					// previous clan's values.
					if (ClanScr.clanFocus == null)
					{
						ClanScr.clanFocus = new Clan();
					}
					ClanScr.clanFocus.idClan = idClan2;
					ClanScr.clanFocus.idLogo = msg.reader().readShort();
					IconPartInfo iconClanInfo = GameData.getIconClanInfo(ClanScr.clanFocus.idLogo);
					// When the logo id is unknown, the first image of emotion 0 is used as the
					// clan icon.
					if (iconClanInfo != null)
					{
						ClanScr.clanFocus.iconClan = iconClanInfo.image();
					}
					else
					{
						EmotionInfo emotion = GameData.getEmotionInfo(0);
						emotion.loadImage();
						ClanScr.clanFocus.iconClan = emotion.img[0];
					}
					ClanScr.clanFocus.nameClan = msg.reader().readUTF();
					ClanScr.clanFocus.nameOwner = msg.reader().readUTF();
					ClanScr.clanFocus.coinClan = msg.reader().readLong();
					ClanScr.clanFocus.sCoinClan = ResGame.convertMoneyToString(ClanScr.clanFocus.coinClan);
					ClanScr.clanFocus.gemClan = msg.reader().readLong();
					ClanScr.clanFocus.sGemClan = ResGame.convertMoneyToString(ClanScr.clanFocus.gemClan);
					ClanScr.clanFocus.cupClan = msg.reader().readInt();
					ClanScr.clanFocus.sCupClan = ResGame.convertMoneyToString(ClanScr.clanFocus.cupClan);
					ClanScr.clanFocus.level = msg.reader().readShort();
					ClanScr.clanFocus.notiClan = msg.reader().readUTF();
					// The notice is split into lines with the normal21 font to fit Canvas.w minus
					// 410 pixels.
					ClanScr.clanFocus.noticeClan = Canvas.normal21.splitFontBStrInLine(ClanScr.clanFocus.notiClan, Canvas.w - 410);
					ClanScr.clanFocus.maxMember = msg.reader().readShort();
					ClanScr.clanFocus.listMember = new MyVector();
					ClanScr.clanFocus.curMember = msg.reader().readShort();
					// The member label is "current/max", for example "12/30".
					ClanScr.clanFocus.members = ClanScr.clanFocus.curMember + "/" + ClanScr.clanFocus.maxMember;
					for (int i = 0; i < ClanScr.clanFocus.curMember; i++)
					{
						MemberClan member = new MemberClan();
						member.id = msg.reader().readInt();
						member.name = msg.reader().readUTF();
						member.pos = msg.reader().readByte();
						// The local avatar's rank in the clan is copied from its own member
						// record.
						if (Canvas.avatar.ID == member.id)
						{
							Canvas.avatar.positionInClan = member.pos;
						}
						member.lvlDance = msg.reader().readInt();
						member.lvlFarm = msg.reader().readInt();
						member.addCoin = msg.reader().readLong();
						member.coins = ResGame.convertMoneyToString(member.addCoin);
						member.addGem = msg.reader().readLong();
						member.gems = ResGame.convertMoneyToString(member.addGem);
						member.addCup = msg.reader().readInt();
						member.cup = ResGame.convertMoneyToString(member.addCup);
						member.isOnline = msg.reader().readBool();
						member.utfNotice = msg.reader().readUTF();
						// The rank title string is sent only for members whose position is above
						// 0.
						if (member.pos > 0)
						{
							member.utfPos = msg.reader().readUTF();
						}
						ClanScr.clanFocus.listMember.addElement(member);
					}
					ClanScr.gI().updateClanDetailInfo();
				}
				else if (task == 2)
				{
					ClanScr.maxClan = msg.reader().readShort();
					bool notAdd = false;
					short indexPage = msg.reader().readShort();
					// A page index of maxClan - 1 or more is logged and dropped before the clan
					// count is read; for example, with maxClan 5 a page index of 4 is rejected.
					if (indexPage >= ClanScr.maxClan - 1)
					{
						Out.Log("loi du lieu clan");
						break;
					}
					short clanCount = msg.reader().readShort();
					// A count of 0 marks the server as having no clans.
					if (clanCount == 0)
					{
						ClanScr.gI().isNoClanOnSv = true;
					}
					for (int i = 0; i < clanCount; i++)
					{
						Clan clan = new Clan();
						clan.idClan = msg.reader().readShort();
						clan.idLogo = msg.reader().readShort();
						IconPartInfo iconClanInfo2 = GameData.getIconClanInfo(clan.idLogo);
						if (iconClanInfo2 != null)
						{
							clan.iconClan = iconClanInfo2.image();
						}
						else
						{
							EmotionInfo emotion = GameData.getEmotionInfo(0);
							emotion.loadImage();
							clan.iconClan = emotion.img[0];
						}
						clan.nameOwner = msg.reader().readUTF();
						clan.nameClan = msg.reader().readUTF();
						clan.curMember = msg.reader().readShort();
						clan.maxMember = msg.reader().readShort();
						clan.members = clan.curMember + "/" + clan.maxMember;
						clan.level = msg.reader().readShort();
						clan.coinClan = msg.reader().readLong();
						clan.sCoinClan = ResGame.convertMoneyToString(clan.coinClan);
						clan.gemClan = msg.reader().readLong();
						clan.sGemClan = ResGame.convertMoneyToString(clan.gemClan);
						clan.cupClan = msg.reader().readInt();
						clan.sCupClan = ResGame.convertMoneyToString(clan.cupClan);
						// Clans are merged by idClan. An existing entry takes the new owner,
						// member counts, level and totals, but keeps its name and logo; new clans
						// are appended. The list is re-sorted afterwards.
						bool checkExist = false;
						for (int j = 0; j < ClanScr.listClan.size() && !checkExist; j++)
						{
							Clan clanL2 = (Clan)ClanScr.listClan.elementAt(j);
							if (clanL2.idClan == clan.idClan)
							{
								clanL2.nameOwner = clan.nameOwner;
								clanL2.curMember = clan.curMember;
								clanL2.maxMember = clan.maxMember;
								clanL2.members = clan.members;
								clanL2.level = clan.level;
								clanL2.coinClan = clan.coinClan;
								clanL2.sCoinClan = clan.sCoinClan;
								clanL2.gemClan = clan.gemClan;
								clanL2.sGemClan = clan.sGemClan;
								clanL2.cupClan = clan.cupClan;
								clanL2.sCupClan = clan.sCupClan;
								checkExist = true;
							}
						}
						if (!checkExist)
						{
							ClanScr.listClan.addElement(clan);
						}
					}
					ClanScr.gI().sortListClan(ClanScr.gI().getTypeFilter());
					ClanScr.gI().updateSetInfoClan();
				}
				else if (task == 4)
				{
					int idAvatarInvited = msg.reader().readInt();
					int addCoin = msg.reader().readInt();
					int addGem = msg.reader().readInt();
					string message = msg.reader().readUTF();
					// Totals change only when the focused clan is the local avatar's clan, and
					// only the local avatar's member entry is updated. The popup is shown in every
					// case.
					if (ClanScr.clanFocus != null && ClanScr.clanFocus.idClan == Canvas.avatar.idClan)
					{
						ClanScr.clanFocus.coinClan += addCoin;
						ClanScr.clanFocus.sCoinClan = ResGame.convertMoneyToString(ClanScr.clanFocus.coinClan);
						ClanScr.clanFocus.gemClan += addGem;
						ClanScr.clanFocus.sGemClan = ResGame.convertMoneyToString(ClanScr.clanFocus.gemClan);
						for (int m = 0; m < ClanScr.clanFocus.listMember.size(); m++)
						{
							MemberClan mem = (MemberClan)ClanScr.clanFocus.listMember.elementAt(m);
							if (mem.id == Canvas.avatar.ID)
							{
								mem.addCoin += addCoin;
								mem.coins = ResGame.convertMoneyToString(mem.addCoin);
								mem.addGem += addGem;
								mem.gems = ResGame.convertMoneyToString(mem.addGem);
								break;
							}
						}
					}
					InfoPopup.startOK(message);
				}
				else if (task == 6)
				{
					// A sub-task 0 asks the player to confirm leaving; 1 applies the leave by
					// clearing the badge and resetting clan id, permission and position.
					sbyte task3 = msg.reader().readByte();
					if (task3 == 0)
					{
						string confirmText = msg.reader().readUTF();
						InfoPopup.confirmLeaveClan(confirmText);
					}
					else if (task3 == 1)
					{
						Canvas.avatar.nScript.leaveClan();
						Canvas.avatar.idClan = -1;
						Canvas.avatar.permissionClan = 0;
						Canvas.avatar.positionInClan = 0;
					}
				}
				else if (task == 7)
				{
					string name3 = msg.reader().readUTF();
					string chatText = msg.reader().readUTF();
					sbyte typeInvite = msg.reader().readByte();
					if (!chatText.Equals(string.Empty))
					{
						// Clan chat lines use the fixed id -11, and isMe is set by comparing the
						// sender name with the local avatar's name. An empty text is ignored.
						if (Canvas.avatar.name == name3)
						{
							ChatScreen.gI().addPlayer(-11, name3, chatText, isMe: true, null, typeInvite);
						}
						else
						{
							ChatScreen.gI().addPlayer(-11, name3, chatText, isMe: false, null, typeInvite);
						}
					}
				}
				else if (task == 8)
				{
					Canvas.avatar.idClan = msg.reader().readShort();
					Canvas.avatar.idImgClan = msg.reader().readShort();
					IconPartInfo iconClanInfo3 = GameData.getIconClanInfo(Canvas.avatar.idImgClan);
					if (iconClanInfo3 != null)
					{
						Canvas.avatar.imgClan = iconClanInfo3.image();
					}
					// Here the rank image comes from texture-par data; -2 and 51 load it through
					// ResGame.getImgOnNameChar instead.
					short idRankClan2 = msg.reader().readShort();
					if (idRankClan2 != -1)
					{
						byte[] dataTexturePar = Canvas.gamedata.getDataTexturePar(idRankClan2);
						if (dataTexturePar != null)
						{
							Canvas.avatar.imgRankClan = Image.createImage(dataTexturePar);
						}
					}
					// All three ids at -1 means the avatar has no clan: the badge is removed.
					// Otherwise the badge is rebuilt from the current images.
					if (Canvas.avatar.idClan == -1 && Canvas.avatar.idImgClan == -1 && idRankClan2 == -1)
					{
						Canvas.avatar.idClan = -1;
						Canvas.avatar.positionInClan = 0;
						Canvas.avatar.nScript.leaveClan();
					}
					else
					{
						Canvas.avatar.nScript.setUpClan(Canvas.avatar.imgClan, Canvas.avatar.imgRankClan);
					}
				}
				else if (task == 9)
				{
					// Sub-task 0 asks the player to confirm disbanding the clan; 1 clears the
					// local clan state in the same way as leaving.
					sbyte task2 = msg.reader().readByte();
					if (task2 == 0)
					{
						string confirmText = msg.reader().readUTF();
						InfoPopup.confirmDestroyClan(confirmText);
						break;
					}
					if (task2 == 1)
					{
						Canvas.avatar.nScript.leaveClan();
						Canvas.avatar.idClan = -1;
						Canvas.avatar.permissionClan = 0;
						Canvas.avatar.positionInClan = 0;
					}
				}
				return;
			}
			case -58:
			{
				sbyte cmd2 = msg.reader().readByte();
				switch (cmd2)
				{
				// Case 0 restores every DanceScr EMU value to its default: the check is off and
				// the offset triples are 25, 50, 75 and 50, 150, 250.
				case 0:
					DanceScr.EMU_numPerEmu = 0;
					DanceScr.EMU_checkPer = false;
					DanceScr.EMU_changeOffsetPer = false;
					DanceScr.EMU_offsetPer = 25f;
					DanceScr.EMU_offsetGood = 50f;
					DanceScr.EMU_offsetBad = 75f;
					DanceScr.EMU_changeOffsetPerB = false;
					DanceScr.EMU_offsetPerB = 50f;
					DanceScr.EMU_offsetGoodB = 150f;
					DanceScr.EMU_offsetBadB = 250f;
					break;
				case 1:
					// Sub-command 1 quits the application.
					Application.Quit();
					break;
				case 2:
				{
					// Sub-command 2 stores the byte as EMU_numPerEmu and switches EMU_checkPer on.
					sbyte check = msg.reader().readByte();
					DanceScr.EMU_numPerEmu = check;
					DanceScr.EMU_checkPer = true;
					break;
				}
				case 3:
					// Sub-commands 3 and 4 replace one of the two offset triples with byte values
					// and set that triple's change flag.
					DanceScr.EMU_changeOffsetPer = true;
					DanceScr.EMU_offsetPer = msg.reader().readByte();
					DanceScr.EMU_offsetGood = msg.reader().readByte();
					DanceScr.EMU_offsetBad = msg.reader().readByte();
					break;
				case 4:
					DanceScr.EMU_changeOffsetPerB = true;
					DanceScr.EMU_offsetPerB = msg.reader().readByte();
					DanceScr.EMU_offsetGoodB = msg.reader().readByte();
					DanceScr.EMU_offsetBadB = msg.reader().readByte();
					break;
				case 10:
					// Sub-command 10 replies through ParkService.sendCheckEmulator2.
					ParkService.gI().sendCheckEmulator2();
					break;
				}
				return;
			}
			case -32:
			{
				int idAvatar5 = msg.reader().readInt();
				short size19 = msg.reader().readShort();
				// Outfit change for any avatar. A count of 0 or less ends the case without
				// changing parts.
				if (size19 <= 0)
				{
					break;
				}
				if (Canvas.avatar != null && Canvas.avatar.ID == idAvatar5)
				{
					// The local avatar and a loaded avatar share one three-stage layout: part ids
					// that replace every current part, an optional byte and look action, and an
					// optional upgrade section keyed by part id.
					Canvas.avatar.removePartAll();
					for (int i = 0; i < size19; i++)
					{
						ItemPart itemPart = GameData.getPart(msg.reader().readShort());
						if (itemPart != null)
						{
							SeriPart ser3 = new SeriPart(itemPart.ID, itemPart.zOrder);
							ser3.sub_Cmd = 1;
							ser3.isGet = false;
							Canvas.avatar.addSeriPartFromSv(ser3);
						}
					}
					if (msg.reader().available() > 0)
					{
						// The byte before the look action is skipped.
						msg.reader().readByte();
						short lookAction = msg.reader().readShort();
						// The look-at-clothes action plays only when the avatar is in its stand
						// action and not waiting for another action.
						if (lookAction > 0 && Canvas.avatar.action == Canvas.avatar.STAND_ACTION_CURRENT && !Canvas.avatar.isWaitForAction)
						{
							Canvas.avatar.playActionLookClothes(lookAction);
						}
					}
					// The upgrade section is read only when bytes remain and
					// SeriPart.ReadParticleUpgrade is set.
					if (msg.reader().available() <= 0 || !SeriPart.ReadParticleUpgrade)
					{
						break;
					}
					for (int i = 0; i < size19; i++)
					{
						short idPart = msg.reader().readShort();
						int numP = msg.reader().readByte();
						// Each upgrade record names its part, so the order may differ from the
						// part list. Entries for a part not found are still read and then dropped.
						SeriPart ser3 = Canvas.avatar.getSeriByID(idPart);
						if (ser3 != null)
						{
							ser3.particalUpgrade = new ParticalInfo[numP];
						}
						for (int j = 0; j < numP; j++)
						{
							sbyte t = msg.reader().readByte();
							short idDa3 = msg.reader().readShort();
							if (ser3 != null)
							{
								if (t == 0)
								{
									materialUpdateInfo material2 = GameData.getMaterialUpdateInfo(idDa3);
									if (material2 != null)
									{
										if (ser3.listRock == null)
										{
											ser3.listRock = new MyVector();
										}
										ser3.listRock.addElement(idDa3);
										ItemPart legPart2 = GameData.getPart(ser3.idPart);
										if (legPart2 != null)
										{
											ser3.particalUpgrade[j] = GameData.getUpdateParticleIBuyRock(idDa3, legPart2.zOrder);
										}
									}
								}
								else if (t == 1)
								{
									ser3.particalUpgrade[j] = GameData.getUpdateParticleInfo(idDa3);
								}
							}
						}
					}
				}
				else
				{
					Avatar ava3 = Load.getAvatar(idAvatar5);
					// An avatar that is not loaded leaves the switch; none of the part data is
					// read.
					if (ava3 == null)
					{
						break;
					}
					ava3.removePartAll();
					for (int i = 0; i < size19; i++)
					{
						ItemPart itemPart = GameData.getPart(msg.reader().readShort());
						if (itemPart != null)
						{
							SeriPart ser2 = new SeriPart(itemPart.ID, itemPart.zOrder);
							ser2.sub_Cmd = 1;
							ser2.isGet = false;
							ava3.addSeriPartFromSv(ser2);
						}
					}
					if (msg.reader().available() > 0)
					{
						msg.reader().readByte();
						short lookAction = msg.reader().readShort();
						if (lookAction > 0 && ava3.action == ava3.STAND_ACTION_CURRENT && !ava3.isWaitForAction)
						{
							ava3.playActionLookClothes(lookAction);
						}
					}
					if (msg.reader().available() <= 0 || !SeriPart.ReadParticleUpgrade)
					{
						break;
					}
					for (int i = 0; i < size19; i++)
					{
						short idPart = msg.reader().readShort();
						int numP = msg.reader().readByte();
						SeriPart ser2 = ava3.getSeriByID(idPart);
						if (ser2 != null)
						{
							ser2.particalUpgrade = new ParticalInfo[numP];
						}
						for (int j = 0; j < numP; j++)
						{
							sbyte t2 = msg.reader().readByte();
							short idDa2 = msg.reader().readShort();
							if (ser2 != null)
							{
								if (t2 == 0)
								{
									materialUpdateInfo material = GameData.getMaterialUpdateInfo(idDa2);
									if (material != null)
									{
										if (ser2.listRock == null)
										{
											ser2.listRock = new MyVector();
										}
										ser2.listRock.addElement(idDa2);
										ItemPart legPart = GameData.getPart(ser2.idPart);
										if (legPart != null)
										{
											ser2.particalUpgrade[j] = GameData.getUpdateParticleIBuyRock(idDa2, legPart.zOrder);
										}
									}
								}
								else if (t2 == 1)
								{
									ser2.particalUpgrade[j] = GameData.getUpdateParticleInfo(idDa2);
								}
							}
						}
					}
				}
				return;
			}
			case -35:
			{
				short size14 = msg.reader().readShort();
				// Inventory contents. Two part arrays come first (current parts and partN), each
				// part with a text and optional upgrade entries, then three item lists.
				SeriPart[] avatarSPart = new SeriPart[size14];
				string[] utf = new string[size14];
				for (int i = 0; i < size14; i++)
				{
					avatarSPart[i] = new SeriPart(msg.reader().readShort());
					utf[i] = msg.reader().readUTF();
					// Without ReadParticleUpgrade the part records carry only id and text; with
					// it, a count of 0 or less skips straight to the next part.
					if (!SeriPart.ReadParticleUpgrade)
					{
						continue;
					}
					int numP = msg.reader().readByte();
					if (numP <= 0)
					{
						continue;
					}
					avatarSPart[i].particalUpgrade = new ParticalInfo[numP];
					for (int j = 0; j < numP; j++)
					{
						sbyte t = msg.reader().readByte();
						short idDa = msg.reader().readShort();
						if (t == 0)
						{
							materialUpdateInfo material = GameData.getMaterialUpdateInfo(idDa);
							if (material != null)
							{
								if (avatarSPart[i].listRock == null)
								{
									avatarSPart[i].listRock = new MyVector();
								}
								avatarSPart[i].listRock.addElement(idDa);
								ItemPart legPart = GameData.getPart(avatarSPart[i].idPart);
								if (legPart != null)
								{
									avatarSPart[i].particalUpgrade[j] = GameData.getUpdateParticleIBuyRock(idDa, legPart.zOrder);
								}
							}
						}
						else if (t == 1)
						{
							avatarSPart[i].particalUpgrade[j] = GameData.getUpdateParticleInfo(idDa);
						}
					}
				}
				short sizePartN2 = msg.reader().readShort();
				SeriPart[] partN = new SeriPart[sizePartN2];
				string[] utfN2 = new string[sizePartN2];
				for (int i = 0; i < sizePartN2; i++)
				{
					partN[i] = new SeriPart(msg.reader().readShort());
					utfN2[i] = msg.reader().readUTF();
					if (!SeriPart.ReadParticleUpgrade)
					{
						continue;
					}
					int numP2 = msg.reader().readByte();
					if (numP2 <= 0)
					{
						continue;
					}
					partN[i].particalUpgrade = new ParticalInfo[numP2];
					for (int n = 0; n < numP2; n++)
					{
						sbyte t3 = msg.reader().readByte();
						short idDa3 = msg.reader().readShort();
						if (t3 == 0)
						{
							materialUpdateInfo material2 = GameData.getMaterialUpdateInfo(idDa3);
							if (material2 != null)
							{
								if (partN[i].listRock == null)
								{
									partN[i].listRock = new MyVector();
								}
								partN[i].listRock.addElement(idDa3);
								ItemPart legPart2 = GameData.getPart(partN[i].idPart);
								if (legPart2 != null)
								{
									partN[i].particalUpgrade[n] = GameData.getUpdateParticleIBuyRock(idDa3, legPart2.zOrder);
								}
							}
						}
						else if (t3 == 1)
						{
							partN[i].particalUpgrade[n] = GameData.getUpdateParticleInfo(idDa3);
						}
					}
				}
				// Default clothes are set on the local avatar before the item lists are read.
				Canvas.avatar.setDefaultCloth(avatarSPart, partN);
				MyVector items = new MyVector();
				short size20 = msg.reader().readShort();
				for (int i = 0; i < size20; i++)
				{
					ItemInventory item = new ItemInventory();
					item.ID = msg.reader().readShort();
					item.IDInfo = msg.reader().readShort();
					item.count = msg.reader().readShort();
					item.leftTime = msg.reader().readUTF();
					// Items in the first list take their model, icon, type, name, info and
					// question from the catalog entry for IDInfo. Items without a catalog entry
					// are dropped, though their fields are read.
					ItemInventory itemInfo = GameData.getItemInventoryInfo(item.IDInfo);
					if (itemInfo != null)
					{
						item.IDModel = itemInfo.IDModel;
						item.IDIcon = itemInfo.IDIcon;
						item.type = itemInfo.type;
						item.name = itemInfo.name;
						item.info = itemInfo.info;
						item.askQuestion = itemInfo.askQuestion;
						item.getImage();
						item.typeItem = 0;
						items.addElement(item);
					}
				}
				// Items in the second list are kept without any catalog lookup, and every list is
				// merged into one vector with typeItem 0, 1 or 2.
				short sizeNPC2 = msg.reader().readShort();
				for (int i = 0; i < sizeNPC2; i++)
				{
					ItemInventory npcItem = new ItemInventory();
					npcItem.ID = msg.reader().readShort();
					npcItem.IDInfo = msg.reader().readShort();
					npcItem.count = msg.reader().readShort();
					npcItem.leftTime = msg.reader().readUTF();
					npcItem.typeItem = 1;
					items.addElement(npcItem);
				}
				short sizeExcelItem = msg.reader().readShort();
				for (int i = 0; i < sizeExcelItem; i++)
				{
					ItemInventory timedItem = new ItemInventory();
					timedItem.ID = msg.reader().readShort();
					timedItem.IDInfo = msg.reader().readShort();
					timedItem.typeItem = 2;
					// In the third list, status 0 adds a leftTime and the open timer, status 1
					// adds the open timer and a gem price for quick opening, and other statuses
					// add nothing.
					timedItem.status = msg.reader().readByte();
					if (timedItem.status == 0)
					{
						timedItem.leftTime = msg.reader().readUTF();
						timedItem.timeLeftOpen = msg.reader().readInt();
					}
					else if (timedItem.status == 1)
					{
						timedItem.timeLeftOpen = msg.reader().readInt();
						timedItem.priceGemOpenQuick = msg.reader().readShort();
					}
					items.addElement(timedItem);
				}
				// When the profile screen is current, its target avatar also gets the default
				// clothes.
				if (Canvas.currentScreen == ProfileScr.gI())
				{
					ProfileScr.gI().avaTarget.setDefaultCloth(avatarSPart, partN);
				}
				InventoryScr.gI().openContain(avatarSPart, utf, partN, utfN2, items);
				break;
			}
			case -52:
			{
				short idP = msg.reader().readShort();
				string name = msg.reader().readUTF();
				// The text is shown only when it is longer than one character. The inventory is
				// then refreshed by requesting it again.
				if (name != string.Empty && name.Length > 1)
				{
					InfoPopup.startOK(name);
				}
				InventoryScr.isRefeshInven = true;
				ParkService.gI().openContain(0);
				break;
			}
			case -31:
			{
				int idPlayerBuy = msg.reader().readInt();
				int valueBuy = msg.reader().readInt();
				sbyte sizePartBuy = msg.reader().readByte();
				short[] idPartsBuy = new short[sizePartBuy];
				short[] partValues = new short[sizePartBuy];
				for (int i = 0; i < sizePartBuy; i++)
				{
					idPartsBuy[i] = msg.reader().readShort();
					partValues[i] = msg.reader().readShort();
				}
				// Prices come in pairs (part id, value), followed by a separate short-counted list
				// of info texts keyed by id.
				short sizeInfoBuy = msg.reader().readShort();
				short[] idInfos = new short[sizeInfoBuy];
				string[] infos = new string[sizeInfoBuy];
				for (int j = 0; j < sizeInfoBuy; j++)
				{
					idInfos[j] = msg.reader().readShort();
					infos[j] = msg.reader().readUTF();
				}
				ShopScr.gI().onBuyPart(idPlayerBuy, valueBuy, idPartsBuy, partValues, idInfos, infos);
				break;
			}
			case -37:
			{
				Out.printLine("PROFILE AVATAR");
				bool check = false;
				// The profile is decoded only while the game, house, waiting-room or compass
				// screen is current; on any other screen the packet is dropped unread.
				if (Canvas.currentScreen == GameScr.gI() || Canvas.currentScreen == HouseScr.gI() || (WaitingRoomScr.me != null && Canvas.currentScreen == WaitingRoomScr.me) || Canvas.currentScreen == CompassScr.me)
				{
					check = true;
				}
				if (!check)
				{
					break;
				}
				Avatar ava2 = new Avatar();
				ava2.needLoadAva = true;
				ava2.ID = msg.reader().readInt();
				ava2.name = msg.reader().readUTF();
				ava2.gender = msg.reader().readByte();
				sbyte myFarmLevel = msg.reader().readByte();
				sbyte myFarmPercentLevel = msg.reader().readByte();
				short violaEuroLevel = msg.reader().readShort();
				sbyte type13 = msg.reader().readByte();
				// This text field uses readString, where the other text fields in this case use
				// readUTF.
				string info = msg.reader().readString();
				int id26 = msg.reader().readInt();
				// ava2 has just been constructed. Parts are fully decoded when it has no
				// playerObj; otherwise only the part ids are skipped and no upgrade entries are
				// read.
				if (ava2.playerObj == null)
				{
					sbyte numPart2 = msg.reader().readByte();
					for (int i = 0; i < numPart2; i++)
					{
						SeriPart ser = new SeriPart(msg.reader().readShort());
						ser.sub_Cmd = 1;
						if (SeriPart.ReadParticleUpgrade)
						{
							int numP2 = msg.reader().readByte();
							if (numP2 > 0)
							{
								ser.particalUpgrade = new ParticalInfo[numP2];
								for (int n = 0; n < numP2; n++)
								{
									sbyte t = msg.reader().readByte();
									short idDa = msg.reader().readShort();
									if (t == 0)
									{
										materialUpdateInfo material = GameData.getMaterialUpdateInfo(idDa);
										if (material != null)
										{
											if (ser.listRock == null)
											{
												ser.listRock = new MyVector();
											}
											ser.listRock.addElement(idDa);
											ItemPart legPart = GameData.getPart(ser.idPart);
											if (legPart != null)
											{
												ser.particalUpgrade[n] = GameData.getUpdateParticleIBuyRock(idDa, legPart.zOrder);
											}
										}
									}
									else if (t == 1)
									{
										ser.particalUpgrade[n] = GameData.getUpdateParticleInfo(idDa);
									}
								}
							}
						}
						ava2.addSeri(ser);
					}
				}
				else
				{
					sbyte numP3 = msg.reader().readByte();
					for (int i = 0; i < numP3; i++)
					{
						msg.reader().readShort();
					}
				}
				// Money and levels sit between the parts and the address; all three money values
				// are copied onto the profile avatar.
				ava2.myDanceLevel = msg.reader().readShort();
				ava2.myDancePercentLevel = msg.reader().readByte();
				ava2.money1 = msg.reader().readInt();
				ava2.money2 = msg.reader().readInt();
				ava2.money3 = msg.reader().readInt();
				ava2.myFarmLevel = msg.reader().readShort();
				ava2.myFarmPercentLevel = msg.reader().readByte();
				int id27 = msg.reader().readInt();
				ava2.Address = msg.reader().readUTF();
				short total2 = msg.reader().readShort();
				// User type and start text are an optional pair and default to 0 and empty.
				sbyte typeUser = 0;
				string starting = string.Empty;
				if (msg.reader().available() > 0)
				{
					typeUser = msg.reader().readByte();
					starting = msg.reader().readUTF();
				}
				ProfileScr.gI().isHealthInfo = false;
				// Health section, optional: a title, health rows and effect rows. Here each row
				// starts with an icon id, while -74 sends the type first and no icon.
				if (msg.reader().available() > 0)
				{
					ProfileScr.gI().listHealth = new MyVector();
					ProfileScr.gI().listAffect = new MyVector();
					ProfileScr.gI().sTitle = msg.reader().readUTF();
					sbyte sizeHealthU = msg.reader().readByte();
					for (sbyte i = 0; i < sizeHealthU; i++)
					{
						HealthInfo h = new HealthInfo();
						short idImg = msg.reader().readShort();
						// Icon ids of 0 or less leave the row without an image.
						if (idImg > 0)
						{
							byte[] dataTexturePar = Canvas.gamedata.getDataTexturePar(idImg);
							h.imgIcon = Image.createImage(dataTexturePar);
						}
						h.sInfo = msg.reader().readUTF();
						h.type = msg.reader().readByte();
						// Health type 0 carries a percentage byte; type 1 carries current and max
						// shorts, from which CalPerNum works out the percentage.
						if (h.type == 0)
						{
							h.percentHealth = msg.reader().readByte();
						}
						else if (h.type == 1)
						{
							h.curHealth = msg.reader().readShort();
							h.maxHealth = msg.reader().readShort();
							h.CalPerNum();
						}
						ProfileScr.gI().listHealth.addElement(h);
					}
					sbyte sizeAffectU = msg.reader().readByte();
					for (sbyte j = 0; j < sizeAffectU; j++)
					{
						HealthInfo a = new HealthInfo();
						short idImg = msg.reader().readShort();
						if (idImg > 0)
						{
							byte[] dataTexturePar = Canvas.gamedata.getDataTexturePar(idImg);
							a.imgIcon = Image.createImage(dataTexturePar);
						}
						a.sInfo = msg.reader().readUTF();
						ProfileScr.gI().listAffect.addElement(a);
					}
					// The health view is refreshed only when at least one row arrived.
					if (sizeHealthU > 0 || sizeAffectU > 0)
					{
						ProfileScr.gI().callSetinfohealth();
					}
				}
				// The married flag is cleared first, so a profile without the married section does
				// not reuse the previous one.
				ProfileScr.gI().isAddMarriedProfile = false;
				if (msg.reader().available() > 0)
				{
					ProfileScr.gI().idMarriedPlayer = msg.reader().readInt();
					// An id of -1 means there is no partner, and nothing else in the married
					// section follows.
					if (ProfileScr.gI().idMarriedPlayer != -1)
					{
						ProfileScr.gI().nameMarriedPlayer = msg.reader().readUTF();
						ProfileScr.gI().sexMarriedPlayer = msg.reader().readByte();
						ProfileScr.gI().idImgFirstDay = msg.reader().readShort();
						ProfileScr.gI().firstDay = msg.reader().readString();
						ProfileScr.gI().idImgRing = msg.reader().readShort();
						ProfileScr.gI().idImgAppellation = msg.reader().readShort();
						ProfileScr.gI().textLevel = msg.reader().readUTF();
						ProfileScr.gI().percentLevel = msg.reader().readByte();
						ProfileScr.gI().utfTitlecouple = msg.reader().readUTF();
						if (ava2.ID == Canvas.avatar.ID)
						{
							ProfileScr.gI().isMyProfile = true;
						}
						else
						{
							ProfileScr.gI().isMyProfile = false;
						}
						ProfileScr.gI().getMarriedProfile();
					}
				}
				if (msg.reader().available() > 0)
				{
					short idVip = msg.reader().readShort();
					if (idVip > 0)
					{
						ProfileScr.gI().imgVip = ResGame.getImgOnNameChar(idVip);
					}
				}
				if (msg.reader().available() > 0)
				{
					short idImgBGVip = msg.reader().readShort();
					if (idImgBGVip > 0)
					{
						byte[] dataTexturePar = Canvas.gamedata.getDataTexturePar(idImgBGVip);
						ProfileScr.gI().imgBGVip = Image.createImage(dataTexturePar);
					}
				}
				// The screen to return to is stored only when none is stored yet and the profile
				// screen is not already current.
				if (MenuLeft.oldScreen == null && Canvas.currentScreen != ProfileScr.me)
				{
					MenuLeft.oldScreen = Canvas.currentScreen;
				}
				ProfileScr.gI().GetProfileAvatar(ava2, myFarmLevel, myFarmPercentLevel, violaEuroLevel, type13, info, id26, id27, total2, typeUser, starting);
				// The optional pet trailer is read after GetProfileAvatar. A main pet id above 0
				// brings the info id, name, texture, particle, size and stand action.
				if (msg.reader().available() > 0)
				{
					short idPetMain3 = msg.reader().readShort();
					Out.Log("PET PROFILE: " + idPetMain3);
					if (idPetMain3 > 0)
					{
						short idPetInfo = msg.reader().readShort();
						PetManager.loadPetShowInfo(-1, idPetInfo, Vector3.zero);
						PetManager.petInfo.ID = idPetMain3;
						PetManager.petInfo.name = msg.reader().readUTF();
						PetManager.petInfo.IDtexture = msg.reader().readShort();
						PetManager.petInfo.IDParticle = msg.reader().readShort();
						// Pet size is a byte divided by 20, so 30 becomes 1.5.
						PetManager.petInfo.size = msg.reader().readByte() / 20f;
						PetManager.petInfo.ACT_STAND = msg.reader().readShort();
						Out.Log("PET PROFILE: " + idPetMain3 + " " + idPetInfo);
					}
				}
				break;
			}
			case 80:
			{
				sbyte cmd = msg.reader().readByte();
				// NPC interaction packet with four independent sub-commands, each with its own
				// layout.
				if (cmd == 1)
				{
					int idNPC6 = msg.reader().readInt();
					int idIn7 = msg.reader().readInt();
					sbyte type22 = msg.reader().readByte();
					// The size byte is widened to float without scaling, unlike the /20 and /100
					// sizes elsewhere.
					float size21 = msg.reader().readByte();
					bool includeMe2 = msg.reader().readBool();
					GameScr.gI().getInfoNPCInteract(idNPC6, idIn7, type22, size21, includeMe2);
				}
				if (cmd == 2)
				{
					int idNPC7 = msg.reader().readInt();
					int idPlayer14 = msg.reader().readInt();
					short idModel8 = msg.reader().readShort();
					Vector3 position5 = new Vector3(msg.reader().readShort(), msg.reader().readShort(), msg.reader().readShort());
					Vector3 size22 = new Vector3(msg.reader().readShort(), msg.reader().readShort(), msg.reader().readShort());
					short action9 = msg.reader().readShort();
					short idEmotion = msg.reader().readShort();
					short animInteractNPC = msg.reader().readShort();
					short actInteractPlayer = msg.reader().readShort();
					short timeInteract = msg.reader().readShort();
					short deltTimeAutoExit = msg.reader().readShort();
					bool applyAngleNPC = msg.reader().readBool();
					bool setAction = msg.reader().readBool();
					short angle6 = msg.reader().readShort();
					GameScr.gI().onSetInteractNPC(idNPC7, idPlayer14, idModel8, position5, size22, action9, idEmotion, animInteractNPC, actInteractPlayer, timeInteract, deltTimeAutoExit, applyAngleNPC, setAction, angle6);
				}
				if (cmd == 3)
				{
					int idNPC8 = msg.reader().readInt();
					int idPlayer15 = msg.reader().readInt();
					short actionNPC = msg.reader().readShort();
					Vector3 positionNPC = new Vector3(msg.reader().readShort(), msg.reader().readShort(), msg.reader().readShort());
					Vector3 positionPlayer = new Vector3(msg.reader().readShort(), msg.reader().readShort(), msg.reader().readShort());
					short actInteractPlayer2 = msg.reader().readShort();
					short timeInteract2 = msg.reader().readShort();
					short deltTimeAutoExit2 = msg.reader().readShort();
					short idEmoInteractPlayer = msg.reader().readShort();
					short actionInteractAgain2 = msg.reader().readShort();
					GameScr.gI().onActionInterractNPC(idNPC8, idPlayer15, actionNPC, positionNPC, positionPlayer, actInteractPlayer2, timeInteract2, deltTimeAutoExit2, idEmoInteractPlayer, actionInteractAgain2);
				}
				if (cmd == 4)
				{
					int playerId = msg.reader().readInt();
					int idPlayerJoin = msg.reader().readInt();
					bool applyAngle = msg.reader().readBool();
					bool isAction = msg.reader().readBool();
					GameScr.gI().doInteractDynamicObj(playerId, idPlayerJoin, applyAngle, isAction);
				}
				return;
			}
			case -5:
			{
				sbyte typeAH = msg.reader().readByte();
				Out.Log("--ADMIN_HOUSE typeAH " + typeAH);
				// Admin house data. Type 1 rebuilds the house layouts; type 2 replaces the list of
				// admin friends.
				if (typeAH == 1)
				{
					// listHouseInfo is emptied before new houses are added, so each type 1 packet
					// replaces the whole table.
					HouseInfo.listHouseInfo.removeAllElements();
					sbyte numHouse = msg.reader().readByte();
					Out.Log("-HouseInfo size " + numHouse);
					for (sbyte i = 0; i < numHouse; i++)
					{
						HouseInfo hInfo = new HouseInfo();
						hInfo.type = msg.reader().readByte();
						hInfo.countArea = msg.reader().readByte();
						Out.Log("HouseInfo " + hInfo.type + " countArea " + hInfo.countArea);
						for (sbyte j = 0; j < hInfo.countArea; j++)
						{
							HouseInfo.AreaInfo area = new HouseInfo.AreaInfo();
							area.IDmodelD = msg.reader().readShort();
							area.IDmodelN = msg.reader().readShort();
							area.IDmodelOutD = msg.reader().readShort();
							area.IDmodelOutN = msg.reader().readShort();
							area.sizeW = msg.reader().readShort();
							area.sizeH = msg.reader().readShort();
							Out.Log("AreaInfo " + j + ": D " + area.IDmodelD + " N " + area.IDmodelN + " OutD " + area.IDmodelOutD + " OutN " + area.IDmodelOutN);
							// Each area grid is sent row by row: sizeH rows of sizeW bytes, stored
							// as DataInfo[row][column]. With sizeW 3 and sizeH 2, six bytes are
							// read.
							area.DataInfo = new sbyte[area.sizeH][];
							for (int k = 0; k < area.sizeH; k++)
							{
								area.DataInfo[k] = new sbyte[area.sizeW];
								for (int m = 0; m < area.sizeW; m++)
								{
									area.DataInfo[k][m] = msg.reader().readByte();
								}
							}
							hInfo.listAreaInfo.addElement(area);
						}
						HouseInfo.listHouseInfo.addElement(hInfo);
					}
				}
				else if (typeAH == 2)
				{
					sbyte size3 = msg.reader().readByte();
					HouseFriendPopup.listAdminHouse = new MyVector();
					for (sbyte i = 0; i < size3; i++)
					{
						Friend friend = new Friend();
						friend.id = msg.reader().readInt();
						friend.name = msg.reader().readUTF();
						HouseFriendPopup.listAdminHouse.addElement(friend);
					}
				}
				return;
			}
			case -74:
			{
				sbyte task = msg.reader().readByte();
				// Only task 1 is decoded. Both lists are replaced, and rows here send their type
				// before the text and carry no icon, unlike the health section in -37.
				if (task == 1)
				{
					ProfileScr.gI().listHealth = new MyVector();
					ProfileScr.gI().listAffect = new MyVector();
					ProfileScr.gI().sTitle = msg.reader().readUTF();
					sbyte sizeHealth = msg.reader().readByte();
					for (sbyte i = 0; i < sizeHealth; i++)
					{
						HealthInfo h = new HealthInfo();
						h.type = msg.reader().readByte();
						h.sInfo = msg.reader().readUTF();
						if (h.type == 0)
						{
							h.percentHealth = msg.reader().readByte();
						}
						else if (h.type == 1)
						{
							h.curHealth = msg.reader().readShort();
							h.maxHealth = msg.reader().readShort();
							h.CalPerNum();
						}
						ProfileScr.gI().listHealth.addElement(h);
					}
					sbyte sizeAffect = msg.reader().readByte();
					for (sbyte j = 0; j < sizeAffect; j++)
					{
						HealthInfo a = new HealthInfo();
						a.sInfo = msg.reader().readUTF();
						ProfileScr.gI().listAffect.addElement(a);
					}
					// The health view is refreshed even when both lists are empty.
					ProfileScr.gI().callSetinfohealth();
				}
				return;
			}
			case -11:
			{
				sbyte type21 = msg.reader().readByte();
				int add = msg.reader().readInt();
				short effect = msg.reader().readShort();
				// AddMoney and the effect run only when the local avatar exists. The effect plays
				// only in the stand action, with -1 passed as the action.
				if (Canvas.avatar != null)
				{
					Canvas.avatar.AddMoney(type21, add);
					if (effect > 0 && Canvas.avatar.action == Canvas.avatar.STAND_ACTION_CURRENT)
					{
						GameScr.gI().onAction(Canvas.avatar.ID, effect, -1);
					}
				}
				// The optional three totals overwrite the money values straight after AddMoney.
				if (msg.reader().available() > 0)
				{
					Canvas.avatar.money1 = msg.reader().readInt();
					Canvas.avatar.money2 = msg.reader().readInt();
					Canvas.avatar.money3 = msg.reader().readInt();
					Out.Log("ON_MONEY update " + Canvas.avatar.money1 + " money2 " + Canvas.avatar.money2 + " money3 " + Canvas.avatar.money3);
				}
				return;
			}
			case -75:
			{
				int idNPC4 = msg.reader().readInt();
				sbyte type20 = msg.reader().readByte();
				string promptText = msg.reader().readUTF();
				sbyte sizeAnswer = msg.reader().readByte();
				string[] nameAnswer = new string[sizeAnswer];
				sbyte[] sizeText = new sbyte[sizeAnswer];
				for (sbyte i = 0; i < sizeAnswer; i++)
				{
					nameAnswer[i] = msg.reader().readUTF();
					sizeText[i] = msg.reader().readByte();
				}
				// Each answer has a name and a maximum length byte, collected into two parallel
				// arrays for the text field popup.
				TextFieldPopup.gI().start(promptText, sizeText, idNPC4, type20, nameAnswer);
				return;
			}
			case -76:
			{
				sbyte type16 = msg.reader().readByte();
				// Only type 0 is decoded: it replaces the block list and then opens the support
				// shop at the given tab.
				if (type16 == 0)
				{
					sbyte numTab = msg.reader().readByte();
					sbyte numBlock = msg.reader().readByte();
					SuportShopScr.gI().listBlockItem = new MyVector();
					for (sbyte i = 0; i < numBlock; i++)
					{
						BlockItem block = new BlockItem();
						block.id = msg.reader().readShort();
						block.count = msg.reader().readShort();
						SuportShopScr.gI().listBlockItem.addElement(block);
					}
					SuportShopScr.gI().OpenShop(numTab);
				}
				return;
			}
			case -77:
			{
				int idAvatar = msg.reader().readInt();
				Avatar ava = Load.getAvatar(idAvatar);
				// Menus for avatars that are not loaded are dropped without reading the rest.
				if (ava == null)
				{
					return;
				}
				if (ava.subMenu == null)
				{
					ava.subMenu = new SubMenuChar();
				}
				sbyte typeMenu = msg.reader().readByte();
				if (typeMenu == 1)
				{
					// Arguments are evaluated left to right, so the reads follow the wire order:
					// byte, int, then the four trailing fields. idAvatar is inserted from the
					// packet header, not read again.
					ava.subMenu.addElementMenu(msg.reader().readByte(), msg.reader().readInt(), idAvatar, msg.reader().readShort(), msg.reader().readShort(), msg.reader().readShort(), msg.reader().readBool());
				}
				else if (typeMenu == 2)
				{
					ava.subMenu.removeElementMenu(msg.reader().readByte(), msg.reader().readShort(), msg.reader().readBool());
				}
				return;
			}
			case -78:
			{
				sbyte task = msg.reader().readByte();
				if (task == 0)
				{
					ProfileScr.gI().utfTitlecouple = msg.reader().readUTF();
					ProfileScr.gI().getMarriedProfile();
				}
				else
				{
					// Task 0 updates the couple title and redraws the married profile; task 1
					// returns from the wedding view; other tasks read nothing.
					if (task != 1)
					{
						break;
					}
					ProfileScr.gI().backToDefaultViewFromWeddingView();
				}
				return;
			}
			case -79:
			{
				sbyte type17 = msg.reader().readByte();
				int idDynamic = -1;
				Out.Log("ON MY_ACTION_INFO " + type17);
				MyVector actions = new MyVector();
				// Types 1, 2, 3 and 11 share one action list. Actions unknown to GameData are
				// dropped, and a count of -99 marks an action as free.
				if (type17 == 1 || type17 == 2 || type17 == 3 || type17 == 11)
				{
					short size17 = msg.reader().readShort();
					Out.Log("ON MY_ACTION_INFO size " + size17);
					for (short i = 0; i < size17; i++)
					{
						MyActionInfo item = new MyActionInfo();
						item.IDAction = msg.reader().readShort();
						item.count = msg.reader().readShort();
						Out.Log("ON MY_ACTION_INFO ID " + item.IDAction + " count " + item.count);
						ActionInfo action = GameData.getActionInfo(item.IDAction);
						if (action != null)
						{
							item.name = action.name;
							item.type = action.type;
							item.IDIcon = action.IDIcon;
							if (item.count == -99)
							{
								item.isFree = true;
							}
							actions.addElement(item);
						}
					}
				}
				// Type 1 replaces the action list, 2 removes the listed actions, 3 adds them, and
				// 4 clears the current action.
				if (type17 == 1)
				{
					Avatar.onListMyAction(actions);
				}
				if (type17 == 2)
				{
					Avatar.removeListMyAction(actions);
				}
				if (type17 == 3)
				{
					Avatar.addListMyAction(actions);
				}
				if (type17 == 4)
				{
					Avatar.setMyAction(null);
				}
				// Type 10 replaces the server menu entries: each has a type, a map, a menu id and
				// an image id.
				if (type17 == 10)
				{
					MenuLeft.clearDataSVMenu();
					short size18 = msg.reader().readShort();
					for (int l = 0; l < size18; l++)
					{
						SVmenuInfo sv = new SVmenuInfo();
						sv.type = msg.reader().readByte();
						sv.map = msg.reader().readByte();
						sv.IDmenu = msg.reader().readShort();
						sv.IDimg = msg.reader().readShort();
						MenuLeft.listSVmenu.addElement(sv);
					}
				}
				// For type 11 the dynamic object id follows the action list, so it is read only
				// after the list.
				if (type17 == 11)
				{
					idDynamic = msg.reader().readInt();
					MenuChar.gI().addActionDynamic(idDynamic, actions);
				}
				return;
			}
			case -80:
			{
				sbyte task = msg.reader().readByte();
				// Task 1 carries badge icons for a loaded avatar. Each slot index has a fixed
				// meaning: 0 clan, 1 rank, 2 ring and 3 vip.
				if (task == 1)
				{
					int id28 = msg.reader().readInt();
					Avatar exAva = Load.getAvatar(id28);
					if (exAva == null)
					{
						break;
					}
					sbyte size23 = msg.reader().readByte();
					for (sbyte iconSlot = 0; iconSlot < size23; iconSlot++)
					{
						short idConvert = msg.reader().readShort();
						// An id above 0 loads the slot's image, and 0 or less clears it. Slots
						// above 3 are read and ignored.
						if (idConvert > 0)
						{
							switch (iconSlot)
							{
							case 0:
							{
								IconPartInfo iconClan = GameData.getIconClanInfo(idConvert);
								if (iconClan != null)
								{
									exAva.imgClan = iconClan.image();
								}
								break;
							}
							case 1:
							{
								// The rank and ring images come from texture-par data and stay
								// unchanged when that data is missing.
								byte[] dataTextClan = Canvas.gamedata.getDataTexturePar(idConvert);
								if (dataTextClan != null)
								{
									exAva.imgRankClan = Image.createImage(dataTextClan);
								}
								break;
							}
							case 2:
							{
								byte[] dataTextRing = Canvas.gamedata.getDataTexturePar(idConvert);
								if (dataTextRing != null)
								{
									exAva.imgWeddingRing = Image.createImage(dataTextRing);
								}
								break;
							}
							case 3:
								exAva.imgVip = ResGame.getImgOnNameChar(idConvert);
								break;
							}
						}
						else
						{
							switch (iconSlot)
							{
							case 0:
								exAva.imgClan = null;
								break;
							case 1:
								exAva.imgRankClan = null;
								break;
							case 2:
								exAva.imgWeddingRing = null;
								break;
							case 3:
								exAva.imgVip = null;
								break;
							}
						}
					}
					// The avatar's nScript receives the new icons and is redrawn only when it
					// exists.
					if (exAva.nScript != null)
					{
						exAva.nScript.iconClan = exAva.imgClan;
						exAva.nScript.iconRankClan = exAva.imgRankClan;
						exAva.nScript.iconRing = exAva.imgWeddingRing;
						exAva.nScript.iconVip = exAva.imgVip;
						exAva.nScript.UpdateImgIcon();
					}
				}
				else if (task == 2)
				{
					int id29 = msg.reader().readInt();
					Avatar exAva2 = Load.getAvatar(id29);
					if (exAva2 == null)
					{
						break;
					}
					int nameColor = msg.reader().readInt();
					int chatColor = msg.reader().readInt();
					// Task 2 sets the name color through setNameColor and assigns the chat color
					// directly.
					exAva2.setNameColor(nameColor);
					exAva2.chatColor = chatColor;
				}
				return;
			}
			case -81:
			{
				sbyte task = msg.reader().readByte();
				if (task == 1)
				{
					// Task 1 rebuilds the voice chat settings. When the server disables voice
					// chat, the list stays empty and nothing more is read.
					VoiceRecordManager.listChatVoiceInfo.removeAllElements();
					RecordPopup.serverChatVoice = msg.reader().readBool();
					if (!RecordPopup.serverChatVoice)
					{
						return;
					}
					// Exactly three records follow, one per channel. The timeDelete of records 0,
					// 1 and 2 goes to TIME_DESTROY_CHATSCREEN, TIME_DESTROY_AREA and
					// TIME_DESTROY_CLAN.
					for (int i = 0; i < 3; i++)
					{
						VoiceRecordInfo info = new VoiceRecordInfo();
						info.type = (sbyte)i;
						info.timeRecord = msg.reader().readShort();
						info.frequency = msg.reader().readShort();
						info.timeNext = msg.reader().readShort();
						info.timeDelete = msg.reader().readShort();
						info.moneyType = msg.reader().readByte();
						info.money = msg.reader().readShort();
						info.info = msg.reader().readUTF();
						VoiceRecordManager.listChatVoiceInfo.addElement(info);
						if (i == 0)
						{
							VoiceRecordManager.TIME_DESTROY_CHATSCREEN = info.timeDelete;
						}
						else if (i == 1)
						{
							VoiceRecordManager.TIME_DESTROY_AREA = info.timeDelete;
						}
						else if (i == 2)
						{
							VoiceRecordManager.TIME_DESTROY_CLAN = info.timeDelete;
						}
					}
				}
				else if (task == 2)
				{
					int idAvatar = msg.reader().readInt();
					sbyte type = msg.reader().readByte();
					int id = msg.reader().readInt();
					string name = msg.reader().readUTF();
					int idA = msg.reader().readInt();
					string nameA = msg.reader().readUTF();
					sbyte typeUser = msg.reader().readByte();
					short idIcon = msg.reader().readShort();
					int sizeData = msg.reader().readInt();
					// Task 2 announces a voice message with its sender, target and total size; the
					// data follows in task 3 packets.
					VoiceRecordManager.addChatVoiceInfo(type, typeUser, idAvatar, id, name, idA, nameA, idIcon, sizeData);
				}
				else if (task == 3)
				{
					int id = msg.reader().readInt();
					short currentPacket = msg.reader().readShort();
					int sizeData = msg.reader().readInt();
					// Each task 3 packet carries one numbered piece of a voice message's data,
					// checked by newData.
					sbyte[] data = newData(msg, sizeData);
					msg.reader().read(ref data);
					VoiceRecordManager.addChatVoiceData(id, currentPacket, data);
				}
				else if (task == 4)
				{
					int id = msg.reader().readInt();
					VoiceRecordManager.DeleteVoiceRecord(id);
				}
				return;
			}
			case 82:
			{
				sbyte task = msg.reader().readByte();
				// Idol top packet. Task 1 lists players and scores, 2 and 5 queue gift actions in
				// different layouts, 3 is chat with a head icon, and 4 marks the main character as
				// top idol.
				if (task == 1)
				{
					MyVector listPlayer = new MyVector();
					MyVector listTop = new MyVector();
					sbyte size2 = msg.reader().readByte();
					for (sbyte i = 0; i < size2; i++)
					{
						listPlayer.addElement(msg.reader().readInt());
					}
					string name2 = msg.reader().readUTF();
					sbyte size3 = msg.reader().readByte();
					for (sbyte j = 0; j < size3; j++)
					{
						TopGiftInfo info = new TopGiftInfo();
						info.IDuser = msg.reader().readInt();
						info.Name = msg.reader().readUTF();
						info.score = msg.reader().readInt();
						listTop.addElement(info);
					}
					TopIdolManager.setInfoTop(listPlayer, listTop, name2);
				}
				else if (task == 2)
				{
					ActionGiftInfo actionGift = new ActionGiftInfo();
					actionGift.IDidol = msg.reader().readInt();
					actionGift.action = msg.reader().readShort();
					actionGift.Item = msg.reader().readShort();
					actionGift.angleAction = msg.reader().readShort();
					actionGift.posStart = new Vector3(msg.reader().readShort(), msg.reader().readShort(), msg.reader().readShort());
					actionGift.posAction = new Vector3(msg.reader().readShort(), msg.reader().readShort(), msg.reader().readShort());
					actionGift.posEnd = new Vector3(msg.reader().readShort(), msg.reader().readShort(), msg.reader().readShort());
					actionGift.deleteWhenEnd = msg.reader().readBool();
					actionGift.IDuser = msg.reader().readInt();
					actionGift.name = msg.reader().readUTF();
					actionGift.gender = msg.reader().readByte();
					actionGift.typeMove = msg.reader().readByte();
					int size5 = msg.reader().readByte();
					actionGift.listPart = new MyVector();
					for (int k = 0; k < size5; k++)
					{
						actionGift.listPart.addElement(msg.reader().readShort());
					}
					actionGift.IDclan = msg.reader().readShort();
					actionGift.IDImgclan = msg.reader().readShort();
					actionGift.IDImgRank = msg.reader().readShort();
					actionGift.IDImgring = msg.reader().readShort();
					actionGift.IDImgVip = msg.reader().readShort();
					actionGift.nameColor = msg.reader().readInt();
					actionGift.chatColor = msg.reader().readInt();
					actionGift.type = msg.reader().readByte();
					actionGift.action2 = msg.reader().readShort();
					// The type read from the payload is overwritten with 0 before the gift is
					// queued.
					actionGift.type = 0;
					TopIdolManager.addActionGift(actionGift);
				}
				else if (task == 3)
				{
					int id29 = msg.reader().readInt();
					string content2 = msg.reader().readUTF();
					short head = msg.reader().readShort();
					string name3 = msg.reader().readUTF();
					MyScreen.onChatPublic(id29, content2, name3, head);
				}
				else if (task == 4)
				{
					int id30 = msg.reader().readInt();
					bool isIdolTop = msg.reader().readBool();
					TopIdolManager.setMainCharInfo(id30, isIdolTop);
				}
				else if (task == 5)
				{
					// Task 5 uses type 10 and a different order: the user fields come first, and
					// the idol id and the three positions come last.
					ActionGiftInfo actionGift = new ActionGiftInfo();
					actionGift.type = 10;
					actionGift.IDuser = msg.reader().readInt();
					actionGift.name = msg.reader().readUTF();
					actionGift.gender = msg.reader().readByte();
					actionGift.typeMove = msg.reader().readByte();
					int size6 = msg.reader().readByte();
					actionGift.listPart = new MyVector();
					for (int m = 0; m < size6; m++)
					{
						actionGift.listPart.addElement(msg.reader().readShort());
					}
					actionGift.IDclan = msg.reader().readShort();
					actionGift.IDImgclan = msg.reader().readShort();
					actionGift.IDImgRank = msg.reader().readShort();
					actionGift.IDImgring = msg.reader().readShort();
					actionGift.IDImgVip = msg.reader().readShort();
					actionGift.nameColor = msg.reader().readInt();
					actionGift.chatColor = msg.reader().readInt();
					actionGift.IDidol = msg.reader().readInt();
					actionGift.posStart = new Vector3(msg.reader().readShort(), msg.reader().readShort(), msg.reader().readShort());
					actionGift.posAction = new Vector3(msg.reader().readShort(), msg.reader().readShort(), msg.reader().readShort());
					actionGift.posEnd = new Vector3(msg.reader().readShort(), msg.reader().readShort(), msg.reader().readShort());
					TopIdolManager.addActionGift(actionGift);
				}
				return;
			}
			case -83:
			{
				sbyte task2 = msg.reader().readByte();
				// Task 1 carries one dynamic texture; task 2 carries a byte count of captcha
				// images, each with a type, an id and a blob.
				if (task2 == 1)
				{
					short id27 = msg.reader().readShort();
					short image2 = msg.reader().readShort();
					int sizeData3 = msg.reader().readInt();
					sbyte[] data2 = newData(msg, sizeData3);
					msg.reader().read(ref data2);
					GameData.onTextureDynamic(id27, image2, ArrayCast.cast(data2));
					break;
				}
				if (task2 != 2)
				{
					break;
				}
				sbyte sizeData2 = msg.reader().readByte();
				for (int i = 0; i < sizeData2; i++)
				{
					sbyte typeCaptcha = msg.reader().readByte();
					sbyte id26 = msg.reader().readByte();
					int sizeData = msg.reader().readInt();
					sbyte[] data = newData(msg, sizeData);
					msg.reader().read(ref data);
					GameData.onImgCapcha(typeCaptcha, id26, ArrayCast.cast(data));
				}
				break;
			}
			case -86:
			{
				sbyte task = msg.reader().readByte();
				Out.Log("ON LIMIT_TIME " + task);
				// Task 0 stores the play-time limit settings.
				if (task == 0)
				{
					MyTT.checkTimePlay = msg.reader().readBool();
					MyTT.timePlayMax = msg.reader().readShort();
					MyTT.textLimitTime = msg.reader().readUTF();
				}
				if (task == 1)
				{
					bool isOutGame = msg.reader().readBool();
					// When the flag is set, the session is closed before the text is read; a
					// non-empty text is still shown afterwards.
					if (isOutGame)
					{
						Session_ME.gI().close();
					}
					string text = msg.reader().readUTF();
					if (text != string.Empty)
					{
						InfoPopup.startOK(text);
					}
				}
				// Task 2 wipes all RMS storage, and task 3 deletes only the named key.
				if (task == 2)
				{
					Out.Log("ON LIMIT_TIME RMS deleteAll");
					RMS.deleteAll();
				}
				if (task == 3)
				{
					string keyName = msg.reader().readUTF();
					RMS.deleteKey(keyName);
					Out.Log("ON LIMIT_TIME RMS deleteKey " + keyName);
				}
				if (task == 10)
				{
					// Task 10 stores the three links with surrounding whitespace trimmed.
					SettingPopup.homePageUrl = msg.reader().readUTF().Trim();
					SettingPopup.fanpageUrl = msg.reader().readUTF().Trim();
					SettingPopup.forumUrl = msg.reader().readUTF().Trim();
					Out.Log("ON LIMIT_TIME homepage " + SettingPopup.homePageUrl);
					Out.Log("ON LIMIT_TIME fanpage " + SettingPopup.fanpageUrl);
					Out.Log("ON LIMIT_TIME forum " + SettingPopup.forumUrl);
				}
				return;
			}
			case -87:
			{
				sbyte type20 = msg.reader().readByte();
				Out.printLine2("CUSTOM_MENNU: " + type20);
				// Server-defined popups. Type 1 is a form of selectors, 2 a table, 3 a two-button
				// dialog and 4 an item dialog; other types read nothing more.
				if (type20 == 1)
				{
					short IDrequest = msg.reader().readShort();
					string title3 = msg.reader().readUTF();
					sbyte size24 = msg.reader().readByte();
					sbyte[] typeSelect = new sbyte[size24];
					sbyte[] typeValue = new sbyte[size24];
					int[] minValue = new int[size24];
					short[] idImg = new short[size24];
					sbyte[] type21 = new sbyte[size24];
					string[] nameSelect = new string[size24];
					Image[] texture = new Image[size24];
					sbyte[] typeInput2 = new sbyte[size24];
					for (int i = 0; i < size24; i++)
					{
						typeSelect[i] = msg.reader().readByte();
						typeValue[i] = msg.reader().readByte();
						// Selector kind 0 is an input with a minimum value, an input type and a
						// label. Kind 1 is an image given either as an id (type 0) or as an inline
						// blob (type 1).
						if (typeSelect[i] == 0)
						{
							minValue[i] = msg.reader().readInt();
							typeInput2[i] = msg.reader().readByte();
							nameSelect[i] = msg.reader().readUTF();
						}
						else if (typeSelect[i] == 1)
						{
							type21[i] = msg.reader().readByte();
							if (type21[i] == 0)
							{
								idImg[i] = msg.reader().readShort();
							}
							else if (type21[i] == 1)
							{
								int sizeData2 = msg.reader().readInt();
								// A blob length of 0 or less leaves that texture slot null.
								if (sizeData2 > 0)
								{
									sbyte[] data4 = newData(msg, sizeData2);
									msg.reader().read(ref data4);
									texture[i] = Image.createImage(ArrayCast.cast(data4));
								}
							}
						}
					}
					sbyte sizeTextInput = msg.reader().readByte();
					string[] textInput = new string[sizeTextInput];
					for (int i = 0; i < sizeTextInput; i++)
					{
						textInput[i] = msg.reader().readUTF();
					}
					CustomInfoTabPopup.gI().start(1, IDrequest, title3, typeSelect, typeValue, minValue, typeInput2, nameSelect, idImg, type21, texture, textInput);
				}
				else if (type20 == 2)
				{
					short IDrequest = msg.reader().readShort();
					string title = msg.reader().readUTF();
					string des3 = msg.reader().readUTF();
					sbyte sizeCol = msg.reader().readByte();
					// Each column is marked once: 0 for text, anything else for an image id. Every
					// row then holds one field per column in that form.
					sbyte[] isString = new sbyte[sizeCol];
					for (int im = 0; im < sizeCol; im++)
					{
						isString[im] = msg.reader().readByte();
					}
					short sizeRow = msg.reader().readShort();
					CustomListInfo[] list = new CustomListInfo[sizeRow];
					for (int l = 0; l < sizeRow; l++)
					{
						list[l] = new CustomListInfo();
						// Both arrays are allocated for every row, but each column fills only the
						// one its marker selects.
						list[l].text = new string[sizeCol];
						list[l].idImg = new short[sizeCol];
						for (int k = 0; k < sizeCol; k++)
						{
							if (isString[k] == 0)
							{
								list[l].text[k] = msg.reader().readUTF();
							}
							else
							{
								list[l].idImg[k] = msg.reader().readShort();
							}
						}
					}
					sbyte sizeTextInput2 = msg.reader().readByte();
					string[] textInput2 = new string[sizeTextInput2];
					for (int j = 0; j < sizeTextInput2; j++)
					{
						textInput2[j] = msg.reader().readUTF();
					}
					bool isAbleClose = msg.reader().readBool();
					bool isPlayerSelectRow = msg.reader().readBool();
					Out.printLine2("isAbleClose: " + isAbleClose + "   " + isPlayerSelectRow);
					CustomInfoTabPopup.gI().start(2, IDrequest, title, des3, isString, list, textInput2, isAbleClose, isPlayerSelectRow);
				}
				else if (type20 == 3)
				{
					short IDrequest = msg.reader().readShort();
					string title = msg.reader().readUTF();
					string des3 = msg.reader().readUTF();
					short idImgButton1 = msg.reader().readShort();
					short idImgButton2 = msg.reader().readShort();
					sbyte sizeTextInput = msg.reader().readByte();
					string[] textInput = new string[sizeTextInput];
					for (int l = 0; l < sizeTextInput; l++)
					{
						textInput[l] = msg.reader().readUTF();
					}
					// The two image ids for the buttons come before the text list.
					CustomInfoTabPopup.gI().start(3, IDrequest, title, des3, textInput, idImgButton1, idImgButton2);
				}
				else
				{
					if (type20 != 4)
					{
						break;
					}
					short IDrequest = msg.reader().readShort();
					string title = msg.reader().readUTF();
					string des3 = msg.reader().readUTF();
					sbyte sizeText = msg.reader().readByte();
					string[] textInput = new string[sizeText];
					for (int j = 0; j < sizeText; j++)
					{
						textInput[j] = msg.reader().readUTF();
					}
					// Price, item count and the button's type and id come before the item images.
					int price = msg.reader().readInt();
					short numbItem = msg.reader().readShort();
					sbyte typeButton = msg.reader().readByte();
					short idButton = msg.reader().readShort();
					Image[] imgArr = null;
					string[] utf = null;
					sbyte sizeItem = msg.reader().readByte();
					Out.Log("CUSTOM  POPUP ITEM " + sizeItem);
					if (sizeItem > 0)
					{
						imgArr = new Image[sizeItem];
						utf = new string[sizeItem];
						for (int k = 0; k < sizeItem; k++)
						{
							sbyte typeImg = msg.reader().readByte();
							short idImg = msg.reader().readShort();
							utf[k] = msg.reader().readUTF();
							byte[] data3 = null;
							// Image type 1 reads texture-par data and type 2 reads house icon
							// data. When the data is missing, its version entry is removed with
							// removeVersionMissingBundle.
							if (typeImg == 1)
							{
								data3 = Canvas.gamedata.getDataTexturePar(idImg);
								if (data3 == null)
								{
									Canvas.gamedata.removeVersionMissingBundle(DownloadData.TYPE_TEX_PAR, idImg + string.Empty);
								}
							}
							else if (typeImg == 2)
							{
								data3 = Canvas.gamedata.getDataIconHouse(idImg);
								if (data3 == null)
								{
									Canvas.gamedata.removeVersionMissingBundle(DownloadData.TYPE_HOUSE_ICON, idImg + string.Empty);
								}
							}
							if (data3 != null)
							{
								imgArr[k] = Image.createImage(data3);
							}
							else
							{
								// Missing image data gives an empty Image, so every slot holds an
								// object.
								imgArr[k] = new Image();
							}
						}
					}
					CustomInfoTabPopup.gI().startITEM(IDrequest, title, des3, textInput, price, numbItem, typeButton, idButton, imgArr, utf);
				}
				return;
			}
			case -47:
			{
				sbyte task = msg.reader().readByte();
				Out.Log("LOCATION: " + task);
				// Location packet. Tasks 0 to 3 report or check the device location, 10 opens the
				// compass with items, 11 updates items and 12 closes it.
				if (task == 0)
				{
					GlobalService.gI().sendLocationStatus();
				}
				else if (task == 1)
				{
					LocationSV.startGetLocationAgain();
				}
				else if (task == 2)
				{
					LocationSV.checkMockLocation();
				}
				else if (task == 3)
				{
					LocationSV.removeMockLocation();
				}
				else if (task == 10)
				{
					short idNPC5 = msg.reader().readShort();
					sbyte angle4 = msg.reader().readByte();
					string textNPC = msg.reader().readUTF();
					string textName = msg.reader().readUTF();
					bool ableClose = msg.reader().readBool();
					short delay = msg.reader().readShort();
					short moveZoom = msg.reader().readShort();
					// Every existing location item is deleted and the list emptied before the new
					// set is read.
					for (int i = 0; i < CompassScr.listLocationItem.size(); i++)
					{
						LocationItem oldItem = (LocationItem)CompassScr.listLocationItem.elementAt(i);
						oldItem.delete();
					}
					CompassScr.listLocationItem.removeAllElements();
					sbyte size2 = msg.reader().readByte();
					for (sbyte j = 0; j < size2; j++)
					{
						LocationItem item = new LocationItem();
						item.IDitem = msg.reader().readInt();
						item.typeItem = msg.reader().readByte();
						item.IDimg = msg.reader().readShort();
						item.nameItem = msg.reader().readUTF();
						// Latitude and longitude are sent as strings and parsed with
						// InvariantCulture, so "10.5" parses the same on every device locale. Text
						// that does not parse throws into the catch.
						item.latitude = float.Parse(msg.reader().readUTF(), CultureInfo.InvariantCulture);
						item.longtitude = float.Parse(msg.reader().readUTF(), CultureInfo.InvariantCulture);
						CompassScr.listLocationItem.addElement(item);
					}
					CompassScr.gI().Open(idNPC5, angle4, textNPC, textName, ableClose, delay, moveZoom);
				}
				else if (task == 11)
				{
					sbyte size = msg.reader().readByte();
					for (int i = 0; i < size; i++)
					{
						int id = msg.reader().readInt();
						// Each item id is matched against the list. A match is updated in place;
						// an unmatched id creates a new item. Both paths read the same five
						// fields.
						bool check = false;
						for (int j = 0; j < CompassScr.listLocationItem.size(); j++)
						{
							LocationItem item = (LocationItem)CompassScr.listLocationItem.elementAt(j);
							if (item.IDitem == id)
							{
								check = true;
								item.typeItem = msg.reader().readByte();
								item.IDimg = msg.reader().readShort();
								item.nameItem = msg.reader().readUTF();
								item.latitude = float.Parse(msg.reader().readUTF(), CultureInfo.InvariantCulture);
								item.longtitude = float.Parse(msg.reader().readUTF(), CultureInfo.InvariantCulture);
								// A type of -1 deletes the item and removes it from the list; the
								// loop breaks right after, so the removal does not skip an entry.
								// The compass selection is reset to 0 when it pointed at this
								// item.
								if (item.typeItem == -1)
								{
									item.delete();
									CompassScr.listLocationItem.removeElementAt(j);
									if (CompassScr.gI().curLocationItem == id)
									{
										CompassScr.gI().curLocationItem = 0;
									}
								}
								else
								{
									item.loadItem();
								}
								break;
							}
						}
						if (!check)
						{
							LocationItem newItem = new LocationItem();
							newItem.IDitem = id;
							newItem.typeItem = msg.reader().readByte();
							newItem.IDimg = msg.reader().readShort();
							newItem.nameItem = msg.reader().readUTF();
							newItem.latitude = float.Parse(msg.reader().readUTF(), CultureInfo.InvariantCulture);
							newItem.longtitude = float.Parse(msg.reader().readUTF(), CultureInfo.InvariantCulture);
							newItem.loadItem();
							CompassScr.listLocationItem.addElement(newItem);
						}
					}
				}
				else if (task == 12)
				{
					string textClose = msg.reader().readUTF();
					sbyte locationBack = msg.reader().readByte();
					// The compass closes only when locationBack is 0; a non-empty close text is
					// then shown as a quick message.
					if (locationBack == 0)
					{
						if (Canvas.currentScreen == CompassScr.me)
						{
							CompassScr.gI().close();
						}
						if (textClose != string.Empty)
						{
							MyScreen.addQuickMsg(textClose);
						}
					}
				}
				return;
			}
			case -89:
			{
				sbyte idSS2 = msg.reader().readByte();
				Out.Log("ON PET: " + idSS2);
				switch (idSS2)
				{
				// Sub-command 0 stores the pet counts and distance settings and replaces the main
				// character's pet items.
				case 0:
				{
					PetManager.countPetHome = msg.reader().readByte();
					PetManager.countPetUse = msg.reader().readByte();
					PetManager.distanceFollow = msg.reader().readByte();
					PetManager.distanceStop = msg.reader().readByte();
					PetManager.distanceInteract = msg.reader().readByte();
					PetManager.listItemMainChar.removeAllElements();
					short numKinds = msg.reader().readShort();
					for (short j = 0; j < numKinds; j++)
					{
						PetItem item = new PetItem();
						item.ID = msg.reader().readShort();
						item.IDinfo = msg.reader().readShort();
						item.count = msg.reader().readShort();
						item.timeExp = msg.reader().readUTF();
						PetManager.listItemMainChar.addElement(item);
						Out.Log("PET item " + item.ID + " " + item.IDinfo + " " + item.count + " " + item.timeExp);
					}
					break;
				}
				// Sub-command 1 sends every pet of one player. The local player's pets are hidden
				// and other players' pets are deleted before the list is applied.
				case 1:
				{
					int id25 = msg.reader().readInt();
					if (id25 == Canvas.avatar.ID)
					{
						PetManager.hidePet(id25);
					}
					else
					{
						PetManager.deletePet(id25);
					}
					int numPet = msg.reader().readShort();
					short idPetUse = 0;
					// With zero pets the case returns, so deleteOldPet and setMainPet do not run.
					if (numPet == 0)
					{
						return;
					}
					short[] listPetPlayerUp = new short[numPet];
					for (int i = 0; i < numPet; i++)
					{
						short idP = msg.reader().readShort();
						listPetPlayerUp[i] = idP;
						// Known pets have their data cleared with deleteData and are reused;
						// unknown ones are created and added.
						Pet pet = PetManager.getPet(id25, idP);
						if (pet == null)
						{
							pet = new Pet();
							pet.ID = idP;
							pet.IDPlayer = id25;
							PetManager.AddPet(pet);
						}
						else
						{
							pet.deleteData();
						}
						pet.IDPlayer = id25;
						pet.IDinfo = msg.reader().readShort();
						pet.name = msg.reader().readUTF();
						pet.IDtexture = msg.reader().readShort();
						pet.IDParticle = msg.reader().readShort();
						// Size and speed are bytes divided by 20, so 40 gives 2.0.
						pet.size = msg.reader().readByte() / 20f;
						pet.v = msg.reader().readByte() / 20f;
						pet.typeMove = msg.reader().readByte();
						pet.ACT_STAND = msg.reader().readShort();
						pet.ACT_MOVE = msg.reader().readShort();
						pet.isUse = msg.reader().readBool();
						pet.position = new Vector3(msg.reader().readShort(), msg.reader().readShort(), msg.reader().readShort());
						// The first pet marked in use becomes the main pet unless the trailing id
						// is non-zero.
						if (pet.isUse && idPetUse == 0)
						{
							idPetUse = idP;
						}
						Out.Log("Pet " + id25 + " " + idP + " " + pet.v);
					}
					// Pets of this player that are not in this packet are removed.
					PetManager.deleteOldPet(id25, listPetPlayerUp);
					short idPetMain4 = msg.reader().readShort();
					if (idPetMain4 != 0)
					{
						idPetUse = idPetMain4;
					}
					PetManager.setMainPet(id25, idPetUse);
					break;
				}
				// Sub-command 2 replaces pet idPetOld with the pet just sent. The old pet is
				// hidden for the local player and deleted for others.
				case 2:
				{
					int id23 = msg.reader().readInt();
					short idPet8 = msg.reader().readShort();
					Pet pet2 = PetManager.getPet(id23, idPet8);
					if (pet2 == null)
					{
						pet2 = new Pet();
						pet2.ID = idPet8;
						pet2.IDPlayer = id23;
						PetManager.AddPet(pet2);
					}
					else
					{
						pet2.deleteData();
					}
					pet2.IDPlayer = id23;
					pet2.IDinfo = msg.reader().readShort();
					pet2.name = msg.reader().readUTF();
					pet2.IDtexture = msg.reader().readShort();
					pet2.IDParticle = msg.reader().readShort();
					pet2.size = msg.reader().readByte() / 20f;
					pet2.v = msg.reader().readByte() / 20f;
					pet2.typeMove = msg.reader().readByte();
					pet2.ACT_STAND = msg.reader().readShort();
					pet2.ACT_MOVE = msg.reader().readShort();
					pet2.isUse = msg.reader().readBool();
					pet2.position = new Vector3(msg.reader().readShort(), msg.reader().readShort(), msg.reader().readShort());
					short idPetOld = msg.reader().readShort();
					if (id23 == Canvas.avatar.ID)
					{
						PetManager.showHidePet(id23, idPetOld, byDynamic: false);
					}
					else
					{
						PetManager.deletePet(id23, idPetOld);
					}
					// When the replaced pet was the owner's main pet, the new pet becomes the main
					// pet and is marked in use.
					if (id23 == Canvas.avatar.ID && Canvas.avatar.IDmainPet == idPetOld)
					{
						Canvas.avatar.IDmainPet = idPet8;
						pet2.isUse = true;
					}
					else
					{
						Avatar ava2 = Load.getAvatar(id23);
						if (ava2 != null && ava2.IDmainPet == idPetOld)
						{
							ava2.IDmainPet = idPet8;
							pet2.isUse = true;
						}
					}
					break;
				}
				case 3:
				{
					int id19 = msg.reader().readInt();
					short idPet5 = msg.reader().readShort();
					Pet pet = PetManager.getPet(id19, idPet5);
					// The info strings are read only when the pet exists. Its info box opens only
					// when the pet's info entry is found.
					if (pet != null)
					{
						pet.listInfo.removeAllElements();
						sbyte sizeS2 = msg.reader().readByte();
						for (int x = 0; x < sizeS2; x++)
						{
							pet.listInfo.addElement(msg.reader().readUTF());
						}
						PetInfo pInfo = PetManager.getPetInfo(pet.IDinfo);
						if (pInfo != null)
						{
							InfoItemPopup.gI().startBoxItemInfoPet(pet.name, pInfo.image(), 0, pet.listInfo);
						}
					}
					break;
				}
				case 5:
				{
					int id17 = msg.reader().readInt();
					short idPet4 = msg.reader().readShort();
					Pet pet = PetManager.getPet(id17, idPet4);
					if (pet != null)
					{
						float size21 = msg.reader().readByte() / 20f;
						// The model is rescaled only when the size changes and the model exists.
						if (pet.size != size21)
						{
							if (pet.modelObj != null)
							{
								pet.modelObj.transform.localScale = new Vector3(size21, size21, size21);
							}
							pet.size = size21;
						}
						pet.v = msg.reader().readByte() / 20f;
						pet.typeMove = msg.reader().readByte();
						// When the pet is in its stand or move action, curAction is reset to -1
						// before those two action ids are replaced.
						if (pet.action == pet.ACT_STAND || pet.action == pet.ACT_MOVE)
						{
							pet.curAction = -1;
						}
						pet.ACT_STAND = msg.reader().readShort();
						pet.ACT_MOVE = msg.reader().readShort();
					}
					break;
				}
				case 6:
				{
					sbyte typeP = msg.reader().readByte();
					// Types 21 and 22 act on all pets and read nothing more: 21 sets stopUpdatePet
					// and shows all models, 22 clears it and hides them.
					if (typeP == 21)
					{
						PetManager.stopUpdatePet = true;
						PetManager.showHideAllModelPet(hide: false);
						break;
					}
					if (typeP == 22)
					{
						PetManager.stopUpdatePet = false;
						PetManager.showHideAllModelPet(hide: true);
						break;
					}
					int idPlayer11 = msg.reader().readInt();
					short idPet2 = msg.reader().readShort();
					// Types 11 and 12 show or hide all of a player's pets, while 1 and 2 act on
					// the one pet named by idPet2.
					switch (typeP)
					{
					case 11:
						PetManager.showHideModelPet(idPlayer11, hide: false);
						break;
					case 12:
						PetManager.showHideModelPet(idPlayer11, hide: true);
						break;
					case 1:
						PetManager.showHideModelPet(idPlayer11, hide: false, idPet2);
						break;
					case 2:
						PetManager.showHideModelPet(idPlayer11, hide: true, idPet2);
						break;
					}
					break;
				}
				case 7:
				{
					int idPlayer9 = msg.reader().readInt();
					sbyte numP = msg.reader().readByte();
					// Every pet of the player is hidden before the listed pets are marked in use,
					// and then the main pet is set.
					PetManager.hidePet(idPlayer9);
					for (sbyte i = 0; i < numP; i++)
					{
						short idPet6 = msg.reader().readShort();
						Pet pet5 = PetManager.getPet(idPlayer9, idPet6);
						if (pet5 != null)
						{
							pet5.isUse = true;
						}
					}
					short idPetMain3 = msg.reader().readShort();
					PetManager.setMainPet(idPlayer9, idPetMain3);
					break;
				}
				case 8:
				{
					int id18 = msg.reader().readInt();
					short idPet3 = msg.reader().readShort();
					PetManager.deletePet(id18, idPet3);
					break;
				}
				case 10:
				{
					int idPlayer6 = msg.reader().readInt();
					short idPet7 = msg.reader().readShort();
					short actionP = msg.reader().readShort();
					short action7 = msg.reader().readShort();
					Vector3 position3 = new Vector3(msg.reader().readShort(), msg.reader().readShort(), msg.reader().readShort());
					int idDynamic2 = msg.reader().readInt();
					short idIteract = msg.reader().readShort();
					PetManager.doActionPet(idPlayer6, idPet7, actionP, action7, position3, idDynamic2, idIteract);
					break;
				}
				case 11:
				{
					int idPlayer5 = msg.reader().readInt();
					short idPet4 = msg.reader().readShort();
					short actionP = msg.reader().readShort();
					short action3 = msg.reader().readShort();
					Vector3 position = new Vector3(msg.reader().readShort(), msg.reader().readShort(), msg.reader().readShort());
					int idDynamic = msg.reader().readInt();
					short idIteract = msg.reader().readShort();
					PetManager.onSetActionPet(idPlayer5, idPet4, actionP, action3, position, idDynamic, idIteract);
					break;
				}
				case 12:
				{
					int idPlayer8 = msg.reader().readInt();
					short idPet2 = msg.reader().readShort();
					int idCharInteract = msg.reader().readInt();
					short idPetInteract = msg.reader().readShort();
					PetManager.clearInteract(idPlayer8, idPet2, idCharInteract, idPetInteract);
					break;
				}
				case 13:
				{
					int idPlayer7 = msg.reader().readInt();
					short idPet2 = msg.reader().readShort();
					Pet pet4 = PetManager.getPet(idPlayer7, idPet2);
					// The move fields are read only when the pet exists; nothing follows them in
					// the packet.
					if (pet4 != null)
					{
						sbyte typeMoveP = msg.reader().readByte();
						short action6 = msg.reader().readShort();
						Vector3 p = new Vector3(msg.reader().readShort(), msg.reader().readShort(), msg.reader().readShort());
						pet4.onMove(typeMoveP, action6, p);
					}
					break;
				}
				case 14:
				{
					int idPlayer = msg.reader().readInt();
					short idPet2 = msg.reader().readShort();
					sbyte type8 = msg.reader().readByte();
					short timeStop = msg.reader().readShort();
					short timeIteract = msg.reader().readShort();
					int idDynamic3 = msg.reader().readInt();
					PetManager.onFollowChar(idPlayer, idPet2, type8, timeStop, timeIteract, idDynamic3);
					break;
				}
				case 15:
				{
					int idPlayer3 = msg.reader().readInt();
					short idPet2 = msg.reader().readShort();
					sbyte type7 = msg.reader().readByte();
					short timeStop = msg.reader().readShort();
					short timeIteract = msg.reader().readShort();
					int idPlayerFollow = msg.reader().readInt();
					short idPetFollow = msg.reader().readShort();
					PetManager.onFollowPet(idPlayer3, idPet2, type7, timeStop, timeIteract, idPlayerFollow, idPetFollow);
					break;
				}
				case 16:
				{
					int idPlayer2 = msg.reader().readInt();
					short idPet2 = msg.reader().readShort();
					int idCharInteract = msg.reader().readInt();
					short idPetInteract = msg.reader().readShort();
					PetManager.clearFollow(idPlayer2, idPet2, idCharInteract, idPetInteract);
					break;
				}
				case 17:
				{
					int idPlayer12 = msg.reader().readInt();
					short idPet2 = msg.reader().readShort();
					short type3 = msg.reader().readShort();
					short idAction = msg.reader().readShort();
					Vector3 pos = new Vector3(msg.reader().readShort(), msg.reader().readShort(), msg.reader().readShort());
					PetManager.onActionPet(idPlayer12, idPet2, type3, idAction, pos);
					break;
				}
				case 20:
				{
					short idItem2 = msg.reader().readShort();
					short count = msg.reader().readShort();
					short idPet = msg.reader().readShort();
					string timeExp = msg.reader().readUTF();
					PetManager.updateItemMainChar(idItem2, count, idPet, timeExp);
					break;
				}
				case 30:
				{
					// A catch-pet packet that arrives while the webcam screen is already open is
					// dropped unread.
					if (Canvas.currentScreen == WebcamScr.me)
					{
						return;
					}
					Pet pet3 = new Pet();
					int idPlayer4 = msg.reader().readInt();
					pet3.IDinfo = msg.reader().readShort();
					pet3.name = msg.reader().readUTF();
					pet3.IDtexture = msg.reader().readShort();
					pet3.IDParticle = msg.reader().readShort();
					pet3.size = msg.reader().readByte() / 20f;
					pet3.ACT_STAND = msg.reader().readShort();
					short idInteractA = msg.reader().readShort();
					short actionA = msg.reader().readShort();
					Out.Log("CATCH Pet " + idPlayer4 + " " + pet3.IDinfo + " " + pet3.name + " " + idInteractA + " " + actionA + " " + pet3.ACT_STAND);
					WebcamScr.gI().loadWebcamPet(pet3, idPlayer4, idInteractA, actionA);
					break;
				}
				case 31:
				{
					// Catch results are used only while the webcam screen is open.
					if (Canvas.currentScreen != WebcamScr.me)
					{
						return;
					}
					sbyte type = msg.reader().readByte();
					short action = msg.reader().readShort();
					short idPetR = msg.reader().readShort();
					string text = msg.reader().readUTF();
					short timeCG = msg.reader().readShort();
					short timeLook = 0;
					MyVector listActionWaitMsg = new MyVector();
					// Only type 1 carries the look time and the list of wait messages; other types
					// pass 0 and an empty list.
					if (type == 1)
					{
						timeLook = msg.reader().readShort();
						sbyte size17 = msg.reader().readByte();
						for (sbyte i = 0; i < size17; i++)
						{
							listActionWaitMsg.addElement(msg.reader().readUTF());
						}
					}
					WebcamScr.gI().onCatchPet(type, action, idPetR, text, timeCG, timeLook, listActionWaitMsg);
					break;
				}
				}
				return;
			}
			case -90:
			{
				sbyte task = msg.reader().readByte();
				Out.Log("-------- ON PET_ARENA " + task);
				// Every racing packet is dropped while a race is running on the racing screen.
				if (Canvas.currentScreen == PetRacingScr.gI() && PetRacingScr.isStart)
				{
					break;
				}
				switch (task)
				{
				case 1:
				{
					sbyte numPet = msg.reader().readByte();
					PetRacingScr.gI().timeCountdown = msg.reader().readShort();
					Out.Log("ON PET_ARENA " + task + " " + numPet);
					// numPet 0 or 4 reloads all race data (0 also opens the screen), 1 shows the
					// countdown text, and 2 only opens the screen.
					if (numPet == 0 || numPet == 4)
					{
						PetRacingScr.gI().clearInfo();
						PetRacingScr.gI().listPetInfo.removeAllElements();
						PetRacingScr.gI().listMoneyBet.removeAllElements();
						PetRacingScr.gI().IDracing = msg.reader().readShort();
						sbyte sizePet = msg.reader().readByte();
						for (int i = 0; i < sizePet; i++)
						{
							PetRacingInfo pet = new PetRacingInfo();
							pet.IDplayer = msg.reader().readInt();
							pet.IDpet = msg.reader().readShort();
							pet.IDinfo = msg.reader().readShort();
							pet.name = msg.reader().readUTF();
							pet.IDtexture = msg.reader().readShort();
							pet.IDParticle = msg.reader().readShort();
							pet.size = msg.reader().readByte() / 20f;
							pet.Thang = msg.reader().readByte();
							pet.TyLe = msg.reader().readByte();
							pet.PhongDo = msg.reader().readByte();
							pet.SucKhoe = msg.reader().readByte();
							pet.moneyBet = msg.reader().readInt();
							// The first four info lines are built from the win, rate, PhongDo and
							// SucKhoe bytes; any extra lines from the server follow them.
							pet.listInfo.addElement(MyTT.Win + " : " + pet.Thang + "%");
							pet.listInfo.addElement(MyTT.TyLe + " : X" + pet.TyLe);
							pet.listInfo.addElement(MyTT.PhongDo + " : " + pet.PhongDo + "%");
							pet.listInfo.addElement(MyTT.Suckhoe + " : " + pet.SucKhoe + "%");
							sbyte sizeInfo = msg.reader().readByte();
							for (sbyte k = 0; k < sizeInfo; k++)
							{
								string info = msg.reader().readUTF();
								pet.listInfo.addElement(info);
							}
							PetRacingScr.gI().listPetInfo.addElement(pet);
						}
						PetRacingScr.gI().TypeMoney = msg.reader().readByte();
						sbyte sizeMoneyBet = msg.reader().readByte();
						for (int i = 0; i < sizeMoneyBet; i++)
						{
							int dataMoney = msg.reader().readInt();
							PetRacingScr.gI().listMoneyBet.addElement(dataMoney);
						}
						if (numPet == 0)
						{
							PetRacingScr.gI().show();
						}
					}
					if (numPet == 1)
					{
						InfoPopup.startOK(MyTT.VanDuaTiepTheoSeDienRa + PetRacingScr.gI().timeCountdown + "s.");
					}
					if (numPet == 2)
					{
						PetRacingScr.gI().show();
					}
					return;
				}
				case 2:
				{
					short IDpet3 = msg.reader().readShort();
					int money2 = msg.reader().readInt();
					PetRacingScr.gI().onChangeMoneyBet(IDpet3, money2);
					return;
				}
				case 3:
				{
					// The race script rebuilds each pet's positions and steps. Positions use x and
					// z only, with y set to 0.
					PetRacingScr.gI().clearInfo();
					int sizePetR = msg.reader().readByte();
					Out.Log("sizePetR " + sizePetR);
					for (int i = 0; i < sizePetR; i++)
					{
						short IDpet4 = msg.reader().readShort();
						Vector3 posRepair = new Vector3(msg.reader().readShort(), 0f, msg.reader().readShort());
						Vector3 posStart = new Vector3(msg.reader().readShort(), 0f, msg.reader().readShort());
						Vector3 posFinish = new Vector3(msg.reader().readShort(), 0f, msg.reader().readShort());
						// Speeds are shorts divided by 100 and step times are bytes divided by 20,
						// so 250 gives 2.5 and 10 gives 0.5 seconds.
						float vStart = msg.reader().readShort() / 100f;
						PetRacingInfo pet2 = PetRacingScr.gI().getPetRacingInfo(IDpet4);
						if (pet2 != null)
						{
							pet2.listScriptInfo.removeAllElements();
							pet2.posRepair = posRepair;
							pet2.posStart = posStart;
							pet2.posEnd = posFinish;
							pet2.vStart = vStart;
						}
						// Script steps are read even for pets not in the racing list, which keeps
						// the later fields aligned.
						sbyte sizeScript = msg.reader().readByte();
						for (int j = 0; j < sizeScript; j++)
						{
							scriptRacing script2 = new scriptRacing();
							script2.IDpet = IDpet4;
							script2.v = msg.reader().readShort() / 100f;
							script2.action = msg.reader().readShort();
							script2.timeAction = msg.reader().readByte() / 20f;
							script2.IDparticle = msg.reader().readShort();
							script2.posStart = new Vector3(msg.reader().readShort(), 0f, msg.reader().readShort());
							script2.vCurse = msg.reader().readShort();
							if (pet2 != null)
							{
								pet2.listScriptInfo.addElement(script2);
							}
						}
					}
					// After every pet come the camera position, the winner, its action and
					// particle, the info position, then the four money ints and the money type;
					// the race then starts.
					PetRacingScr.gI().posCamera = new Vector3(msg.reader().readShort(), 0f, msg.reader().readShort());
					PetRacingScr.gI().PetWin = msg.reader().readShort();
					PetRacingScr.gI().actionWin = msg.reader().readShort();
					PetRacingScr.gI().IDparticleWin = msg.reader().readShort();
					PetRacingScr.gI().posShowInfo = new Vector3(msg.reader().readShort(), msg.reader().readShort(), msg.reader().readShort());
					Out.Log("PetWin " + PetRacingScr.gI().PetWin + " " + PetRacingScr.gI().actionWin + " " + PetRacingScr.gI().IDparticleWin + " " + PetRacingScr.gI().posShowInfo);
					PetRacingScr.gI().TienCuoc = msg.reader().readInt();
					PetRacingScr.gI().TienThang = msg.reader().readInt();
					PetRacingScr.gI().TienThue = msg.reader().readInt();
					PetRacingScr.gI().TienNhanDuoc = msg.reader().readInt();
					PetRacingScr.gI().TypeMoney = msg.reader().readByte();
					PetRacingScr.gI().startRacing();
					return;
				}
				case 4:
				{
					PetRacingScr.gI().nameTopPet = msg.reader().readUTF();
					// The top list is replaced by the strings from this packet and then shown.
					PetRacingScr.gI().listTopPet.removeAllElements();
					sbyte size18 = msg.reader().readByte();
					for (int i = 0; i < size18; i++)
					{
						string topEntry = msg.reader().readUTF();
						PetRacingScr.gI().listTopPet.addElement(topEntry);
					}
					PetRacingScr.gI().showListTop();
					return;
				}
				}
				break;
			}
			default:
				// Commands with no case here go to the mini-game handler, which receives the
				// message with none of its payload read.
				if (miniGameMessageHandler != null)
				{
					miniGameMessageHandler.onMessage(msg);
				}
				break;
			}
		}
		catch (Exception ex)
		{
			// The exception ends this packet. State set before it stays set; for example, a -2
			// packet that ends after the money ints leaves a new Canvas.avatar without a body.
			Out.logError(ex);
		}
	}

	/// <summary>
	/// Allocates a buffer for a declared blob length after checking it against the bytes left. A
	/// negative length or one larger than what remains throws ArgumentOutOfRangeException, which
	/// onMessage catches. With 10 bytes left, 12 throws and 0 returns an empty array.
	/// </summary>
	private static sbyte[] newData(Message msg, int size)
	{
		if (size < 0 || size > msg.reader().available())
		{
			throw new ArgumentOutOfRangeException("size");
		}
		return new sbyte[size];
	}
}
