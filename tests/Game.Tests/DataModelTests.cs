using System;
using System.IO;
using UnityEngine;
using Xunit;
using static TestGame;

// The data model (Avatar and the catalogue records) as GameData and the message handlers fill it.
public class DataModelTests
{
	public DataModelTests()
	{
		boot();
		Directory.Delete(dataPath, true);
		RMS.deleteAll();
		Canvas.avatar = null;
		Canvas.currentScreen = null;
		Load.listPlayer.removeAllElements();
		GameData.objGender = new GameObject[2];
		GameData.listPart = null;
		GameData.listClothesPart.removeAllElements();
		GameData.listFaceInfoPart.removeAllElements();
	}

	// Parts: 1 hat (zOrder 3, no model) with an effect slot and an empty one, a face and more info;
	// 7 dress (zOrder 4) with a model, a component, an action, covering types 5 and 6; 8 belt
	// (zOrder 5) with a model; 9 skirt (zOrder 4, no model).
	static void SendPartCatalogue()
	{
		on(-28, d =>
		{
			d.writeShort(4);
			Part(d, 1, " Hat ", 3, 0, 0, new sbyte[] { 2, 5, 6, 1, 2, 3, 4, 5, 0 });
			Part(d, 7, "Dress", 4, 70, 3, new sbyte[] { 0 });
			Part(d, 8, "Belt", 5, 80, 1, new sbyte[] { 0 });
			Part(d, 9, "Skirt", 4, 0, 0, new sbyte[] { 0 });
			d.writeShort(1); d.writeShort(7); d.writeShort(71); d.writeShort(2);
			d.writeShort(1); d.writeShort(7); d.writeByte(2); d.writeByte(5); d.writeByte(6);
			d.writeShort(1); d.writeShort(1); d.writeShort(2); d.writeShort(9);
			d.writeShort(1); d.writeShort(7); d.writeShort(120);
			d.writeShort(1); d.writeShort(1); d.writeUTF("warm");
		});
	}

	static void Part(DataOutputStream d, short id, string name, sbyte z, short idData, short ver, sbyte[] par)
	{
		d.writeShort(id); d.writeUTF(name); d.writeByte(z); d.writeByte(1); d.writeByte(2); d.writeByte(1);
		for (int i = 1; i <= 5; i++)
		{
			d.writeInt(i * 10 + id);
		}
		d.writeShort(idData); d.writeShort(ver); d.writeByte(2);
		foreach (sbyte b in par)
		{
			d.writeByte(b);
		}
	}

	static void SendActionCatalogue(params (short id, sbyte type, string anim, sbyte loop)[] acts)
	{
		on(-14, d =>
		{
			d.writeByte(12);
			d.writeShort(acts.Length);
			foreach (var a in acts)
			{
				d.writeUTF("act" + a.id); d.writeShort(a.id); d.writeByte(a.type); d.writeUTF(a.anim); d.writeShort(40); d.writeByte(a.loop);
				d.writeUTF("1"); d.writeShort(11); d.writeShort(12); d.writeShort(13); d.writeUTF("two"); d.writeByte(3);
				d.writeByte(2); d.writeInt(500); d.writeInt(70000); d.writeInt(80000); d.writeInt(90000); d.writeShort(0);
			}
		});
	}

