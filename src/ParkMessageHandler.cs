/*
 * Decodes park, dance-room, friend, gift and wedding messages from the server and hands the
 * decoded values to the screens and popups. Callers share one handler through gI(). onMessage
 * switches on msg.command and reads fields from msg.reader() strictly in wire order. It builds
 * local objects such as Avatar, RoomInfo, DynamicObject and DetailDanceInfo, then calls a screen
 * singleton. Some commands are dropped unless DanceScr or WaitingRoomScr is the current screen.
 * Trailing fields are read only while reader().available() > 0, and any exception during decoding
 * is caught and logged.
 */
using UnityEngine;
using System;

public class ParkMessageHandler : IMiniGameMsgHandler
{
	/// <summary>
	/// Holds one player's result from command 69. When idUser is -1, only idUser and possibly
	/// scoreHeart are filled; every other field stays 0.
	/// </summary>
	public class DetailDanceInfo
	{
		public int idUser;

		public int price;

		public int exp;

		public int xu;

		public int tropy;

		public int scoreHeart;

		public short perfect;

		public short good;

		public short bad;

		public short miss;

		public short combo;

		public sbyte rankReputation;
	}

	/// <summary>
	/// Shared instance, created on the first gI() call and reused after that.
	/// </summary>
	public static ParkMessageHandler me;

	public GlobalLogicHandler globalLogicHandler = new GlobalLogicHandler();

	/// <summary>
	/// Returns me, creating a new handler first when me is null.
	/// </summary>
	public static ParkMessageHandler gI()
	{
		if (me == null)
		{
			me = new ParkMessageHandler();
		}
		return me;
	}

