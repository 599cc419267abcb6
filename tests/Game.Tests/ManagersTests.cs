/*
 * Tests of the managers and device hooks (in-app purchases, ads, pets, stables, the idol stage,
 * voice, profile pictures, location, AR, VR, downloads, music and video), each fed the server
 * message or platform callback the game would get. The static helpers build the server messages,
 * so one message layout serves several tests: pet lists and pets out (-89), stable updates wrapped
 * in a farm message, voice records (-81) and videos (-67). What the client sends back is read with
 * sent(), and static lists are emptied before use because they outlive each test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static TestGame;

// Managers, device features and downloads, driven through the game's own handlers. What the
// client sends is read back from a local socket that stands for the server.
public class ManagersTests
{
	/// <summary>
	/// Purchases waiting to go out or to be consumed are static, and they are cleared so no test
	/// sees another's.
	/// </summary>
	public ManagersTests()
	{
		boot();
		InAppManager.listPurchase.removeAllElements();
		InAppManager.listWaitConsume.removeAllElements();
	}

	/// <summary>
	/// A purchase goes to the server as -66 (product, then token) only when its JSON has a token
	/// and purchaseState 0. A state of 1, a missing token or text that isn't JSON send nothing.
	/// After the server's -66 reply nothing is left waiting to be consumed.
	/// </summary>
	[Theory]
	[InlineData("{\"productId\":\"gem1\",\"purchaseToken\":\"t1\",\"purchaseState\":0}", true)]
	[InlineData("{\"productId\":\"gem1\",\"purchaseToken\":\"t1\",\"purchaseState\":1}", false)]
	[InlineData("{\"productId\":\"gem1\",\"purchaseState\":0}", false)]
	[InlineData("paid", false)]
	public void OnlyACompletedPurchaseGoesToTheServer(string data, bool paid)
	{
		Canvas.avatar = new Avatar();
		listen();
		Main.main.JavaCompletePurchase(data);
		List<DataInputStream> s = sent(-66);
		Assert.Equal(paid ? 1 : 0, s.Count);
		if (paid)
		{
			Assert.Equal("gem1", s[0].readUTF());
			Assert.Equal("t1", s[0].readUTF());
			// The server credits it; the store may then consume it.
			on(-66, w => { w.writeUTF("gem1"); w.writeUTF("ok"); w.writeUTF(""); });
			Assert.Equal(0, InAppManager.listWaitConsume.size());
		}
	}

	/// <summary>
	/// With no avatar, update holds the purchase back. Once an avatar exists the purchase is sent,
	/// and the second update doesn't send it again.
	/// </summary>
	[Fact]
	public void APurchaseBeforeLoginIsSentOnceLoggedIn()
	{
		Canvas.avatar = null;
		listen();
		Main.main.JavaCompletePurchase("{\"productId\":\"p\",\"purchaseToken\":\"t\",\"purchaseState\":0}");
		InAppManager.update();
		Assert.Empty(sent(-66));
		Canvas.avatar = new Avatar();
		InAppManager.update();
		InAppManager.update();
		Assert.Single(sent(-66));
	}

	/// <summary>
	/// On Android a -67 with 12 and then one with 11 give exactly one reply, 11 followed by 0.
	/// </summary>
	[Fact]
	public void NoAdIsEverCachedForTheServersAdQuest()
	{
		RuntimePlatform was = Application.platform;
		Application.platform = RuntimePlatform.Android;
		listen();
		on(-67, w => w.writeByte(12));
		on(-67, w => w.writeByte(11));
		Application.platform = was;
		DataInputStream r = sent(-67).Single();
		Assert.Equal(11, r.readByte());
		Assert.Equal(0, r.readByte());
	}

	/// <summary>
	/// Building a Canvas leaves the Facebook name and token empty.
	/// </summary>
	[Fact]
	public void StartingTheGameSignsNoOneIntoFacebook()
	{
		new Canvas();
		Assert.Equal("", MyFaceBook.nameUserFB);
		Assert.Equal("", MyFaceBook.currentToken);
	}

	/// <summary>
	/// A pet list (-89 sub 1) for one owner, where each pet has a fixed block of fields and its
	/// boolean is true only for pet 2. The tests pass 0 as the trailing main id, yet expect pet 2
	/// as the main pet.
	/// </summary>
	static void petList(int owner, short main, params short[] pets)
	{
		on(-89, w =>
		{
			w.writeByte(1); w.writeInt(owner); w.writeShort(pets.Length);
			foreach (short id in pets)
			{
				w.writeShort(id); w.writeShort(0); w.writeUTF("p" + id); w.writeShort(0); w.writeShort(0);
				w.writeByte(20); w.writeByte(20); w.writeByte(0); w.writeShort(1); w.writeShort(2);
				w.writeBoolean(id == 2); w.writeShort(0); w.writeShort(0); w.writeShort(0);
			}
			w.writeShort(main);
		});
	}

	/// <summary>
	/// A second list without pet 1 removes it. Sub 8 with owner 7 and pet 2 empties the list and
	/// clears the owner's main pet.
	/// </summary>
	[Fact]
	public void AnotherPlayersPetsFollowTheServersList()
	{
		Canvas.avatar = new Avatar { ID = 1 };
		Avatar other = new Avatar { ID = 7 };
		Load.listPlayer.removeAllElements();
		Load.listPlayer.addElement(other);
		PetManager.listPet.removeAllElements();
		petList(7, 0, 1, 2);
		Assert.NotNull(PetManager.getPet(7, 1));
		Assert.Same(PetManager.getPet(7, 2), other.mainPet);
		Assert.Equal(2, other.IDmainPet);
		petList(7, 0, 2);
		Assert.Null(PetManager.getPet(7, 1));
		on(-89, w => { w.writeByte(8); w.writeInt(7); w.writeShort(2); });
		Assert.Equal(0, PetManager.listPet.size());
		Assert.Null(other.mainPet);
	}

	/// <summary>
	/// Marks one of owner 1's pets as out (-89 sub 7), with the id written twice, then lets the
	/// manager apply it.
	/// </summary>
	static void petsOut(short id)
	{
		on(-89, w => { w.writeByte(7); w.writeInt(1); w.writeByte(1); w.writeShort(id); w.writeShort(id); });
		PetManager.updatePet();
	}

	/// <summary>
	/// The pet info's model 5 gets a file, so the pets can build a model object whose visibility
	/// the test checks. Sub 6 with 21 stops pet updates and with 22 starts them again.
	/// </summary>
	[Fact]
	public void TheServerPicksWhichOfMyPetsAreOut()
	{
		Canvas.avatar = new Avatar { ID = 1 };
		PetManager.listPet.removeAllElements();
		PetManager.listPetInfo.removeAllElements();
		PetManager.listPetInfo.addElement(new PetInfo { IDmodel = 5 });
		File.WriteAllBytes(GameData.pathModelHouseItem + "5.modelHouse", new byte[] { 1 });
		petList(1, 0, 1, 2);
		PetManager.updatePet();
		petsOut(1);
		Assert.True(PetManager.getPet(1, 1).isUse);
		Assert.False(PetManager.getPet(1, 2).isUse);
		Assert.Equal(1, Canvas.avatar.IDmainPet);
		petsOut(2);
		// A pet out again is seen again; one put away is not.
		Assert.True(PetManager.getPet(1, 2).modelObj.activeSelf);
		Assert.False(PetManager.getPet(1, 1).modelObj?.activeSelf ?? false);
		on(-89, w => { w.writeByte(6); w.writeByte(21); });
		Assert.True(PetManager.stopUpdatePet);
		on(-89, w => { w.writeByte(6); w.writeByte(22); });
		Assert.False(PetManager.stopUpdatePet);
	}

	[Fact]
	public void AClearedFollowStopsBothPets()
	{
		Canvas.avatar = new Avatar { ID = 1 };
		PetManager.listPet.removeAllElements();
		petList(1, 0, 1, 2);
		// Sub 15 makes pet 2 follow pet 1, and sub 16 then clears the follow.
		on(-89, w => { w.writeByte(15); w.writeInt(1); w.writeShort(2); w.writeByte(0); w.writeShort(0); w.writeShort(0); w.writeInt(1); w.writeShort(1); });
		Assert.Same(PetManager.getPet(1, 1), PetManager.getPet(1, 2).petFollow);
		on(-89, w => { w.writeByte(16); w.writeInt(1); w.writeShort(1); w.writeInt(1); w.writeShort(2); });
		Assert.Null(PetManager.getPet(1, 2).petFollow);
	}

	/// <summary>
	/// The farm message starts with 8 (stables) and the sub-command. Its bytes are wrapped in a new
	/// Message so that the handler reads from the first byte.
	/// </summary>
	static void stable(sbyte sub, Action<DataOutputStream> w)
	{
		Message m = new Message(0);
		m.writer().writeByte(8);
		m.writer().writeByte(sub);
		w(m.writer());
		FarmMessageHandle.gI().onMessage(new Message(0, m.getData()));
	}

	/// <summary>
	/// A stable pet in stable 10 with the given id and state.
	/// </summary>
	static void stablePet(DataOutputStream w, short id, sbyte state)
	{
		w.writeShort(10); w.writeShort(id); w.writeByte(0); w.writeByte(state); w.writeByte(0); w.writeInt(5); w.writeInt(9);
	}

	/// <summary>
	/// Sub 0 replaces the whole list: two pets and then one leave one. Sub 1 sent twice for pet 3
	/// updates it to state 2 and doesn't add it twice. Sub 4 sets its heal status, and sub 5, with
	/// the pet id before the stable id, removes it.
	/// </summary>
	[Fact]
	public void StablePetsFollowTheFarmMessages()
	{
		stable(0, w => { w.writeShort(2); stablePet(w, 1, 0); stablePet(w, 2, 0); });
		stable(0, w => { w.writeShort(1); stablePet(w, 1, 0); });
		Assert.Equal(1, StableManager.listStablePet.size());
		stable(1, w => { w.writeShort(10); w.writeShort(3); w.writeByte(0); w.writeByte(0); w.writeByte(0); w.writeInt(0); w.writeInt(0); });
		stable(1, w => { w.writeShort(10); w.writeShort(3); w.writeByte(1); w.writeByte(2); w.writeByte(0); w.writeInt(0); w.writeInt(0); });
		Assert.Equal(2, StableManager.listStablePet.size());
		Assert.Equal(2, StableManager.getPet(10, 3).state);
		stable(4, w => { w.writeByte(0); w.writeShort(10); w.writeShort(3); w.writeByte(1); });
		Assert.Equal(1, StableManager.getPet(10, 3).statusHeal);
		stable(5, w => { w.writeShort(3); w.writeShort(10); });
		Assert.Null(StableManager.getPet(10, 3));
	}

	/// <summary>
	/// Message 82 sub 4 carries a player id and a flag. Only the flag for the own id 1 changes
	/// paintMainChar, so player 2's false leaves it true.
	/// </summary>
	[Fact]
	public void OnlyATopIdolMayWalkOnTheStage()
	{
		Canvas.avatar = new Avatar { ID = 1 };
		on(82, w => { w.writeByte(4); w.writeInt(1); w.writeBoolean(true); });
		on(82, w => { w.writeByte(4); w.writeInt(2); w.writeBoolean(false); });
		Assert.True(TopIdolManager.paintMainChar);
		on(82, w => { w.writeByte(4); w.writeInt(1); w.writeBoolean(false); });
		Assert.False(TopIdolManager.paintMainChar);
	}

	/// <summary>
	/// Tells the client of voice record id (-81 sub 2) along with its other fields.
	/// </summary>
	static void voice(int id)
	{
		on(-81, w =>
		{
			w.writeByte(2); w.writeInt(2); w.writeByte(1); w.writeInt(id); w.writeUTF("a"); w.writeInt(0);
			w.writeUTF(""); w.writeByte(0); w.writeShort(0); w.writeInt(4);
		});
	}

	/// <summary>
	/// On map 5 with voice on, two notices of record 50 bring one request (sub 3) for 50 and 2. The
	/// data reply starts playing 50, and sub 4 deletes the record and resets the playing id to -1.
	/// The map is put back for later tests.
	/// </summary>
	[Fact]
	public void OnTheIdolStageVoiceIsFetchedOnceAndPlayed()
	{
		Canvas.avatar = new Avatar { ID = 1 };
		Load.mapCurrent = 5;
		RecordPopup.isEnableVoice = true;
		listen();
		voice(50);
		voice(50);
		DataInputStream r = sent(-81).Single();
		Assert.Equal(3, r.readByte());
		Assert.Equal(50, r.readInt());
		Assert.Equal(2, r.readInt());
		on(-81, w => { w.writeByte(3); w.writeInt(50); w.writeShort(0); w.writeInt(4); w.write(new byte[] { 1, 2, 3, 4 }); });
		Assert.Equal(50, VoiceRecordManager.currentPlayRecordID);
		on(-81, w => { w.writeByte(4); w.writeInt(50); });
		Assert.Null(VoiceRecordManager.getVoiceRecord(50));
		Assert.Equal(-1, VoiceRecordManager.currentPlayRecordID);
		Load.mapCurrent = 0;
	}

	[Fact]
	public void MyProfilePictureIsKeptAndShown()
	{
		Canvas.avatar = new Avatar { ID = 1 };
		ProfileImageManager.myProfileImage = null;
		byte[] png = new Texture2D(2, 2).EncodeToPNG();
		// A picture for user 9 is stored but isn't the own one; only user 1's sets myProfileImage.
		foreach (int user in new[] { 9, 1 })
		{
			on(-63, w => { w.writeByte(0); w.writeByte(0); w.writeInt(user); w.writeShort(1); w.writeInt(png.Length); w.write(png); });
			ProfileImageManager.update();
			Assert.Equal(user == 1, ProfileImageManager.myProfileImage != null);
		}
		Assert.Equal(png.Length, Canvas.gamedata.getProfileImageData(9, 0).Length);
	}

	[Fact]
	public void LocationAndMockLocationAnswers()
	{
		listen();
		// Without a mock-location report, the answer to sub 1 is 0 and false.
		on(-47, w => w.writeByte(1));
		DataInputStream r = sent(-47).Single();
		Assert.Equal(0, r.readByte());
		Assert.False(r.readBoolean());
		Main.main.JavaCheckMockLocation("1");
		on(-47, w => w.writeByte(2));
		on(-47, w => w.writeByte(3));
		on(-47, w => w.writeByte(2));
		Main.main.JavaCheckMockLocation("x");
		// Only the second byte of each later answer is compared.
		Assert.Equal(new[] { 1, 1, 0, 0 }, sent(-47).Select(m => { m.readByte(); return (int)m.readByte(); }));
	}

	/// <summary>
	/// The camera's object is left inactive, and only changeFOV is called. Whatever the gesture's
	/// size, the tracked object's scale stays between 0.5 and 5.
	/// </summary>
	[Fact]
	public void InArTheGesturesTurnAndScaleTheTrackedObject()
	{
		GameObject go = new GameObject("cam");
		go.SetActive(false);
		CameraPlayer cam = go.AddComponent<CameraPlayer>();
		ARManager.isLoadAR = true;
		ARManager.trackingObj = new GameObject("ar");
		Canvas.currentScreen = null;
		cam.changeFOV(100000);
		Assert.Equal(5f, ARManager.trackingObj.transform.localScale.x);
		cam.changeFOV(-900);
		Assert.Equal(0.5f, ARManager.trackingObj.transform.localScale.x, 3);
		ARManager.isLoadAR = false;
	}

	[Fact]
	public void TheVrCommandSplitsTheScreen()
	{
		// The command is a toggle: on, the main camera's viewport is half wide, and off, it is
		// whole again.
		GameScr.gI().checkcommandAdmin("@vr");
		Assert.True(VRcam.VRmode);
		Assert.Equal(0.5f, Camera.main.rect.width);
		GameScr.gI().checkcommandAdmin("@vr");
		Assert.False(VRcam.VRmode);
		Assert.Equal(1f, Camera.main.rect.width);
	}

	/// <summary>
	/// With both bone files and loaded bundles removed, an update leaves the gender objects unset.
	/// As soon as the files exist, the next update loads both.
	/// </summary>
	[Fact]
	public void BoneBundlesArePolledUntilTheirFilesArrive()
	{
		foreach (string b in new[] { "gbone", "bbone" })
		{
			File.Delete(GameData.pathDataAnim + b + ".anim");
			LoadAssetFromBundle.main.DeleteAsset(-1, b);
		}
		GameData.objGender[0] = GameData.objGender[1] = null;
		GameData.needDownloadFullData = false;
		DownloadScr.gI().show();
		Canvas.gamedata.downloadNextObject();
		Canvas.gamedata.update();
		Assert.Null(GameData.objGender[0]);
		foreach (string b in new[] { "gbone", "bbone" })
		{
			File.WriteAllBytes(GameData.pathDataAnim + b + ".anim", new byte[] { 1 });
		}
		Canvas.gamedata.update();
		Assert.NotNull(GameData.objGender[0]);
		Assert.NotNull(GameData.objGender[1]);
	}

	[Fact]
	public void DownloadStatusIsSavedAndReadBack()
	{
		listen();
		DownloadScr.gI().show();
		DownloadData.isDownloadNewDataComplete = DownloadData.isDownloadFullDataComplete = false;
		// Two downloadNextObject calls with full data needed leave both flags set, and RMS.update
		// writes them under "statusDownload" for connectGetData to read back. With that key
		// deleted, both read back false.
		for (int i = 0; i < 2; i++)
		{
			GameData.needDownloadFullData = true;
			Canvas.gamedata.downloadNextObject();
		}
		RMS.update();
		DownloadData.isDownloadNewDataComplete = DownloadData.isDownloadFullDataComplete = false;
		Canvas.connectGetData();
		Assert.True(DownloadData.isDownloadNewDataComplete);
		Assert.True(DownloadData.isDownloadFullDataComplete);
		RMS.deleteKey("statusDownload");
		Canvas.connectGetData();
		Assert.False(DownloadData.isDownloadNewDataComplete || DownloadData.isDownloadFullDataComplete);
	}

	[Fact]
	public void ARequestedSongIsStoredWithTheMusic()
	{
		File.Delete(GameData.pathDataMusic + "321.m3");
		MyScreen.listAlreadyDownloadMusic.removeAllElements();
		MusicInfo song = new MusicInfo(321) { isNewMusic = true };
		GameData.listMusicInfo = new MyVector();
		GameData.listMusicInfo.addElement(song);
		// The same song arrives twice but is listed once, and its new flag is cleared.
		for (int i = 0; i < 2; i++)
		{
			on(-15, w => { w.writeByte(17); w.writeShort(321); w.writeInt(2); w.write(new byte[] { 5, 6 }); });
		}
		Assert.True(Canvas.gamedata.checkPartData("321", DownloadData.TYPE_MUSIC_INFO));
		Assert.Equal(1, MyScreen.listAlreadyDownloadMusic.size());
		Assert.False(song.isNewMusic);
	}

	/// <summary>
	/// A video message (-67 sub 21) of the given type for video 4, naming particle "77", followed
	/// by a byte and eight zero shorts.
	/// </summary>
	static void video(sbyte type)
	{
		on(-67, w =>
		{
			w.writeByte(21); w.writeByte(type); w.writeShort(4); w.writeUTF("77"); w.writeByte(80);
			for (int i = 0; i < 8; i++)
			{
				w.writeShort(0);
			}
		});
	}

	[Fact]
	public void AVideoIsAddedAndRemovedByTheServer()
	{
		// The particle file and an avatar with a transform are given, so adding the video can go
		// ahead.
		File.WriteAllBytes(GameData.pathDataPartical + "77.partical", new byte[] { 1 });
		Canvas.avatar = new Avatar { ID = 1, transform = new GameObject("a").transform };
		VideoManager.ClearData();
		video(VideoManager.ADD_VIDEO);
		Assert.Equal(1, VideoManager.listVideo.size());
		video(VideoManager.REMOVE_VIDEO);
		Assert.Equal(0, VideoManager.listVideo.size());
	}
}