	[Fact]
	public void CataloguesSavedToRms_AreReadBackAtTheNextVersionCheck()
	{
		SendPartCatalogue();
		SendActionCatalogue((5, ActionInfo.Type_Anim, "wave", 1));
		on(-14, d =>
		{
			d.writeByte(16); d.writeShort(1);
			d.writeShort(300); d.writeByte(2); d.writeShort(31); d.writeShort(32); d.writeUTF("Box"); d.writeUTF("opens"); d.writeUTF("open?");
		});
		ItemPart[] sent = GameData.listPart;
		Assert.Equal(4, sent.Length);

		// A restart: the records go to files, the lists are dropped, the next login reads them back.
		RMS.update();
		GameData.listPart = null;
		GameData.listActionInfo = null;
		GameData.listItemInventory = null;
		GameData.listClothesPart.removeAllElements();
		GameData.listFaceInfoPart.removeAllElements();
		Canvas.gamedata = new GameData();
		Canvas.gamedata.onCheckVersionData(1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1);

		ItemPart hat = GameData.getPart(1), dress = GameData.getPart(7);
		Assert.Equal(new object[] { "Hat", (sbyte)3, (sbyte)1, (sbyte)2, (sbyte)1, (short)0, (sbyte)2, "warm", (short)0 },
			new object[] { hat.name, hat.zOrder, hat.gender, hat.shop, hat.moneytype, hat.idData, hat.typeInfo, hat.infoMore, hat.actionPart });
		Assert.Equal(new[] { 11, 21, 31, 41, 51 }, hat.price);
		ParticalInfo p = hat.partical[0];
		Assert.Equal(new[] { 5, 6, 1, 2, 3, 4, 5 }, new int[] { p.ID, p.IDImg, p.style, p.color, p.rotation, p.size, p.count });
		Assert.Equal(0, hat.partical[1].ID);
		Assert.Equal(-1, hat.idDataComponent);
		// The dress's files were queued for download, so its versions are saved as missing (-1).
		Assert.Equal(new object[] { (short)70, (short)-1, (short)71, (short)-1, (short)120, null },
			new object[] { dress.idData, dress.versionData, dress.idDataComponent, dress.versionDataComponent, dress.actionPart, dress.infoMore });
		Assert.Equal(new sbyte[] { 5, 6 }, GameData.GetClotherPart(7).listType);
		Assert.Equal(new[] { 2, 9 }, new int[] { GameData.GetFaceInfoPart(1).IDface, GameData.GetFaceInfoPart(1).IDtextureFace });

		ActionInfo a = GameData.getActionInfo(5);
		Assert.Equal(new object[] { "act5", ActionInfo.Type_Anim, "wave", (short)40, (sbyte)1, "1", (short)11, (short)12, (short)13, "two", (sbyte)3, (sbyte)2, 500, 70000, 80000, 90000, (short)0 },
			new object[] { a.name, a.type, a.IDAnim, a.IDIcon, a.loop, a.checkGender, a.IDParticle, a.IDTextureBefore, a.IDTextureAfter, a.IDAnim2, a.IDAnimParticle, a.moneyType, a.price, a.IDTextureBefore2, a.IDTextureAfter2, a.IDActionMove, a.imgVersion });

		ItemInventory item = GameData.getItemInventoryInfo(300);
		Assert.Equal(new object[] { (sbyte)2, (short)31, (short)32, "Box", "opens", "open?" },
			new object[] { item.type, item.IDIcon, item.IDModel, item.name, item.info, item.askQuestion });
	}

	// Upgrade catalogue: part type 4 has a slot; stone 9 (type 1) gives particle 33 on it.
	static void SendUpgradeCatalogue()
	{
		on(-14, d =>
		{
			d.writeByte(26);
			d.writeByte(1); d.writeByte(4);
			d.writeShort(1); d.writeShort(9); d.writeUTF("Ruby"); d.writeUTF("red"); d.writeShort(90); d.writeInt(1); d.writeInt(2); d.writeByte(1);
			d.writeInt(3); d.writeInt(4); d.writeShort(33);
			d.writeShort(0); d.writeShort(0);
			d.writeShort(1); d.writeShort(33); d.writeByte(0); d.writeShort(8); d.writeByte(1); d.writeByte(2); d.writeByte(3); d.writeByte(4); d.writeByte(5);
		});
	}