	/// <summary>
	/// Handles one message by its command code. The reader is sequential, so each case must read
	/// fields in the exact order and width the server writes them; a reordered or skipped read
	/// shifts every later field. Codes with no case do nothing.
	/// </summary>
	public void onMessage(Message msg)
	{
		try
		{
			switch (msg.command)
			{
			// Ping is only logged; nothing is read or replied.
			case -54:
			{
				Out.Log("ON SEND_PING");
				return;
			}
			// Join into a park room and board. A boardId of -1 means refusal: only a reason string
			// follows, it is shown in a popup, and the case returns without touching the scene.
			case 50:
			{
				short roomId = msg.reader().readShort();
				short boardId = msg.reader().readShort();
				if (boardId == -1)
				{
					string reason = msg.reader().readUTF();
					InfoPopup.startOK(reason);
					return;
				}
				// The join position arrives as three shorts and is turned into a float Vector3 for
				// onJoin.
				Vector3 posJoin = new Vector3((float)msg.reader().readShort(), (float)msg.reader().readShort(), (float)msg.reader().readShort());
				sbyte numPlayer = msg.reader().readByte();
				Out.Log("---- AVATAR_JOIN_PARK: " + roomId + "   " + boardId + " numPlayer: " + numPlayer + " " + posJoin);
				// The loading popup starts only when the new roomId differs from GameScr's current
				// roomID; a rejoin of the same room skips it.
				if (GameScr.gI().roomID != roomId)
				{
					MsgPopup.startLoading();
				}
				// The local avatar's submenu is replaced before the room's avatar list is rebuilt.
				Canvas.avatar.subMenu = new SubMenuChar();
				MyVector listAvatar = new MyVector();
				// Per avatar record: id, name, part list, position, stand action, direction,
				// gender, clan data, icon ids, then optional name and chat colours.
				for (int i = 0; i < numPlayer; i++)
				{
					Avatar avatar = new Avatar();
					avatar.ID = msg.reader().readInt();
					avatar.name = msg.reader().readUTF();
					sbyte numPart = msg.reader().readByte();
					for (int j = 0; j < numPart; j++)
					{
						SeriPart seriPart = new SeriPart(msg.reader().readShort());
						seriPart.sub_Cmd = 1;
						// Upgrade bytes exist for a part only when SeriPart.ReadParticleUpgrade is
						// set. Reading them otherwise would misalign every later field.
						if (SeriPart.ReadParticleUpgrade)
						{
							int numUpgrade = msg.reader().readByte();
							if (numUpgrade > 0)
							{
								// Slots stay null when a type-0 rock or its part is not found, or
								// when the type is neither 0 nor 1.
								seriPart.particalUpgrade = new ParticalInfo[numUpgrade];
								for (int k = 0; k < numUpgrade; k++)
								{
									// Both bytes are read for each upgrade before any lookup, so a
									// failed lookup still leaves the stream aligned.
									sbyte upgradeType = msg.reader().readByte();
									short upgradeId = msg.reader().readShort();
									// Type 0 is a rock: its id is recorded in listRock and its
									// particle is chosen using the part's zOrder. Type 1 looks up
									// the particle by id directly.
									if (upgradeType == 0)
									{
										materialUpdateInfo materialInfo = GameData.getMaterialUpdateInfo(upgradeId);
										if (materialInfo != null)
										{
											if (seriPart.listRock == null)
											{
												seriPart.listRock = new MyVector();
											}
											seriPart.listRock.addElement(upgradeId);
											ItemPart part = GameData.getPart(seriPart.idPart);
											if (part != null)
											{
												seriPart.particalUpgrade[k] = GameData.getUpdateParticleIBuyRock(upgradeId, part.zOrder);
											}
										}
									}
									else if (upgradeType == 1)
									{
										seriPart.particalUpgrade[k] = GameData.getUpdateParticleInfo(upgradeId);
									}
								}
							}
						}
						avatar.addSeri(seriPart);
					}
					avatar.position = new Vector3((float)msg.reader().readShort(), (float)msg.reader().readShort(), (float)msg.reader().readShort());
					// setMoveStandAction runs first, and only then is action set from
					// STAND_ACTION_CURRENT.
					avatar.setMoveStandAction(msg.reader().readShort());
					avatar.action = avatar.STAND_ACTION_CURRENT;
					avatar.setFirDirect(msg.reader().readShort());
					avatar.gender = msg.reader().readByte();
					avatar.idClan = msg.reader().readShort();
					avatar.idImgClan = msg.reader().readShort();
					// The rank icon short is always read to keep alignment. It is applied only
					// when the avatar has a clan (idClan not -1) and the value is not -1.
					short rankClanIcon = msg.reader().readShort();
					if (avatar.idClan != -1)
					{
						IconPartInfo iconClanInfo = GameData.getIconClanInfo(avatar.idImgClan);
						if (iconClanInfo != null)
						{
							avatar.imgClan = iconClanInfo.image();
						}
						if (rankClanIcon != -1)
						{
							avatar.imgRankClan = ResGame.getImgOnNameChar(rankClanIcon);
						}
					}
					// Ring and VIP icons are set only for positive ids. 0 or negative leaves the
					// image unset.
					short weddingRingIcon = msg.reader().readShort();
					if (weddingRingIcon > 0)
					{
						avatar.imgWeddingRing = ResGame.getImgOnNameChar(weddingRingIcon);
					}
					short vipIcon = msg.reader().readShort();
					if (vipIcon > 0)
					{
						avatar.imgVip = ResGame.getImgOnNameChar(vipIcon);
					}
					// Colours are read only when the reader still has bytes left at this point in
					// the message.
					if (msg.reader().available() > 0)
					{
						avatar.nameColor = msg.reader().readInt();
						avatar.chatColor = msg.reader().readInt();
					}
					listAvatar.addElement(avatar);
				}
				// When the room changes, the old dynamic objects are cleared before the new list
				// is parsed.
				if (roomId != GameScr.gI().roomID)
				{
					Load.clearListDynamicObj();
				}
				sbyte numDynamicObj = msg.reader().readByte();
				MyVector listDynamicObj = new MyVector();
				// Every object starts with id, type, model, state and position. Type 3 adds an
				// action and two strings. Types 0 and 1 add nothing. Type 2 adds a wind flag, a
				// water model and a list of points. Any other type reads only the common fields
				// and is not added.
				for (int l = 0; l < numDynamicObj; l++)
				{
					int idObj = msg.reader().readInt();
					sbyte typeObj = msg.reader().readByte();
					short idModel = msg.reader().readShort();
					sbyte dyState = msg.reader().readByte();
					Vector3 position = new Vector3((float)msg.reader().readShort(), (float)msg.reader().readShort(), (float)msg.reader().readShort());
					if (typeObj == 3)
					{
						short action = msg.reader().readShort();
						string askInfo = msg.reader().readUTF();
						string inviteInfo = msg.reader().readUTF();
						DynamicObject dynamicObject = new DynamicObject(idObj, typeObj, idModel, dyState, position)
						{
							actionInteract = action,
							askInfo = askInfo,
							inviteInfo = inviteInfo
						};
						listDynamicObj.addElement(dynamicObject);
					}
					else if (typeObj == 0 || typeObj == 1)
					{
						DynamicObject dynamicObject = new DynamicObject(idObj, typeObj, idModel, dyState, position);
						listDynamicObj.addElement(dynamicObject);
					}
					else if (typeObj == 2)
					{
						bool wind = msg.reader().readBool();
						short modelWater = msg.reader().readShort();
						int numUpPoint = msg.reader().readByte();
						MyVector upPoints = new MyVector();
						for (int m = 0; m < numUpPoint; m++)
						{
							Vector3 upPoint = new Vector3((float)msg.reader().readShort(), (float)msg.reader().readShort(), (float)msg.reader().readShort());
							upPoints.addElement(upPoint);
						}
						DynamicObject dynamicObject = new DynamicObject(idObj, typeObj, idModel, dyState, position, wind, modelWater, upPoints);
						listDynamicObj.addElement(dynamicObject);
					}
				}
				// Defaults apply when the extras are absent: typeMap 0, all three flags false,
				// thienTieuHold 0.
				sbyte typeMap = 0;
				bool isBeachMap = false;
				bool isBusMap = false;
				bool isRotateMap = false;
				short thienTieuHold = 0;
				// Map extras are read only for roomId 500 or higher with bytes remaining. For
				// example, room 17 always keeps the defaults.
				if (roomId >= 500 && msg.reader().available() > 0)
				{
					typeMap = msg.reader().readByte();
					isBeachMap = msg.reader().readBool();
					isBusMap = msg.reader().readBool();
					isRotateMap = msg.reader().readBool();
					thienTieuHold = msg.reader().readShort();
				}
				// A non-empty list replaces the loaded objects; an empty one clears them, even
				// when re-entering the same room.
				if (numDynamicObj > 0)
				{
					Load.setListDynamicObj(listDynamicObj);
				}
				else
				{
					Load.clearListDynamicObj();
				}
				// The roomID comparisons above run before onJoin receives the new roomId.
				GameScr.gI().onJoin(roomId, boardId, listAvatar, posJoin, typeMap, isBeachMap, isBusMap, isRotateMap, thienTieuHold);
				// isBeKickByHost is set by command 71 and cleared here after one join. The quick
				// message MyTT.banbichuphongmoirangoai is shown only when the new room is 17 or
				// 21.
				if (FindRoomScreen.isBeKickByHost)
				{
					FindRoomScreen.isBeKickByHost = false;
					if (roomId == 17 || roomId == 21)
					{
						MyScreen.addQuickMsg(MyTT.banbichuphongmoirangoai);
					}
				}
				return;
			}
			case 62:
			{
				int id = msg.reader().readInt();
				bool onReady = msg.reader().readBoolean();
				WaitingRoomScr.gI().onReady(id, onReady);
				return;
			}
			// Start of a dance. It is ignored while the dance screen is already current, so a
			// repeated message does not restart it.
			case 63:
			{
				Out.printLine("START_DANCE");
				if (DanceScr.me != null && Canvas.currentScreen == DanceScr.me)
				{
					break;
				}
				short idMap = msg.reader().readShort();
				int listLength = msg.reader().readInt();
				// The declared length is checked against the bytes left before allocating. A
				// negative or oversized value throws, the catch logs it, and Start is never
				// called.
				if (listLength < 0 || listLength > msg.reader().available())
				{
					throw new ArgumentOutOfRangeException("listLength");
				}
				sbyte[] list = new sbyte[listLength];
				msg.reader().read(ref list);
				sbyte numPlayer = msg.reader().readByte();
				int[] listPlayerId = new int[numPlayer];
				for (int n = 0; n < numPlayer; n++)
				{
					listPlayerId[n] = msg.reader().readInt();
				}
				// The byte list is converted with ArrayCast.cast, and the message itself is passed
				// to Start along with the decoded values.
				WaitingRoomScr.gI().Start(idMap, ArrayCast.cast(list), listPlayerId, msg);
				return;
			}
			case 65:
			{
				// Dance state updates are dropped unless the dance screen is current.
				if (DanceScr.me == null || Canvas.currentScreen != DanceScr.me)
				{
					break;
				}
				int id = msg.reader().readInt();
				sbyte state = msg.reader().readByte();
				short index = msg.reader().readShort();
				int timeLeft = msg.reader().readInt();
				short musicIndex = msg.reader().readShort();
				int musicPower = msg.reader().readInt();
				sbyte numDancePlayer = msg.reader().readByte();
				short shootMode = 0;
				short shootPow = 0;
				sbyte currentFireShowMap = 0;
				// Shoot mode, shoot power and the fire-show value are optional and stay 0 when no
				// bytes remain.
				if (msg.reader().available() > 0)
				{
					shootMode = msg.reader().readShort();
					shootPow = msg.reader().readShort();
					currentFireShowMap = msg.reader().readByte();
				}
				DanceScr.gI().onState(id, state, index, timeLeft, musicIndex, musicPower, shootMode, shootPow, currentFireShowMap);
				return;
			}
			case 66:
			{
				// The player id is read before the screen check, so an ignored message has already
				// consumed its field.
				int idPlayer = msg.reader().readInt();
				if (DanceScr.me == null || Canvas.currentScreen != DanceScr.me)
				{
					break;
				}
				DanceScr.gI().onLoaded(idPlayer);
				return;
			}
			case 67:
			{
				// Selected music: id, level, available seconds, cooldown and a second level,
				// passed in that order.
				short idMusic = msg.reader().readShort();
				Out.printLine("SELECTED_MUSIC_DANCE: " + idMusic);
				sbyte level = msg.reader().readByte();
				sbyte secondAvaibleDance = msg.reader().readByte();
				sbyte musicCD = msg.reader().readByte();
				sbyte level2 = msg.reader().readByte();
				WaitingRoomScr.gI().onSelectedMusic(idMusic, level, secondAvaibleDance, musicCD, level2);
				return;
			}
			case 100:
			{
				// Receiving the room list resets GameScr's roomID to 0. The loading popup is
				// restarted if MsgPopup is the current popup.
				GameScr.gI().roomID = 0;
				if (Canvas.currentPopup == MsgPopup.gI())
				{
					MsgPopup.startLoading();
				}
				short numRoom = msg.reader().readShort();
				Out.printLine("GET_LIST_ROOM_DANCE: " + numRoom);
				MyVector listRoom = new MyVector();
				for (int i = 0; i < numRoom; i++)
				{
					RoomInfo roomInfo = new RoomInfo();
					roomInfo.IDRoom = msg.reader().readShort();
					roomInfo.IDBoard = msg.reader().readShort();
					roomInfo.IDOwner = msg.reader().readInt();
					roomInfo.name = msg.reader().readUTF();
					roomInfo.nameOwner = msg.reader().readUTF();
					roomInfo.typeMode = msg.reader().readByte();
					roomInfo.isPlay = msg.reader().readBoolean();
					roomInfo.isPass = msg.reader().readBoolean();
					roomInfo.Type = msg.reader().readByte();
					// arrPlayer is sized by this count, and each byte fills one slot.
					sbyte numPlayer = msg.reader().readByte();
					roomInfo.arrPlayer = new sbyte[numPlayer];
					for (sbyte j = 0; j < numPlayer; j = (sbyte)(j + 1))
					{
						roomInfo.arrPlayer[j] = msg.reader().readByte();
					}
					roomInfo.DanceMode = msg.reader().readByte();
					roomInfo.idImgVip = msg.reader().readShort();
					roomInfo.idFocusImgVip = msg.reader().readShort();
					roomInfo.idIconVip = msg.reader().readShort();
					listRoom.addElement(roomInfo);
				}
				// The full list is handed over once, after every entry is read.
				FindRoomScreen.gI().sortFilterListRoom(listRoom);
				return;
			}
			case 101:
			{
				RoomInfo roomInfo = new RoomInfo();
				roomInfo.IDRoom = msg.reader().readShort();
				roomInfo.IDBoard = msg.reader().readShort();
				roomInfo.IDOwner = msg.reader().readInt();
				// In this message nameOwner comes before name, the reverse of the room-list order
				// in command 100.
				roomInfo.nameOwner = msg.reader().readUTF();
				roomInfo.name = msg.reader().readUTF();
				roomInfo.Type = msg.reader().readByte();
				roomInfo.isPass = msg.reader().readBoolean();
				roomInfo.DanceMode = msg.reader().readByte();
				Out.printLine("CREATE_ROOM " + roomInfo.DanceMode);
				FindRoomScreen.gI().onCreateRoom(roomInfo);
				return;
			}
			case 102:
			{
				Out.printLine("QUICK_PLAY");
				short idRoom = msg.reader().readShort();
				short idBoard = msg.reader().readShort();
				string nameBoard = msg.reader().readUTF();
				// Object initializer members run in the order written, so IDOwner, nameOwner,
				// name, Type and DanceMode are read in that sequence.
				RoomInfo newRoom = new RoomInfo
				{
					IDRoom = idRoom,
					IDBoard = idBoard,
					IDOwner = msg.reader().readInt(),
					nameOwner = msg.reader().readUTF(),
					name = msg.reader().readUTF(),
					Type = msg.reader().readByte(),
					DanceMode = msg.reader().readByte()
				};
				WaitingRoomScr.gI().onQuickPlay(idRoom, idBoard, nameBoard, newRoom);
				return;
			}
			case 106:
			{
				// Arena join uses the same field layout as command 101.
				RoomInfo roomInfo = new RoomInfo();
				roomInfo.IDRoom = msg.reader().readShort();
				roomInfo.IDBoard = msg.reader().readShort();
				roomInfo.IDOwner = msg.reader().readInt();
				roomInfo.nameOwner = msg.reader().readUTF();
				roomInfo.name = msg.reader().readUTF();
				roomInfo.Type = msg.reader().readByte();
				roomInfo.isPass = msg.reader().readBoolean();
				roomInfo.DanceMode = msg.reader().readByte();
				Out.printLine("JOIN_DANCE_ARENA " + roomInfo.IDRoom);
				FindRoomScreen.gI().onRoomArena(roomInfo);
				return;
			}
			case 69:
			{
				Out.printLine("FINISH_INFO");
				sbyte numPlayer = msg.reader().readByte();
				// One entry per player. An idUser of -1 means only that int was sent for the slot.
				DetailDanceInfo[] listInfo = new DetailDanceInfo[numPlayer];
				for (int i = 0; i < numPlayer; i++)
				{
					listInfo[i] = new DetailDanceInfo();
					listInfo[i].idUser = msg.reader().readInt();
					if (listInfo[i].idUser != -1)
					{
						listInfo[i].price = msg.reader().readInt();
						listInfo[i].exp = msg.reader().readInt();
						listInfo[i].xu = msg.reader().readInt();
						listInfo[i].tropy = msg.reader().readInt();
						listInfo[i].rankReputation = msg.reader().readByte();
						listInfo[i].perfect = msg.reader().readShort();
						listInfo[i].good = msg.reader().readShort();
						listInfo[i].bad = msg.reader().readShort();
						listInfo[i].miss = msg.reader().readShort();
						listInfo[i].combo = msg.reader().readShort();
					}
				}
				string strCaption = string.Empty;
				// Optional tail. A flag of 1 adds one scoreHeart int for every slot, including -1
				// slots. The caption string follows whatever the flag is. For example, 2 players
				// with flag 0 reads only the caption.
				if (msg.reader().available() > 0)
				{
					sbyte hasScoreHeart = msg.reader().readByte();
					if (hasScoreHeart == 1)
					{
						for (int i = 0; i < numPlayer; i++)
						{
							listInfo[i].scoreHeart = msg.reader().readInt();
						}
					}
					strCaption = msg.reader().readUTF();
				}
				DanceScr.gI().onFinishInfo(listInfo, strCaption);
				return;
			}
			case 103:
			{
				// Players available to invite: id, name, level and gender each.
				sbyte numPlayer = msg.reader().readByte();
				MyVector listPlayer = new MyVector();
				for (int i = 0; i < numPlayer; i++)
				{
					InviteFriendPopup.PlayerRequest playerRequest = new InviteFriendPopup.PlayerRequest();
					playerRequest.ID = msg.reader().readInt();
					playerRequest.name = msg.reader().readUTF();
					playerRequest.lv = msg.reader().readShort();
					playerRequest.gender = msg.reader().readByte();
					listPlayer.addElement(playerRequest);
				}
				WaitingRoomScr.gI().onAddPlayerToBoard(listPlayer);
				return;
			}
			case 104:
			{
				// Invitation to join a board. The room identity is read first, and the owner, room
				// name and type fill the RoomInfo.
				int playerID = msg.reader().readInt();
				string nameRequest = msg.reader().readUTF();
				short idRoom = msg.reader().readShort();
				short idBoard = msg.reader().readShort();
				string boardName = msg.reader().readUTF();
				RoomInfo roomInfo = new RoomInfo();
				roomInfo.IDRoom = idRoom;
				roomInfo.IDBoard = idBoard;
				roomInfo.IDOwner = msg.reader().readInt();
				roomInfo.nameOwner = msg.reader().readUTF();
				roomInfo.name = msg.reader().readUTF();
				roomInfo.Type = msg.reader().readByte();
				WaitingRoomScr.gI().onRequestPlayerToBoard(playerID, nameRequest, idRoom, idBoard, boardName, roomInfo);
				return;
			}
			case 70:
			{
				// Here the room id is an int. The three arrays are parallel, with index i
				// describing the same player.
				int roomId = msg.reader().readInt();
				sbyte numPlayer = msg.reader().readByte();
				int[] listId = new int[numPlayer];
				bool[] listFirstStatus = new bool[numPlayer];
				bool[] listSecondStatus = new bool[numPlayer];
				for (int i = 0; i < numPlayer; i++)
				{
					listId[i] = msg.reader().readInt();
					listFirstStatus[i] = msg.reader().readBoolean();
					listSecondStatus[i] = msg.reader().readBoolean();
				}
				WaitingRoomScr.gI().onChangeStatusDance(roomId, listId, listFirstStatus, listSecondStatus);
				return;
			}
			case 105:
			{
				RoomInfo roomInfo = new RoomInfo();
				// IDRoom is read as a single byte in this message.
				roomInfo.IDRoom = msg.reader().readByte();
				roomInfo.IDBoard = msg.reader().readShort();
				roomInfo.IDOwner = msg.reader().readInt();
				roomInfo.nameOwner = msg.reader().readUTF();
				roomInfo.name = msg.reader().readUTF();
				roomInfo.Type = msg.reader().readByte();
				// The room is stored for the waiting screen and for reconnect, together with the
				// remembered password. The join request then sends that password and a zero
				// position.
				WaitingRoomScr.InfoCurRoom = roomInfo;
				ReconnectInfo.InfoWaitingRoom = roomInfo;
				ReconnectInfo.JoinParkPass = CreateRoomPopUp.rememPass;
				ParkService.gI().doJoindDanceRoom(roomInfo.IDRoom, roomInfo.IDBoard, CreateRoomPopUp.rememPass, default(Vector3));
				return;
			}
			case 60:
			{
				Out.printLine("CHANGE_AREA");
				sbyte numArea = msg.reader().readByte();
				sbyte[] listArea = new sbyte[numArea];
				for (sbyte i = 0; i < numArea; i = (sbyte)(i + 1))
				{
					// Each area value is stored as 2 minus the received byte: 0 becomes 2, 1 stays
					// 1, 2 becomes 0.
					listArea[i] = (sbyte)(2 - msg.reader().readByte());
				}
				SelectSection.gI().Start(listArea);
				return;
			}
			case -21:
			{
				Out.Log("Get request add friend");
				int idRequest = msg.reader().readInt();
				string nameRequest = msg.reader().readUTF();
				// If the requester's avatar is loaded and is not the local player, a menu entry is
				// added to that avatar's submenu. If it is not loaded, a popup asks instead. If
				// the id is the local player's, nothing happens.
				Avatar avatar = Load.getAvatar(idRequest);
				if (avatar != null && Canvas.avatar.ID != idRequest)
				{
					avatar.subMenu.addElementMenu(2, 0, avatar.ID);
				}
				else if (avatar == null)
				{
					InfoPopup.startRequestAddFriend(idRequest, nameRequest);
				}
				return;
			}
			case -19:
			{
				// After the acceptance popup, the friend list is requested again so the profile
				// screen can refresh.
				int idFriend = msg.reader().readInt();
				string friendName = msg.reader().readUTF();
				InfoPopup.startOK(friendName + MyTT.dongyketbanvoiban);
				ParkService.gI().requestFriendList();
				return;
			}
			case -18:
			{
				// Friend entries: id, name, sex, online flag and status id, collected before
				// ProfileScr receives them.
				short numFriend = msg.reader().readShort();
				MyVector listFriend = new MyVector();
				for (int i = 0; i < numFriend; i++)
				{
					Friend friend = new Friend();
					friend.id = msg.reader().readInt();
					friend.name = msg.reader().readUTF();
					friend.sex = msg.reader().readByte();
					friend.isOnline = msg.reader().readBoolean();
					friend.idStatus = msg.reader().readShort();
					listFriend.addElement(friend);
				}
				ProfileScr.gI().getFriendList(listFriend);
				return;
			}
			case 71:
			{
				// The flag is consumed by the next join (command 50). The kick itself goes to the
				// dance screen if it is current, otherwise to the waiting room.
				FindRoomScreen.isBeKickByHost = true;
				if (Canvas.currentScreen == DanceScr.gI())
				{
					DanceScr.gI().beKickByHost();
				}
				else
				{
					WaitingRoomScr.gI().beKickByHost();
				}
				return;
			}
			case -38:
			{
				string intro = msg.reader().readUTF();
				sbyte flag = msg.reader().readByte();
				short mood = msg.reader().readShort();
				ProfileScr.gI().sIntro = intro;
				// The intro is wrapped at width 370 on the local player's profile and 410 on
				// others. setInfoDefault then uses the resulting text height.
				if (ProfileScr.gI().isMyProfile)
				{
					ProfileScr.gI().textIntro = ProfileScr.EditText(370, intro);
				}
				else
				{
					ProfileScr.gI().textIntro = ProfileScr.EditText(410, intro);
				}
				ProfileScr.gI().setInfoDefault(ProfileScr.me.textIntro.height, mood, flag);
				return;
			}
			case -24:
			{
				int idSender = msg.reader().readInt();
				string nameSender = msg.reader().readUTF();
				string noidung = msg.reader().readUTF();
				sbyte type = msg.reader().readByte();
				// A chat line from another player, added with no attachment.
				ChatScreen.gI().addPlayer(idSender, nameSender, noidung, false, null, type);
				return;
			}
			case -12:
			{
				Out.printLine("UPDATE_LV");
				// Overwrites the local avatar's xp, dance level and percent, and farm level and
				// percent, in that read order.
				Canvas.avatar.xp = msg.reader().readInt();
				Canvas.avatar.myDanceLevel = msg.reader().readShort();
				Canvas.avatar.myDancePercentLevel = msg.reader().readByte();
				Canvas.avatar.myFarmLevel = msg.reader().readShort();
				Canvas.avatar.myFarmPercentLevel = msg.reader().readByte();
				return;
			}
			case -42:
			{
				sbyte type = msg.reader().readByte();
				sbyte subType = msg.reader().readByte();
				int idItemInfo = msg.reader().readInt();
				string inviteInfo = msg.reader().readUTF();
				Out.Log(string.Concat(new object[]
				{
					"INVITE_TO_HOME ",
					type,
					" ",
					subType,
					" ",
					idItemInfo,
					" ",
					inviteInfo
				}));
				// The four invite values are logged, then passed unchanged to GameScr.
				GameScr.gI().InviteToHome(type, subType, idItemInfo, inviteInfo);
				return;
			}
			case -43:
			{
				int senderid = msg.reader().readInt();
				string senderName = msg.reader().readUTF();
				int reciverid = msg.reader().readInt();
				string receiverName = msg.reader().readUTF();
				int goldReduce = msg.reader().readInt();
				int xuReduce = msg.reader().readInt();
				// Gift items arrive as pairs of part id and expiry, stored in parallel arrays.
				// Only the first item's part and expiry are used below.
				sbyte numItem = msg.reader().readByte();
				short[] listPartId = new short[numItem];
				short[] listExpire = new short[numItem];
				for (int i = 0; i < numItem; i++)
				{
					listPartId[i] = msg.reader().readShort();
					listExpire[i] = msg.reader().readShort();
				}
				ItemPart part = GameData.getPart(listPartId[0]);
				// The sender sees a success popup, and goldReduce and xuReduce are subtracted from
				// money1 and money2. The receiver gets a chat line and, outside the dance screen,
				// a popup. Any other player gets nothing.
				if (Canvas.avatar.ID == senderid)
				{
					InfoPopup.startOK(MyTT.tangquacho + receiverName + " " + MyTT.thanhcong + ".");
					Canvas.avatar.money1 -= goldReduce;
					Canvas.avatar.money2 -= xuReduce;
				}
				else if (Canvas.avatar.ID == reciverid)
				{
					string expireText = string.Empty;
					// Expiry text is chosen from the first item: 7 gives MyTT.tuan1, 30 gives
					// MyTT.thang1, -1 gives MyTT.vinhvien, and any other value gives empty text.
					if (listExpire[0] == 7)
					{
						expireText = MyTT.tuan1;
					}
					else if (listExpire[0] == 30)
					{
						expireText = MyTT.thang1;
					}
					else if (listExpire[0] == -1)
					{
						expireText = MyTT.vinhvien;
					}
					ChatScreen.gI().addPlayer(0, "admin", senderName + " " + MyTT.tangchoban + " " + part.name + ". " + MyTT.thoihan + ": " + expireText, false, null, 0);
					if (Canvas.currentScreen != DanceScr.me)
					{
						InfoPopup.startOK(senderName + " " + MyTT.tangchoban + " " + part.name + ". " + MyTT.thoihan + ": " + expireText);
					}
				}
				return;
			}
			case -51:
			{
				string title = msg.reader().readUTF();
				string noidung = msg.reader().readUTF();
				// A loading popup is closed and a fade popup is cleared first, so the server popup
				// is not hidden behind them.
				if (Canvas.currentPopup == MsgPopup.gI())
				{
					MsgPopup.endNoWait();
				}
				if (Canvas.currentPopup == FadeInOutScr.gI())
				{
					Canvas.currentPopup = null;
				}
				InfoPopup.startServerPopupURL(title, noidung);
				Out.Log("SERVER_POPUP_URL: " + noidung);
				return;
			}
			case 76:
			{
				// Couple dance messages are ignored unless the dance screen is current. Type 1 is
				// an invite with two ids. Type 2 is a list of pairs in parallel arrays.
				if (Canvas.currentScreen != DanceScr.me)
				{
					break;
				}
				sbyte type = msg.reader().readByte();
				Out.Log("on COUBLE_DANCE " + type);
				if (type == 1)
				{
					int idFrom = msg.reader().readInt();
					int idReporter = msg.reader().readInt();
					DanceScr.gI().onInviteDance(idFrom, idReporter);
				}
				else if (type == 2)
				{
					sbyte numCouple = msg.reader().readByte();
					int[] listId = new int[numCouple];
					int[] idToDance = new int[numCouple];
					for (sbyte i = 0; i < numCouple; i = (sbyte)(i + 1))
					{
						listId[i] = msg.reader().readInt();
						idToDance[i] = msg.reader().readInt();
					}
					DanceScr.gI().onChangeCouple(listId, idToDance);
				}
				return;
			}
			case 78:
			{
				// Download progress is applied only while the waiting room screen is current.
				if (WaitingRoomScr.me == null || Canvas.currentScreen != WaitingRoomScr.me)
				{
					break;
				}
				int id = msg.reader().readInt();
				bool onDownload = msg.reader().readBoolean();
				short percentDownload = msg.reader().readShort();
				WaitingRoomScr.gI().onChangeStatusDownload(id, onDownload, percentDownload);
				return;
			}
			case 81:
			{
				sbyte type = msg.reader().readByte();
				Out.Log("ON WEDDING " + type);
				// Type 0 sets only the couple ids, the map and the wedding state.
				if (type == 0)
				{
					WeddingScr.gI().idGroom = msg.reader().readInt();
					WeddingScr.gI().idBride = msg.reader().readInt();
					WeddingScr.gI().MapID = msg.reader().readShort();
					WeddingScr.gI().stateWedding = msg.reader().readByte();
				}
				if (type == 1)
				{
					// Type 1 clears earlier data, reads the musicians and the full step script,
					// and then starts the wedding once every step is stored.
					WeddingScr.gI().clearData();
					WeddingScr.gI().idGroom = msg.reader().readInt();
					WeddingScr.gI().idBride = msg.reader().readInt();
					WeddingScr.gI().idCamera = msg.reader().readShort();
					WeddingScr.gI().idMusic = msg.reader().readShort();
					WeddingScr.gI().idMC = msg.reader().readInt();
					WeddingScr.gI().listMusiker = new MyVector();
					sbyte numMusiker = msg.reader().readByte();
					for (int i = 0; i < numMusiker; i++)
					{
						musikerInfo musikerInfo = new musikerInfo();
						musikerInfo.idMusiker = msg.reader().readInt();
						musikerInfo.idItem = msg.reader().readInt();
						WeddingScr.gI().listMusiker.addElement(musikerInfo);
					}
					WeddingScr.gI().listWeddingInfo = new MyVector();
					sbyte numStep = msg.reader().readByte();
					for (int i = 0; i < numStep; i++)
					{
						// Each step record holds the couple's actions, angles, from and to
						// positions, speeds, cameras, chats, map items, guest rules, random
						// positions and custom guests, in that order.
						WeddingInfo weddingInfo = new WeddingInfo();
						weddingInfo.stepID = msg.reader().readShort();
						weddingInfo.typeCutScene = msg.reader().readByte();
						weddingInfo.typeEffect = msg.reader().readByte();
						weddingInfo.typeFilter = msg.reader().readByte();
						weddingInfo.timeEndStep = msg.reader().readShort();
						weddingInfo.actionGroom = msg.reader().readShort();
						weddingInfo.actionBride = msg.reader().readShort();
						weddingInfo.angleGroom = msg.reader().readShort();
						weddingInfo.angleBride = msg.reader().readShort();
						weddingInfo.posFromGroom = new Vector3((float)msg.reader().readShort(), (float)msg.reader().readShort(), (float)msg.reader().readShort());
						weddingInfo.posFromBride = new Vector3((float)msg.reader().readShort(), (float)msg.reader().readShort(), (float)msg.reader().readShort());
						weddingInfo.posToGroom = new Vector3((float)msg.reader().readShort(), (float)msg.reader().readShort(), (float)msg.reader().readShort());
						weddingInfo.posToBride = new Vector3((float)msg.reader().readShort(), (float)msg.reader().readShort(), (float)msg.reader().readShort());
						weddingInfo.vMoveGroom = msg.reader().readShort();
						weddingInfo.vMoveBride = msg.reader().readShort();
						weddingInfo.actionFollow = msg.reader().readShort();
						sbyte numCamera = msg.reader().readByte();
						weddingInfo.listCameraID = new MyVector();
						for (int j = 0; j < numCamera; j++)
						{
							weddingInfo.listCameraID.addElement(msg.reader().readShort());
						}
						weddingInfo.MusicID = msg.reader().readShort();
						weddingInfo.angleCam = msg.reader().readShort();
						weddingInfo.posCam = new Vector3((float)msg.reader().readShort(), (float)msg.reader().readShort(), (float)msg.reader().readShort());
						int numChat = msg.reader().readByte();
						weddingInfo.listChatInfo = new MyVector();
						for (int j = 0; j < numChat; j++)
						{
							WeddingChatInfo weddingChatInfo = new WeddingChatInfo();
							weddingChatInfo.idPlayer = msg.reader().readInt();
							// Chat time arrives in tenths of a second: a short of 25 becomes 2.5f.
							weddingChatInfo.timeChat = (float)msg.reader().readShort() / 10f;
							weddingChatInfo.actionFace = msg.reader().readShort();
							weddingChatInfo.infoChat = msg.reader().readUTF();
							weddingInfo.listChatInfo.addElement(weddingChatInfo);
						}
						int numItemMap = msg.reader().readByte();
						weddingInfo.listWeddingItemMap = new MyVector();
						for (int j = 0; j < numItemMap; j++)
						{
							WeddingItemMap weddingItemMap = new WeddingItemMap();
							weddingItemMap.idItemMap = msg.reader().readInt();
							weddingItemMap.idModel = msg.reader().readShort();
							weddingItemMap.angleItem = msg.reader().readShort();
							weddingItemMap.posItem = new Vector3((float)msg.reader().readShort(), (float)msg.reader().readShort(), (float)msg.reader().readShort());
							// Item play time uses the same tenths scale as chat time.
							weddingItemMap.timePlay = (float)msg.reader().readShort() / 10f;
							weddingInfo.listWeddingItemMap.addElement(weddingItemMap);
						}
						weddingInfo.isFreeActionGuest = msg.reader().readBool();
						weddingInfo.isFreeChatGuest = msg.reader().readBool();
						int numActionGuest = msg.reader().readByte();
						weddingInfo.listWeddingActionGuest = new MyVector();
						for (int j = 0; j < numActionGuest; j++)
						{
							weddingInfo.listWeddingActionGuest.addElement(msg.reader().readShort());
						}
						int numRandomPos = msg.reader().readByte();
						weddingInfo.listRandomPosMapObj = new MyVector();
						for (int j = 0; j < numRandomPos; j++)
						{
							Vector2 randomPos = new Vector2((float)msg.reader().readShort(), (float)msg.reader().readShort());
							weddingInfo.listRandomPosMapObj.addElement(randomPos);
						}
						int numCustomGuest = msg.reader().readByte();
						weddingInfo.listWeddingCustomGuest = new MyVector();
						for (int j = 0; j < numCustomGuest; j++)
						{
							WeddingCustomGuest weddingCustomGuest = new WeddingCustomGuest();
							weddingCustomGuest.idGuest = msg.reader().readInt();
							weddingCustomGuest.actionGuest = msg.reader().readShort();
							weddingCustomGuest.angleGuest = msg.reader().readShort();
							weddingCustomGuest.posGuest = new Vector3((float)msg.reader().readShort(), (float)msg.reader().readShort(), (float)msg.reader().readShort());
							weddingInfo.listWeddingCustomGuest.addElement(weddingCustomGuest);
						}
						WeddingScr.gI().listWeddingInfo.addElement(weddingInfo);
					}
					WeddingScr.gI().startWedding();
				}
				return;
			}
			}
		}
		catch (Exception e)
		{
			// Decoding errors are logged only. Any screen calls made before the failure stay in
			// effect, and the rest of the message is left unread.
			Out.logError(e);
		}
	}
}