	[Fact]
	public void Login_FillsOwnAvatar_FromMessageAndCatalogue()
	{
		SendPartCatalogue();
		SendUpgradeCatalogue();
		// Clan icon 4: listed by the clan icon catalogue, its file sent by -15/21.
		on(-14, d => { d.writeByte(21); d.writeShort(1); d.writeShort(4); d.writeShort(1); });
		byte[] png = new Texture2D(2, 3).EncodeToPNG();
		on(-15, d =>
		{
			d.writeByte(21); d.writeShort(4); d.writeInt(png.Length);
			foreach (byte b in png)
			{
				d.writeByte(b);
			}
		});
		LoginPopup.name = "me";
		LoginPopup.pass = "pw";
		on(-2, d =>
		{
			d.writeByte(1); d.writeInt(42); d.writeUTF("Me");
			d.writeInt(100); d.writeInt(200); d.writeInt(300);
			d.writeShort(5); d.writeByte(10); d.writeShort(6); d.writeByte(20); d.writeByte(1);
			d.writeByte(2);
			d.writeShort(1); d.writeByte(0);
			d.writeShort(7); d.writeByte(1); d.writeByte(0); d.writeShort(9);
			d.writeByte(0);
			d.writeShort(3); d.writeShort(4); d.writeShort(-1); d.writeByte(2);
		});

		Avatar me = Canvas.avatar;
		Assert.Equal(new object[] { 42, "Me", 100, 200, 300, (short)5, (sbyte)10, (short)6, (sbyte)20, (sbyte)1, (short)3, (short)4, (sbyte)2 },
			new object[] { me.ID, me.name, me.money1, me.money2, me.money3, me.myDanceLevel, me.myDancePercentLevel, me.myFarmLevel, me.myFarmPercentLevel, me.gender, me.idClan, me.idImgClan, me.permissionClan });
		Assert.Equal(2, me.listPart.size());
		SeriPart hat = me.getSeriByID(1), dress = me.getSeriByID(7);
		Assert.Equal(new[] { 3, 4 }, new int[] { hat.zOrder, dress.zOrder });
		Assert.Null(hat.particalUpgrade);
		Assert.Equal(new[] { 33, 8, 5 }, new int[] { dress.particalUpgrade[0].ID, dress.particalUpgrade[0].IDImg, dress.particalUpgrade[0].count });
		Assert.Equal((short)9, dress.listRock.elementAt(0));
		Assert.Equal(3, me.imgClan.h);
		Assert.NotNull(me.playerObj);

		// Money change: type 2 adds to money2; the optional balances then overwrite all three.
		on(-11, d => { d.writeByte(2); d.writeInt(-50); d.writeShort(0); });
		Assert.Equal(new[] { 100, 150, 300 }, new[] { me.money1, me.money2, me.money3 });
		on(-11, d => { d.writeByte(3); d.writeInt(1); d.writeShort(0); d.writeInt(7); d.writeInt(8); d.writeInt(9); });
		Assert.Equal(new[] { 7, 8, 9 }, new[] { me.money1, me.money2, me.money3 });
	}

	// A stone attached to the worn dress: the reply (-85/14) lists all the dress's effects, two
	// stones 9 and particle 33, and each of them stays on it.
	[Fact]
	public void StoneAttachedToAWornPart_KeepsEveryEffectTheReplyLists()
	{
		SendPartCatalogue();
		SendUpgradeCatalogue();
		on(-2, d =>
		{
			d.writeByte(1); d.writeInt(42); d.writeUTF("Me");
			d.writeInt(100); d.writeInt(200); d.writeInt(300);
			d.writeShort(5); d.writeByte(10); d.writeShort(6); d.writeByte(20); d.writeByte(1);
			d.writeByte(1); d.writeShort(7); d.writeByte(0);
		});
		on(-85, d =>
		{
			d.writeByte(14); d.writeByte(1); d.writeUTF(string.Empty); d.writeShort(9); d.writeByte(1);
			d.writeShort(9); d.writeShort(7);
			d.writeByte(3); d.writeByte(0); d.writeShort(9); d.writeByte(0); d.writeShort(9); d.writeByte(1); d.writeShort(33);
		});
		SeriPart dress = Canvas.avatar.getSeriByID(7);
		Assert.Equal(new[] { 33, 33, 33 }, Array.ConvertAll(dress.particalUpgrade, p => (int)p.ID));
		Assert.Equal(2, dress.listRock.size());
	}

	[Fact]
	public void NewCharacter_BodyIsBuiltFromItsParts()
	{
		SendPartCatalogue();
		foreach (string f in new[] { "70", "71", "80" })
		{
			GameData.writeFile(GameData.pathPartData + f + ".data", new byte[] { 1 });
		}
		on(-30, d =>
		{
			d.writeInt(43); d.writeUTF("New"); d.writeByte(0);
			d.writeByte(3);
			d.writeShort(1); d.writeUTF(""); d.writeShort(7); d.writeUTF(""); d.writeShort(8); d.writeUTF("2d");
			d.writeInt(11); d.writeInt(12); d.writeInt(13);
		});
		Avatar me = Canvas.avatar;
		Assert.Equal(new[] { 11, 12, 13 }, new[] { me.money1, me.money2, me.money3 });
		Assert.NotNull(me.playerObj);
		for (int i = 0; i < 5 && !me.isDone; i++)
		{
			me.update();
		}
		Assert.True(me.isDone);
		SeriPart hat = me.getSeriByID(1), dress = me.getSeriByID(7), belt = me.getSeriByID(8);
		Assert.Equal("2d", belt.leftTime);
		// Model and component hang on the body; the dress covers type 5, so the belt is hidden.
		Assert.Same(me.transform, dress.obj.transform.parent);
		Assert.Same(me.transform, dress.objComponent.transform.parent);
		Assert.True(dress.obj.activeSelf);
		Assert.False(belt.obj.activeSelf);
		// The hat has no model: only its effect (slot 1) is put on.
		Assert.Null(hat.obj);
		Assert.Equal(1, hat.listPartical.size());

		// -25: the skirt takes the dress's place (same zOrder) and the belt shows again.
		Load.listPlayer.addElement(me);
		on(-25, d => { d.writeInt(43); d.writeShort(9); });
		me.update();
		Assert.Null(me.getSeriByID(7));
		Assert.NotNull(me.getSeriByID(9));
		Assert.True(dress.obj == null && belt.obj.activeSelf);
	}

	static string Clips()
	{
		string s = string.Empty;
		for (int i = 0; i < GameData.listAnim.size(); i++)
		{
			AnimPlayer a = (AnimPlayer)GameData.listAnim.elementAt(i);
			s += a.name + (a.isWeddingAnim ? "*" : string.Empty) + (a.loop ? "~" : string.Empty) + " ";
		}
		return s.Trim();
	}

	// The basic pass takes the avatar's own states (up to NGOI_WC, jump, climb) and the seat and bed
	// actions; the full pass the rest; the wedding pass the wedding actions. * marks clips fetched up
	// front, ~ looping ones.
	[Fact]
	public void ClipLists_AreSplitByTheActionChecks()
	{
		SettingPopup.realLevelGraphics = 2;
		SendActionCatalogue((19, ActionInfo.Type_Anim, "wc", 0), (20, ActionInfo.Type_Anim, "dance", 1), (87, ActionInfo.Type_Anim, "climb", 0),
			(250, ActionInfo.Type_TT_Ghe1, "sofa", 0), (251, ActionInfo.Type_Follow, "hug", 0), (300, ActionInfo.Type_Wedding, "kiss", 0));
		foreach (string f in new[] { "wc", "dance", "climb", "sofa", "hug", "kiss" })
		{
			GameData.writeFile(GameData.pathDataAnim + "b@" + f + ".anim", new byte[] { 1 });
		}
		Canvas.gamedata.AddAnim(false, false);
		Assert.Equal("b@wc* b@climb* b@sofa*", Clips());
		Canvas.gamedata.AddAnim(false, true);
		Assert.Equal("b@wc* b@climb* b@sofa* b@dance~ b@hug", Clips());
		Canvas.gamedata.AddAnim(true, true);
		Assert.Equal("b@wc* b@climb* b@sofa* b@dance~ b@hug b@kiss*", Clips());
	}

	static void MyActions(sbyte type, params (short id, short count)[] list)
	{
		on(-79, d =>
		{
			d.writeByte(type); d.writeShort(list.Length);
			foreach (var a in list)
			{
				d.writeShort(a.id); d.writeShort(a.count);
			}
		});
	}

	static string Owned()
	{
		string s = string.Empty;
		for (int i = 0; Avatar.getListMyAction() != null && i < Avatar.getListMyAction().size(); i++)
		{
			MyActionInfo a = (MyActionInfo)Avatar.getListMyAction().elementAt(i);
			s += a.IDAction + ":" + a.count + (a.isFree ? "F" : string.Empty) + " ";
		}
		return s.Trim();
	}

	// -79: 1 sets the owned actions (unknown ones dropped), 3 adds (an owned one takes the new
	// count), 2 removes, 4 clears.
	[Fact]
	public void OwnedActions_FollowTheServerList()
	{
		SendActionCatalogue((5, ActionInfo.Type_Anim, "a", 0), (6, ActionInfo.Type_Face, "b", 0), (7, ActionInfo.Type_Anim, "c", 0));
		MyActions(1, (5, 3), (6, -99), (99, 1));
		Assert.Equal("5:3 6:-99F", Owned());
		Assert.Equal("act6", ((MyActionInfo)Avatar.getListMyAction().elementAt(1)).name);
		MyActions(3, (5, 4), (7, 1));
		Assert.Equal("5:4 6:-99F 7:1", Owned());
		MyActions(2, (6, 0));
		Assert.Equal("5:4 7:1", Owned());
		on(-79, d => d.writeByte(4));
		Assert.Null(Avatar.getListMyAction());
	}

	// Set 0 walks (stand 1, move 2, speed 3), set 1 swims (stand 30, move 31, speed 6); 77 is a selfie.
	static void SendActionSets()
	{
		on(-15, d =>
		{
			d.writeByte(1); d.writeByte(0);
			d.writeShort(2); d.writeShort(1); d.writeShort(2); d.writeByte(3); d.writeShort(30); d.writeShort(31); d.writeByte(6);
			d.writeShort(2); d.writeShort(0); d.writeShort(Base.TYPE_WALK); d.writeShort(1); d.writeShort(Base.TYPE_SWIM);
			d.writeShort(5); d.writeByte(1); d.writeShort(77);
		});
	}

	// -15/1: step 0 sends the move/stand sets, then steps 1 and 3 give an avatar its set and size.
	[Fact]
	public void ActionSets_GiveTheAvatarItsStandMoveAndSize()
	{
		Canvas.avatar = new Avatar { ID = 42 };
		SendActionSets();
		Assert.True(ActionManager.checkActionSelfie(77));
		Assert.False(ActionManager.checkActionSelfie(5));
		on(-15, d => { d.writeByte(1); d.writeByte(1); d.writeInt(42); d.writeByte(0); d.writeShort(1); });
		on(-15, d => { d.writeByte(1); d.writeByte(3); d.writeInt(42); d.writeShort(150); d.writeShort(100); d.writeShort(50); });
		Avatar me = Canvas.avatar;
		Assert.Equal(new object[] { (short)30, (short)31, Base.TYPE_SWIM, 6f }, new object[] { me.STAND_ACTION_CURRENT, me.MOVE_ACTION_CURRENT, me.TYPE_MOVE_STAND, me.v });
		// A size given before the body exists applies when it is built.
		me.createBody();
		Assert.Equal(new Vector3(1.5f, 1f, 0.5f), me.playerObj.transform.localScale);
	}

	// -60 names the emoticon tabs the player owns; the avatar lists their emoticons.
	[Fact]
	public void OwnedEmoticonTabs_ListTheirEmoticons()
	{
		on(-14, d =>
		{
			d.writeByte(18); d.writeByte(2);
			foreach (short tab in new short[] { 1, 2 })
			{
				d.writeShort(tab); d.writeByte(0); d.writeUTF("t"); d.writeByte(1); d.writeInt(5); d.writeShort(0); d.writeShort(0); d.writeShort(0);
				d.writeShort(2);
				for (int e = 0; e < 2; e++)
				{
					d.writeShort(tab * 10 + e); d.writeUTF(":" + tab + e); d.writeUTF("#" + tab + e); d.writeByte(1); d.writeUTF("e"); d.writeShort(3);
				}
			}
		});
		Canvas.avatar = new Avatar { ID = 42 };
		on(-60, d => { d.writeShort(1); d.writeShort(2); d.writeByte(1); d.writeByte(4); });
		Assert.Equal(new sbyte[] { 4 }, Avatar.idTitle);
		Assert.Equal(2, Canvas.avatar.listEmotion.size());
		Assert.Equal(new short[] { 20, 21 }, new[] { ((EmoInfo)Canvas.avatar.listEmotion.elementAt(0)).id, ((EmoInfo)Canvas.avatar.listEmotion.elementAt(1)).id });
	}

	// While downloading, a queued part file (-26) is written and its server version saved on the part.
	[Fact]
	public void QueuedPartFile_OnArrival_IsSavedWithItsVersion()
	{
		SendPartCatalogue();
		Canvas.currentScreen = DownloadScr.gI();
		on(-26, d => { d.writeByte(1); d.writeShort(70); d.writeInt(2); d.writeByte(7); d.writeByte(8); });
		Canvas.currentScreen = null;
		Assert.Equal(new byte[] { 7, 8 }, Canvas.gamedata.ReadPartData("70", DownloadData.TYPE_CLOTHES));
		RMS.update();
		GameData.listPart = null;
		Canvas.gamedata = new GameData();
		Canvas.gamedata.onCheckVersionData(1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1);
		Assert.Equal(new[] { 3, -1 }, new int[] { GameData.getPart(7).versionData, GameData.getPart(7).versionDataComponent });
	}

	// Another player told to move walks there on its own and stands on arrival.
	[Fact]
	public void OtherPlayer_WalksToTheTargetAndStands()
	{
		SendActionCatalogue((1, ActionInfo.Type_Anim, "stand", 1), (2, ActionInfo.Type_Anim, "walk", 1));
		SendActionSets();
		for (int g = 0; g < 2; g++)
		{
			// The loaded skeletons, with the bone chain Base reads the head and hip from.
			GameData.objGender[g] = new GameObject("bone" + g);
			GameData.objGender[g].AddComponent<Animation>();
			Transform t = GameData.objGender[g].transform;
			foreach (string b in new[] { "root", "hip", "spine1", "spine2", "spine3", "neck", "head" })
			{
				Transform c = new GameObject(b).transform;
				c.parent = t;
				t = c;
			}
		}
		Canvas.avatar = new Avatar { ID = 42 };
		// Set 0 is the one an avatar starts on.
		Avatar a = new Avatar { ID = 50 };
		a.setMoveStandAction(0);
		a.createBody();
		Load.listPlayer.addElement(a);
		a.update();
		Canvas.currentScreen = GameScr.gI();
		GameScr.gI().onMove(50, new Vector3(30, 0, 40), 0, -1);
		Assert.Equal(2, a.action);
		for (int i = 0; i < 40; i++)
		{
			a.update();
		}
		Assert.Equal(new Vector3(30, 0, 40), a.transform.position);
		Assert.Equal(1, a.action);
	}
}
