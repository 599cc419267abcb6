/*
 * Keeps locally cached game catalogue data in step with server versions and serves it to the rest
 * of the game from static lists. onCheckVersionData loads every cached record and marks the stale
 * categories. checkDownload then requests one category at a time, and each onXxxInfo reply parses
 * its record, queues changed per-item files in listDownloadObject and calls isPlaying to continue.
 * setDownloadSize and downloadNextObject keep a small window of file downloads running, and each
 * onXxxData reply writes a file and takes that file's version from the queue. When nothing
 * remains, isLoadBone is set and update loads the gender bone objects and animation clips before
 * login.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;

public class GameData
{
    /// <summary>
    /// Record names passed to RMS.loadRMS and RMS.saveRMS. Each one holds a cached catalogue record
    /// or version table, so renaming a constant leaves the data already saved under the old name
    /// unread.
    /// </summary>
    public const string nameAvatarPart = "A3DAvatarPart";
    public const string nameTreeInfo = "A3DTreeInfo";
    public const string nameVersionData = "A3DVersionData";
    public const string namePartData = "A3DPartData";
    public const string nameAnim = "A3DAnim";
    public const string nameMusic = "A3DMusic";
    public const string namePartical = "A3DPartical";
    public const string nameIconPartInfo = "A3DIconPartInfo";
    public const string nameProductInfo = "A3DProductInfo";
    public const string nameHouseItemInfo = "A3DHouseItemInfo";
    public const string nameIconHouseItemInfo = "A3DIconHouseItemInfo";
    public const string nameModelHouseItemInfo = "A3DModelHouseItemInfo";
    public const string nameActionInfo = "A3DActionInfo";
    public const string nameTextureFaceInfo = "A3DTextureFaceInfo";
    public const string nameTextureParInfo = "A3DTextureParInfo";
    public const string nameItemInventoryInfo = "A3DItemInventoryInfo";
    public const string nameEmotionInfo = "A3DEmotionInfo";
    public const string nameAnimFull = "A3DAnimFull";
    public const string nameMusicFull = "A3DMusicFull";
    public const string nameShopFull = "A3DShopFull";
    public const string nameNickNameFull = "A3DNickNameFull";
    public const string nameIconClanInfo = "A3DIconClanInfo";
    public const string nameSuportShop = "A3DSuportShop";
    public const string nameDataUpdate = "A3DDataUpdate080";
    public const string nameDataGift = "A3DDataGift";
    public const string nameInfoPet = "A3DInfoPet";

    /// <summary>
    /// Reference objects that carry every loaded animation clip. Index 0 is loaded from the "gbone"
    /// bundle and index 1 from "bbone", matching GIRL and BOY. getAnimForAvatar copies clips from
    /// here onto player objects.
    /// </summary>
    public static GameObject[] objGender = new GameObject[2];

    public static MyVector listItemInventory;
    public static MyVector listTypeMusic;
    /// <summary>
    /// Avatar parts parsed by readAvatarPart. getPart searches this array linearly and needs it to
    /// be non-null.
    /// </summary>
    public static ItemPart[] listPart;
    public static TreeIFarmnfo[] treeList;
    public static ProductInfo[] productList;
    /// <summary>
    /// Inside items (KindInOut 1) and outside items (KindInOut 2). readHouseItemInfo fills both and
    /// getHouseItemInfo searches them.
    /// </summary>
    public static HouseItemInfo[] houseItemList;
    public static HouseItemInfo[] houseItemListOutSide;
    public static MyVector[] listTopMusic;
    public static String[] nameTopMusic;
    public static MyVector[] listBeachTopMusic;
    public static String[] nameBeachTopMusic;
    public static MyVector[] listCityTopMusic;
    public static String[] nameCityTopMusic;
    /// <summary>
    /// Queue of per-item files still to fetch in this check. The first two or three entries are the
    /// ones in flight. Each file reply removes its own entry through getNewVersionCurrentObj before
    /// downloadNextObject starts the next one.
    /// </summary>
    public MyVector listDownloadObject = new MyVector();

    /// <summary>
    /// Gender codes that double as objGender indices. Avatar objects use a different coding, 1 for
    /// boy and 2 for girl, as AddAnimationClip shows.
    /// </summary>
    public const sbyte GIRL = 0, BOY = 1;

    /// <summary>
    /// Server version of the gift record from the last check, and the version of the record saved
    /// locally. onDataGift copies the first into the second.
    /// </summary>
    public short versionDataGift;
    public short versionDataGiftCur;

    /// <summary>
    /// Server version of the update record, copied to versionDataUpdateCur by onDataUpdate.
    /// </summary>
    public short versionDataUpdate;
    /// <summary>
    /// Counts info requests sent by checkDownload whose reply has not arrived yet. Each info
    /// handler decrements it, and isPlaying only moves on once it is back to 0.
    /// </summary>
    public sbyte nLoad = 0;

    /// <summary>
    /// curPart is the category index that isPlaying restarts checkDownload from, and totalPart is
    /// the number of stale categories onCheckVersionData found. totalPartSmall is a scratch count
    /// of files queued by the current info handler; it is reset to 0 before and after each handler.
    /// </summary>
    public static int curPart, totalPart, totalPartSmall;
    private static int curPartSmall = 0;

    /// <summary>
    /// Message shown on the download screen. addText and setText feed it from listText.
    /// </summary>
    public static TextDownload textCur = null;

    /// <summary>
    /// Lists parsed by readDataUpdate from the nameDataUpdate record.
    /// </summary>
    public static MyVector listDataUpdate;
    public static MyVector listFormulaUpdataRock;
    public static MyVector listFormulaUpdateItem;
    public static MyVector listDataGift;
    public static MyVector listParticleUpdate;

    /// <summary>
    /// Path prefixes set by the constructor. Ids and extensions are appended directly, so
    /// pathIconPartData + 5 + ".iconPart" names IconPart5.iconPart in the data folder.
    /// </summary>
    public static string pathPartData, pathDataMusic, pathDataAnim, pathDataPartical, pathIconPartData, pathIconHouseItem;
    public static string pathModelHouseItem, pathActionImg, pathTextureFace, pathTexturePar, pathProfileImage, pathIconClan;
    /// <summary>
    /// Seconds accumulated by update while isLoadBone is set. Login only logs it.
    /// </summary>
    private float timeLoadAnim;
    /// <summary>
    /// Locally saved versions, persisted by saveVersion and read back by loadVersion, where -1
    /// means no saved value yet. Fields without Cur are local too, despite their names:
    /// versionAvatarPart is the local value and versionPart below is the server one.
    /// </summary>
    public short versionAvatarPart = -1, versionTreeInfo = -1, versionTreeInfoNew = -1, versionBone = -1, versionAnim = -1, versionMusic = -1, versionPartical = -1, versionIconPart = -1, versionTreeHCur = -1, versionProductItemHCur = -1, versionItemHCur = -1, versionIconHCur = -1, versionModelHCur = -1, versionActionCur = -1, versionTextureFaceCur = -1, versionTextureParCur = -1, versionItemInventoryInfoCur = -1, versionEmotionInfoCur = -1, versionShopCur = -1, versionNickNameCur = -1, versionIconClanCur = -1, versionSuportShopCur = -1;
    public short versionDataUpdateCur = -1;
    public short versionPetInfo = -1, versionPetInfoCur = -1;
    /// <summary>
    /// Server versions stored by onCheckVersionData. A category handler copies one into its local
    /// counterpart once it has nothing left to download, for example versionAnim = versionAnimA in
    /// onAnimInfo.
    /// </summary>
    private short versionPart, verBone, versionAnimA, versionMusicA, verPartical, verIconPart, versionTreeH, versionProductItemH, versionItemH, versionIconH, versionModelH, versionAction, versionTextureFace, versionTexturePar, versionItemInventoryInfo, versionEmotionInfo, versionShopInfo, versionNickName, versionIconClan, versionSuportShopInfo;
    public bool isStart = true;
    /// <summary>
    /// isLoadBone drives bone and clip loading in update. isAddAnim makes the basic AddAnim pass
    /// run once per load.
    /// </summary>
    private bool doLogin, isAddAnim, isLoadBone;

    /// <summary>
    /// Catalogue lists shared across the game. Most are replaced wholesale by their reader or info
    /// handler, so a reference taken earlier can still point at the previous list.
    /// </summary>
    public static MyVector listMusicInfo;
    public static MyVector listParticalInfo;
    public static MyVector listIconPartInfo;
    public static MyVector listIconHouseInfo;
    public static MyVector listModelHouseInfo;
    public static MyVector listAnimInfo;
    public static MyVector listActionInfo;
    public static MyVector listTextureFace;
    public static MyVector listTextureParticle;
    public static MyVector listEmotionInfo;
    public static MyVector listEmotionTab;
    public static MyVector listShopInfo;
    public static MyVector listShopTabInfo;
    public static MyVector listNickNameInfo;
    public static MyVector listIconCLanInfo;
    public static MyVector listAllSuportItem;
    public static MyVector listSuportShopInfo;

    /// <summary>
    /// Extension of downloaded song files. checkPartData, ReadPartData, getPartData and deleteData
    /// all build song paths with it.
    /// </summary>
    private string fileMusic = ".m3";
    /// <summary>
    /// Song IDs the server lists as basic, appended by readMusicInfo and consulted by
    /// onVersionDataAnimMusic. This class only adds to it and never clears it.
    /// </summary>
    private MyVector listBasicMusic = new MyVector();

    /// <summary>
    /// One flag per catalogue category, indexed as in checkDownload's switch: 0 is avatar parts and
    /// 21 is pet info. onCheckVersionData sets the stale ones, and checkDownload clears each flag
    /// when its request is sent.
    /// </summary>
    private bool[] isLoad = new bool[22];
    /// <summary>
    /// currentInfoVersion is the record format tag this code writes. readHouseItemInfo reads the
    /// per-item action byte only from tag 34 on, and readAvatarPart reads the full price array only
    /// from tag 39 on. The save* tags hold what loadInfoVersion found, or -1 when nothing has been
    /// read yet.
    /// </summary>
    private short currentInfoVersion = 39, saveMainInfoVersion = -1, saveInfoHouseItem = -1, saveInfoAvatarPart = -1;
    /// <summary>
    /// Animation load state. isLoadAllAnim is recomputed on every updateLoadAnim call. The wedding
    /// and full flags record which AddAnim pass has started or finished.
    /// </summary>
    public bool isLoadAllAnim = false, isLoadWeddingAnim = false, isStartLoadWeddingAnim = false, isLoadFullAnim = false, isStartLoadFullAnim = false;
    /// <summary>
    /// Number of clip entries that were still pending at the last updateLoadAnim call.
    /// </summary>
    private int numAnimLoad = 0;
    /// <summary>
    /// Set while a getDownloadSize request is outstanding, so isPlaying sends it only once per
    /// check. onCheckVersionData clears it.
    /// </summary>
    private bool isWaitGetSize = false;
    private bool isLoadInfo = false;

    /// <summary>
    /// Number of downloads kept in flight beyond the first, so a value of 1 runs two files at once.
    /// downloadNextObject can raise it to 2 for small icon and texture types, and
    /// onCheckVersionData resets it to 1.
    /// </summary>
    private int CountRequest = 1;

    /// <summary>
    /// Login steps held in currentStepLogin. This class moves through CHECK_DATA, DOWN_DATA,
    /// LOAD_DATA, SELECT_SV and LOGIN.
    /// </summary>
    public const int STEP_GETIP = 1, STEP_CONNECT = 2, STEP_CHECK_DATA = 3, STEP_DOWN_DATA = 4, STEP_LOAD_DATA = 5, STEP_SELECT_SV = 6, STEP_LOGIN = 7, STEP_RECONNECT = 8;
    public static int currentStepLogin = 0;

    public static bool isReconnect = false;

    /// <summary>
    /// The constructor only sets the static path prefixes, so any static path read before a
    /// GameData exists is null.
    /// </summary>
    public GameData()
    {
        pathPartData = Application.persistentDataPath + "/";
        pathDataMusic = Application.persistentDataPath + "/";
        // Anim files share the data folder and carry a name prefix: fileName "x" becomes
        // Ani_x.anim.
        pathDataAnim = Application.persistentDataPath + "/Ani_";
        pathDataPartical = Application.persistentDataPath + "/";
        pathIconPartData = Application.persistentDataPath + "/IconPart";
        pathIconHouseItem = Application.persistentDataPath + "/IconHouse";
        pathModelHouseItem = Application.persistentDataPath + "/ModelHouse";
        pathActionImg = Application.persistentDataPath + "/IconAction";
        pathTextureFace = Application.persistentDataPath + "/TextureFace";
        pathTexturePar = Application.persistentDataPath + "/TexturePar";
        pathProfileImage = Application.persistentDataPath + "/ProfileImage";

        pathIconClan = Application.persistentDataPath + "/IcnCln";
    }

    /// <summary>
    /// Per-frame driver. While isLoadBone is set, it waits for both bone objects, runs AddAnim
    /// once, and then calls updateLoadAnim every frame until all clips are in, after which it hands
    /// over to server selection. Separately, it loads the wedding clips while a wedding is on.
    /// </summary>
    public void update()
    {
        if (isLoadBone)
        {
            timeLoadAnim += Time.deltaTime;
            if (objGender[0] == null)
            {
                // getObjectBytes can return null until the bundle is ready, so each slot is
                // retried every frame until both are filled.
                objGender[0] = LoadAssetFromBundle.main.getObjectBytes(-1, "gbone", "gbone");
            }
            if (objGender[1] == null)
            {
                objGender[1] = LoadAssetFromBundle.main.getObjectBytes(-1, "bbone", "bbone");
            }
            if (objGender[0] != null && objGender[1] != null)
            {
                if (!isAddAnim)
                {
                    // Basic clips are queued once per load. clearData resets isAddAnim so that a
                    // later load queues them again.
                    AddAnim(false, false);
                    isAddAnim = true;
                }
                else if (!isLoadAllAnim)
                {
                    DownloadScr.TimeNoSpeed = 0;
                    updateLoadAnim();
                }
                else if (currentStepLogin == STEP_LOAD_DATA)
                {				
					// Reached only after every basic clip is loaded. Switching to STEP_SELECT_SV
					// first makes this branch run once. With one server or none in the list, login
					// starts at once; otherwise it waits for the player to choose a server.
					Out.Log("STEP_SELECT_SV!!");
					currentStepLogin = STEP_SELECT_SV;
					if (DownloadScr.listSV.size() <= 1)
					{
						Login();
					}
                }
            }
        }

        EmotionInfo.updateIndex();

        // Wedding clips load lazily. The first wedding frame queues them with AddAnim(true, true),
        // and later frames only poll updateLoadAnim until isLoadAllAnim turns true. The camera
        // mode is then chosen by the current screen.
        if (WeddingScr.isOnWedding && !isLoadWeddingAnim)
        {
            if (!isStartLoadWeddingAnim)
            {
                // AddAnim sets isStartLoadWeddingAnim, so this call happens on the first wedding
                // frame only.
                AddAnim(true, true);
            }

            updateLoadAnim();
            if (isLoadAllAnim)
            {
                Out.Log("LOAD ANIM WEDDING COMPLETE!");
                isLoadWeddingAnim = true;
                if (Canvas.currentScreen == WaitingRoomScr.me)
                {
                    Main.myCamera.setCamera(2);
                }
                else
                {
                    Main.myCamera.setCamera(1);
                }
            }
        }
    }

    /// <summary>
    /// Ends the data phase. It starts the login call and clears isLoadBone so update goes idle. It
    /// then creates MenuMusic, or refreshes its song list if MenuMusic already exists.
    /// </summary>
    public void Login()
	{
		Main.doLogIn();	
		Out.Log("Load bone Ok, LOG IN " + timeLoadAnim);
		isLoadBone = false;
		DownloadScr.gI().stopMusic();
		textCur = new TextDownload("Loging in!", 1);
		currentStepLogin = STEP_LOGIN;
		if (MenuMusic.me == null)
		{
			MenuMusic.gI();
		}
		else
		{
			MenuMusic.gI().getListMusic();
		}
    }

    /// <summary>
    /// Returns the class to its pre-load state. It frees cached images, resets every animation
    /// flag, destroys both bone objects and empties the clip queues, so the next isLoadBone cycle
    /// reloads everything from the bundles.
    /// </summary>
    public void clearData()
    {
        clearDataImage();
        isLoadBone = false;
        isAddAnim = false;

        isLoadAllAnim = false;
        isLoadWeddingAnim = false;
        isStartLoadWeddingAnim = false;
        isLoadFullAnim = false;
        isStartLoadFullAnim = false;

        if (objGender[0] != null)
        {
            UnityEngine.Object.Destroy(objGender[0]);
        }
        objGender[0] = null;
        if (objGender[1] != null)
        {
            UnityEngine.Object.Destroy(objGender[1]);
        }
        objGender[1] = null;


        listAnim.removeAllElements();
        listAnim2.removeAllElements();

        // Forgetting the reported bundles lets removeVersionMissingBundle act on them again later.
        listRemoveVersionBundle.removeAllElements();
    }

    /// <summary>
    /// Frees the decoded images held by house items, icon parts, emotions, nicknames and clan
    /// icons. The metadata lists themselves stay.
    /// </summary>
    public void clearDataImage()
    {
        ClearImageHouseItemInfo();
        clearImageIconPartInfo();
        clearImageEmotionInfo();
        clearImageNickNameInfo();
        clearImageIconClan();
    }

    /// <summary>
    /// Builds the clip queues listAnim (boy, bundles prefixed "b@") and listAnim2 (girl, "g@") from
    /// listActionInfo. The flags select one of three passes: (false, false) takes basic non-wedding
    /// actions, (false, true) takes non-basic non-wedding actions, and (true, true) takes non-basic
    /// wedding actions. Only the basic pass empties the queues first; the others append. A bundle
    /// missing on disk is reported to removeVersionMissingBundle instead of being queued.
    /// </summary>
    public void AddAnim(bool loadAnimWedding, bool loadFullAnim)
    {
        Out.Log("AddAnim loadAnimWedding " + loadAnimWedding + " loadFullAnim " + loadFullAnim);

        string prefab1 = "b@";
        string prefab2 = "g@";

        isLoadWeddingAnim = false;
        if (loadAnimWedding)
        {
            isStartLoadWeddingAnim = true;
            // A wedding pass always uses the full filter, so basic actions are skipped in it.
            loadFullAnim = true;
        }
        else if (loadFullAnim)
        {
            isStartLoadFullAnim = true;
        }
        else
        {
            isStartLoadWeddingAnim = false;
            listAnim.removeAllElements();
            listAnim2.removeAllElements();
        }

        // Requires listActionInfo to be loaded, which loadActionInfo or onActionInfo does during
        // the check.
        for (int i = 0; i < listActionInfo.size(); i++)
        {
            ActionInfo action = (ActionInfo)listActionInfo.elementAt(i);

            // The four filters below keep only this pass's actions. An action's wedding flag must
            // equal loadAnimWedding, and its basic flag must be the opposite of loadFullAnim.
            if (!loadAnimWedding && ActionInfo.isActionWedding(action.type))
            {
                continue;
            }

            if (loadAnimWedding && !ActionInfo.isActionWedding(action.type))
            {
                continue;
            }

            if (!loadFullAnim && !ActionInfo.isActionBasic(action.type, action))
            {
                continue;
            }

            if (loadFullAnim && ActionInfo.isActionBasic(action.type, action))
            {
                continue;
            }

            // Set for wedding and basic actions, and passed to every AnimPlayer built for this
            // action.
            bool isNotLoadPath = false;
            if (ActionInfo.isActionWedding(action.type) || ActionInfo.isActionBasic(action.type, action))
            {
                isNotLoadPath = true;
            }

            // An anim id that is empty or "0" means the action has no clip for this slot. Actions
            // with IDAction 0 are skipped entirely.
            if (action.IDAction != 0 && action.IDAnim != string.Empty && action.IDAnim != "0")
            {
                // Each gender is checked and queued separately, so a clip that exists for only one
                // gender is still used for that gender. Looping actions pass true as the extra
                // AnimPlayer argument.
                if (Canvas.gamedata.checkPartData(prefab1 + action.IDAnim, -1))
                {
                    if (action.loop == 1)
                    {
                        listAnim.addElement(new AnimPlayer(isNotLoadPath, prefab1 + action.IDAnim, action.IDAnim, -1, true));
                    }
                    else
                    {
                        listAnim.addElement(new AnimPlayer(isNotLoadPath, prefab1 + action.IDAnim, action.IDAnim, -1));
                    }
                }
                else
                {
                    Canvas.gamedata.removeVersionMissingBundle(-1, prefab1 + action.IDAnim);
                }

                if (Canvas.gamedata.checkPartData(prefab2 + action.IDAnim, -1))
                {
                    if (action.loop == 1)
                    {
                        listAnim2.addElement(new AnimPlayer(isNotLoadPath, prefab2 + action.IDAnim, action.IDAnim, -1, true));
                    }
                    else
                    {
                        listAnim2.addElement(new AnimPlayer(isNotLoadPath, prefab2 + action.IDAnim, action.IDAnim, -1));
                    }
                }
                else
                {
                    Canvas.gamedata.removeVersionMissingBundle(-1, prefab2 + action.IDAnim);
                }
            }

            // The second clip is queued only when it differs from the first, so an action that
            // names the same clip twice loads it once.
            if (action.IDAction != 0 && action.IDAnim2 != string.Empty && action.IDAnim2 != "0" && action.IDAnim2 != action.IDAnim)
            {
                if (Canvas.gamedata.checkPartData(prefab1 + action.IDAnim2, -1))
                {
                    listAnim.addElement(new AnimPlayer(isNotLoadPath, prefab1 + action.IDAnim2, action.IDAnim2, -1));
                }
                else
                {
                    Canvas.gamedata.removeVersionMissingBundle(-1, prefab1 + action.IDAnim2);
                }

                if (Canvas.gamedata.checkPartData(prefab2 + action.IDAnim2, -1))
                {
                    listAnim2.addElement(new AnimPlayer(isNotLoadPath, prefab2 + action.IDAnim2, action.IDAnim2, -1));
                }
                else
                {
                    Canvas.gamedata.removeVersionMissingBundle(-1, prefab2 + action.IDAnim2);
                }
            }

            // Numbered variants ID_1 to ID_9 of a looping action are probed only at graphics level
            // above 2. All nine numbers are tried, with no stop at a gap. When the boy bundle
            // exists, both genders are queued without checking the girl bundle; when only the girl
            // bundle exists, just listAnim2 gets it.
            if (action.IDAction != 0 && action.loop == 1 && SettingPopup.realLevelGraphics > 2)
            {
                for (int j = 1; j < 10; j++)
                {
                    if (Canvas.gamedata.checkPartData(prefab1 + action.IDAnim + "_" + j, -1))
                    {
                        listAnim.addElement(new AnimPlayer(isNotLoadPath, prefab1 + action.IDAnim + "_" + j, action.IDAnim + "_" + j, -1));
                        listAnim2.addElement(new AnimPlayer(isNotLoadPath, prefab2 + action.IDAnim + "_" + j, action.IDAnim + "_" + j, -1));
                        // numAnimLoop is counted on the first pass only. With variants _1 and _3
                        // present it becomes 2, and isSetNumAnimLoop then stops later passes from
                        // adding to it.
                        if (!action.isSetNumAnimLoop)
                        {
                            action.numAnimLoop++;
                        }
                    }
                    else if (Canvas.gamedata.checkPartData(prefab2 + action.IDAnim + "_" + j, -1))
                    {
                        listAnim2.addElement(new AnimPlayer(isNotLoadPath, prefab2 + action.IDAnim + "_" + j, action.IDAnim + "_" + j, -1));
                        if (!action.isSetNumAnimLoop)
                        {
                            action.numAnimLoop++;
                        }
                    }
                }

                action.isSetNumAnimLoop = true;
            }
        }
    }

    /// <summary>
    /// Polls the clip queues once. Boy entries are polled first, and girl entries only after every
    /// boy entry has been fetched. Only entries with isWeddingAnim set are loaded here.
    /// isLoadAllAnim ends true only if no such entry is still unfetched. An entry whose bundle
    /// returns null stays pending and is retried on the next call.
    /// </summary>
    public void updateLoadAnim()
    {
        numAnimLoad = 0;
        isLoadAllAnim = true;
        for (int i = 0; i < listAnim.size(); i++)
        {
            AnimPlayer ap = (AnimPlayer)listAnim.elementAt(i);
            if (!ap.isGet)
            {
                if (ap.isWeddingAnim)
                {
                    numAnimLoad++;
                    isLoadAllAnim = false;
                    GameObject animObj = LoadAssetFromBundle.main.getObjectBytes(ap.sub_Cmd, ap.name, ap.name);
                    if (animObj != null)
                    {
                        ap.isGet = true;
                        // Gender index 1 is the boy reference object, matching listAnim.
                        AddAnimationClip(animObj, ap.ID, ap.name, ap.speed, ap.loop, 1);
                        UnityEngine.Object.Destroy(animObj);
                    }
                }
            }
        }

        if (isLoadAllAnim)
        {
            for (int i = 0; i < listAnim2.size(); i++)
            {
                AnimPlayer ap = (AnimPlayer)listAnim2.elementAt(i);
                if (!ap.isGet)
                {
                    if (ap.isWeddingAnim)
                    {
                        numAnimLoad++;
                        isLoadAllAnim = false;
                        GameObject animObj = LoadAssetFromBundle.main.getObjectBytes(ap.sub_Cmd, ap.name, ap.name);
                        if (animObj != null)
                        {
                            ap.isGet = true;
                            // Gender index 0 is the girl reference object, matching listAnim2.
                            AddAnimationClip(animObj, ap.ID, ap.name, ap.speed, ap.loop, 0);
                            UnityEngine.Object.Destroy(animObj);
                        }
                    }
                }
            }
        }

        if (isLoadAllAnim)
        {
            // By this point every source bundle object has been destroyed, so unused assets can be
            // released.
            Main.UnloadUnusedAssets();
        }
    }

    /// <summary>
    /// Copies the clip named nam from a freshly loaded bundle object onto objGender[gender] under
    /// the same name. A nonzero speed is a target duration: playback speed is clip length divided
    /// by it, so a 2 s clip with speed 4 plays at 0.5 and lasts 4 s. Speed 0 keeps normal playback
    /// speed. A missing Animation component or clip reports namePath to removeVersionMissingBundle
    /// so the file is fetched again. animObj is destroyed here in every case.
    /// </summary>
    private void AddAnimationClip(GameObject animObj, string nam, string namePath, float speed, bool loop, int gender)
    {
        Animation anim = animObj.GetComponent<Animation>();
        if (anim != null)
        {
            AnimationClip a = anim.GetClip(nam);
            if (a != null)
            {
                if (loop)
                {
                    a.wrapMode = WrapMode.Loop;
                }
                objGender[gender].animation.AddClip(a, nam);
                if (speed != 0)
                {
                    objGender[gender].animation[nam].speed = objGender[gender].animation[nam].length / speed;
                }
                else
                {
                    objGender[gender].animation[nam].speed = 1;
                }

                if (isStartLoadFullAnim)
                {
					// The avatar codes gender as 1 for boy and 2 for girl, unlike the 0/1 array
					// index used here.
					if((gender == BOY && Canvas.avatar.gender == 1) || (gender == GIRL && Canvas.avatar.gender == 2))
					{
						Canvas.avatar.AddClip(a, nam, speed);
					}
                }
            }
            else
            {
                Out.LogError("MISSING AnimationClip " + nam + " gender " + gender);
                removeVersionMissingBundle(-1, namePath);
            }
        }
        else
        {
            Out.LogError("MISSING Animation " + nam + " gender " + gender);
            removeVersionMissingBundle(-1, namePath);
        }
        UnityEngine.Object.Destroy(animObj);
    }

    /// <summary>
    /// Gives playerObj the clip nameAnim from the reference object of its gender. If the reference
    /// object lacks it, the matching queue is searched for entries whose ID equals nameAnim or
    /// contains nameAnim + "_". Those entries are loaded synchronously with getObjectBytesNOW and
    /// copied as they arrive. The search stops at the first matching entry that is already fetched,
    /// and after an exact match that does not loop.
    /// </summary>
    public void getAnimForAvatar(GameObject playerObj, string nameAnim, sbyte gender)
    {
        // Any gender other than BOY selects the girl slot 0.
        if (gender == BOY)
        {
            gender = 1;
        }
        else
        {
            gender = 0;
        }

        // If the reference object already has the clip, it is reused without touching the bundle.
        if (objGender[gender].animation.GetClip(nameAnim))
        {
            playerObj.animation.AddClip(objGender[gender].animation.GetClip(nameAnim), nameAnim);
        }
        else if (gender == 1)
        {
            for (int i = 0; i < listAnim.size(); i++)
            {
                AnimPlayer ap = (AnimPlayer)listAnim.elementAt(i);
                if (ap.ID == nameAnim || ap.ID.Contains(nameAnim + "_"))
                {
                    if (ap.isGet)
                    {
                        break;
                    }

                    GameObject animObj = LoadAssetFromBundle.main.getObjectBytesNOW(ap.sub_Cmd, ap.name);
                    if (animObj != null)
                    {
                        ap.isGet = true;
                        AddAnimationClip(animObj, ap.ID, ap.name, ap.speed, ap.loop, 1);
                        UnityEngine.Object.Destroy(animObj);
                        if (objGender[gender].animation.GetClip(ap.ID))
                        {
                            playerObj.animation.AddClip(objGender[gender].animation.GetClip(ap.ID), ap.ID);
                        }
                    }
                    // A looping clip keeps the search going, so its _1, _2 and later variants are
                    // loaded too.
                    if (ap.ID == nameAnim)
                    {
                        if (!ap.loop)
                        {
                            break;
                        }
                    }
                }
            }
        }
        else
        {
            for (int i = 0; i < listAnim2.size(); i++)
            {
                AnimPlayer ap = (AnimPlayer)listAnim2.elementAt(i);
                if (ap.ID == nameAnim || ap.ID.Contains(nameAnim + "_"))
                {
                    if (ap.isGet)
                    {
                        break;
                    }
                    GameObject animObj = LoadAssetFromBundle.main.getObjectBytesNOW(ap.sub_Cmd, ap.name);
                    if (animObj != null)
                    {
                        ap.isGet = true;
                        AddAnimationClip(animObj, ap.ID, ap.name, ap.speed, ap.loop, 0);
                        UnityEngine.Object.Destroy(animObj);
                        if (objGender[gender].animation.GetClip(ap.ID))
                        {
                            playerObj.animation.AddClip(objGender[gender].animation.GetClip(ap.ID), ap.ID);
                        }
                    }

                    // Same stopping rule as in the boy branch.
                    if (ap.ID == nameAnim)
                    {
                        if (!ap.loop)
                        {
                            break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Loads the pet clip bundle named nameAnim synchronously and copies its clip of the same name
    /// onto modelObj, looping it when asked. A missing bundle, component or clip leaves modelObj
    /// unchanged. modelObj must carry an Animation component.
    /// </summary>
    public void getAnimForPet(GameObject modelObj, string nameAnim, bool isLoop)
    {
        GameObject animObj = LoadAssetFromBundle.main.getObjectBytesNOW(-1, nameAnim);
        if (animObj != null)
        {
            Animation anim = animObj.GetComponent<Animation>();
            if (anim != null)
            {
                AnimationClip a = anim.GetClip(nameAnim);
                if (a != null)
                {
                    if (isLoop)
                    {
                        a.wrapMode = WrapMode.Loop;
                    }
                    modelObj.GetComponent<Animation>().AddClip(a, nameAnim);
                }
            }
            UnityEngine.Object.Destroy(animObj);
        }
    }

    /// <summary>
    /// Queues a download-screen message. If nothing is showing and nothing is waiting, the message
    /// becomes textCur directly; otherwise it waits in listText for setText.
    /// </summary>
    public static void addText(string text, short id)
    {
        TextDownload t = new TextDownload(text, id);
        if (textCur == null && listText.size() == 0)
        {
            textCur = t;
        }
        else
        {
            listText.addElement(t);
        }
    }

    /// <summary>
    /// Shows the oldest waiting message, if there is one. The id argument is not used, so every
    /// handler's call advances the queue by one.
    /// </summary>
    public static void setText(short id)
    {
        if (listText.size() > 0)
        {
            TextDownload t = (TextDownload)listText.elementAt(0);
            textCur = t;
            listText.removeElementAt(0);
        }
    }

    /// <summary>
    /// FIFO of waiting messages: entries are added at the end and taken from index 0.
    /// </summary>
    public static MyVector listText = new MyVector();

    /// <summary>
    /// When set, anim and music are treated as stale and fetched widely. downloadNextObject clears
    /// it once the queue empties and records the completion in DownloadData.
    /// </summary>
    public static bool needDownloadFullData = false;

    /// <summary>
    /// Starts a data check from the server's version list. It reloads the main format tag and the
    /// local versions, stores the server values, and resets counters and the file queue. Then, for
    /// each of the 22 categories in isLoad order, it parses the cached record and marks the
    /// category stale when the record is missing or its version differs. If anything is stale, the
    /// first request is sent; otherwise loading moves straight to STEP_LOAD_DATA.
    /// </summary>
    public void onCheckVersionData(short versionPart, short versionAnimA, short versionMusicA, short verPartical, short verImgIcon, short versionTreeH, short versionProductItemH, short versionItemH, short versionIconH, short versionModelH, short versionAction, short versionTextureFace, short versionTexturePar, short versionItemInventoryInfo, short versionEmotionInfo, short versionShopInfo, short versionNickName, short versionIconClan, short versionSuportShopInfo, short versionUpdate, short versionDataGift, short versionPetInfo1)
    {
        // Returns to a two-file download window for this check.
        CountRequest = 1;

        currentStepLogin = STEP_CHECK_DATA;
        // Loaded before the comparisons below, because the record readers look at the format tags.
        loadInfoVersion(string.Empty);
        loadVersion();

        this.versionPart = versionPart;
        this.versionAnimA = versionAnimA;
        this.versionMusicA = versionMusicA;
        this.verPartical = verPartical;
        this.verIconPart = verImgIcon;
        this.versionTreeH = versionTreeH;
        this.versionProductItemH = versionProductItemH;
        this.versionItemH = versionItemH;
        this.versionIconH = versionIconH;
        this.versionModelH = versionModelH;
        this.versionAction = versionAction;
        this.versionTextureFace = versionTextureFace;
        this.versionTexturePar = versionTexturePar;
        this.versionItemInventoryInfo = versionItemInventoryInfo;
        this.versionEmotionInfo = versionEmotionInfo;
        this.versionShopInfo = versionShopInfo;
        this.versionNickName = versionNickName;
        this.versionIconClan = versionIconClan;
        this.versionSuportShopInfo = versionSuportShopInfo;
        this.versionDataUpdate = versionUpdate;
        this.versionDataGift = versionDataGift;
        this.versionPetInfo = versionPetInfo1;

        // Counters restart for this check.
        totalPart = 0;
        curPart = 0;
        nLoad = 0;
        isLoad = new bool[22];
        isWaitGetSize = false;
        // A value of 100 lets isPlaying move on; below 100 it defers the next request.
        DownloadScr.perCurrent = 100;

        // The file queue is emptied, so entries from an earlier check are not carried over.
        listDownloadObject.removeAllElements();

        Out.printLine("---------VERSION-----------------------");
        Out.printLine("versionAvatarPart " + this.versionAvatarPart + " " + versionPart);
        Out.printLine("versionAnim " + this.versionAnim + " " + versionAnimA);
        Out.printLine("versionMusic " + this.versionMusic + " " + versionMusicA);
        Out.printLine("verPartical " + verPartical + " " + this.versionPartical);
        Out.printLine("verIconPart " + verIconPart + " " + this.versionIconPart);
        Out.printLine("versionTreeHCur " + this.versionTreeHCur + " " + versionTreeH);
        Out.printLine("versionProductItemHCur " + this.versionProductItemHCur + " " + versionProductItemH);
        Out.printLine("versionItemHCur " + this.versionItemHCur + " " + versionItemH);
        Out.printLine("versionIconHCur " + this.versionIconHCur + " " + versionIconH);
        Out.printLine("versionModelHCur " + this.versionModelHCur + " " + versionModelH);
        Out.printLine("versionActionCur " + this.versionActionCur + " " + versionAction);
        Out.printLine("versionTextureFaceCur " + this.versionTextureFaceCur + " " + versionTextureFace);
        Out.printLine("versionTextureParCur " + this.versionTextureParCur + " " + versionTexturePar);
        Out.printLine("versionItemInventoryInfoCur " + this.versionItemInventoryInfoCur + " " + versionItemInventoryInfo);
        Out.printLine("versionEmotionInfoCur " + this.versionEmotionInfoCur + " " + this.versionEmotionInfo);
        Out.printLine("versionShopCur " + this.versionShopCur + " " + versionShopInfo);
        Out.printLine("versionNickNameCur " + this.versionNickNameCur + " " + versionNickName);
        Out.printLine("versionIconClanCur " + this.versionIconClanCur + " " + versionIconClan);
        Out.printLine("versionSuportShopCur " + this.versionSuportShopCur + " " + versionSuportShopInfo);
        Out.printLine("versionDataUpdateCur " + this.versionDataUpdateCur + " " + versionUpdate);
        Out.printLine("versionPetInfoCur " + this.versionPetInfoCur + " " + versionPetInfo);

        Out.printLine("---------END VERSION-----------------------");

        // When bundled data is enabled, the versions shipped in Resources are loaded so that
        // per-item checks can treat bundled files as present.
        if (IncludeData)
        {
            loadVersionDataInclude();
        }

        // Each load* call sits first in its condition, so it runs whatever the version comparison
        // would decide. This is what fills the in-memory lists from cache even for categories that
        // are current. Avatar parts are also refetched whenever checkSaveVersionData is set.
        if (!loadAvatarPart() || this.versionAvatarPart != versionPart || checkSaveVersionData)
        {
            totalPart++;
            isLoad[0] = true;
        }

        // needDownloadFullData forces anim and music info to be refetched so that their handlers
        // can queue files widely.
        if (!loadAnimData() || this.versionAnim != versionAnimA || needDownloadFullData)
        {
            totalPart++;
            isLoad[1] = true;
        }

        if (!loadMusicInfo() || this.versionMusic != versionMusicA || needDownloadFullData)
        {
            totalPart++;
            isLoad[2] = true;
        }

        // Particles, house models and clan icons are also refetched under checkSaveVersionData,
        // which rebuilds the bundled version lists from the replies.
        if (!loadParticalInfo() || versionPartical != verPartical || checkSaveVersionData)
        {
            totalPart++;
            isLoad[3] = true;
        }
        if (!loadHouseItemInfo() || versionItemHCur != versionItemH)
        {
            totalPart++;
            isLoad[4] = true;
        }
        if (!loadHouseModelItem() || versionModelHCur != versionModelH || checkSaveVersionData)
        {
            totalPart++;
            isLoad[5] = true;
        }
        if (!loadTreeInfo() || versionTreeHCur != versionTreeH)
        {
            totalPart++;
            isLoad[6] = true;
        }
        if (!loadProductInfo() || versionProductItemHCur != versionProductItemH)
        {
            totalPart++;
            isLoad[7] = true;
        }
        if (!loadHouseIconItem() || versionIconHCur != versionIconH)
        {
            totalPart++;
            isLoad[8] = true;
        }
        if (!loadIconPartInfo() || verIconPart != versionIconPart)
        {
            totalPart++;
            isLoad[9] = true;
        }
        if (!loadActionInfo() || versionActionCur != versionAction)
        {
            totalPart++;
            isLoad[10] = true;
        }
        if (!loadTextureFaceInfo() || versionTextureFaceCur != versionTextureFace)
        {
            totalPart++;
            isLoad[11] = true;
        }
        if (!loadTextureParInfo() || versionTextureParCur != versionTexturePar)
        {
            totalPart++;
            isLoad[12] = true;
        }
        if (!loadItemInventoryInfo() || versionItemInventoryInfoCur != versionItemInventoryInfo)
        {
            totalPart++;
            isLoad[13] = true;
        }
        if (!loadEmotionInfo() || versionEmotionInfoCur != versionEmotionInfo)
        {
            totalPart++;
            isLoad[14] = true;
        }
        if (!loadShopInfo() || versionShopCur != versionShopInfo)
        {
            totalPart++;
            isLoad[15] = true;
        }
        if (!loadNickNameInfo() || versionNickNameCur != versionNickName)
        {
            totalPart++;
            isLoad[16] = true;
        }
        if (!loadIconClanInfo() || versionIconClanCur != versionIconClan || checkSaveVersionData)
        {
            totalPart++;
            isLoad[17] = true;
        }
        if (!loadSuportShopInfo() || versionSuportShopCur != versionSuportShopInfo)
        {
            totalPart++;
            isLoad[18] = true;
        }
        if (!loadDataUpdate() || versionDataUpdateCur != versionUpdate)
        {
            totalPart++;
            isLoad[19] = true;
        }
        if (!loadDataGift() || versionDataGiftCur != versionDataGift)
        {
            totalPart++;
            isLoad[20] = true;
        }
        if (!loadInfoPet() || versionPetInfoCur != versionPetInfo)
        {
            Out.Log("DOWNLOAD PetInfo!!!");
            totalPart++;
            isLoad[21] = true;
        }
        Out.Log("totalPart: " + totalPart);
        // Stale data was found, so cached bundles are dropped and clip state is reset. The first
        // request is sent for index 0 while curPart moves to 1; checkDownload itself skips forward
        // to the first flagged category.
        if (totalPart > 0)
        {
            LoadAssetFromBundle.main.DeleteAllAsset(true);
            clearData();
            checkDownload(curPart++);
        }
        else
        {
            // Nothing to fetch: the saved records are rewritten, and update starts loading bones
            // on the next frame.
            LoadAssetFromBundle.main.DeleteAllAsset(false);
            isLoadBone = true;
            saveMusicInfo();
            saveVersion();
            textCur = new TextDownload("loading data...", 1);
            currentStepLogin = STEP_LOAD_DATA;
        }
        // Tags the saved records as written in the current format.
        saveInfoVersion(string.Empty);
    }

    /// <summary>
    /// Each load* helper returns false when no record is saved, which marks its category stale.
    /// Otherwise it parses the record into the shared lists.
    /// </summary>
    private bool loadDataUpdate()
    {
        sbyte[] arr = RMS.loadRMS(nameDataUpdate);
        if (arr == null)
        {
            return false;
        }
        readDataUpdate(arr);
        return true;
    }

    /// <summary>
    /// Reads the format tag stored under "infoVersion" + subName into the field for that record. An
    /// empty subName is the main tag; "InfoHouseItem" and "InfoAvatarPart" are the two sub-records,
    /// and any other name is read and only logged. A missing record leaves the field unchanged.
    /// </summary>
    private void loadInfoVersion(string subName)
    {
        Out.printLine("--- loadInfoVersion "+ subName + " " + this.currentInfoVersion);
        sbyte[] arr = RMS.loadRMS("infoVersion" + subName);
        if (arr == null)
        {
            return;
        }

        DataInputStream dis = new DataInputStream(arr);
        short ver = dis.readShort();
        if (subName == string.Empty)
        {
            saveMainInfoVersion = ver;
        }
        else if (subName == "InfoHouseItem")
        {
            saveInfoHouseItem = ver;
        }
        else if (subName == "InfoAvatarPart")
        {
            saveInfoAvatarPart = ver;
        }
        Out.printLine("loadInfoVersion save " + ver);
    }

    /// <summary>
    /// Writes currentInfoVersion as the tag for subName. An IOException is swallowed, and the old
    /// tag stays in place.
    /// </summary>
    private void saveInfoVersion(string subName)
    {
        Out.printLine("--- saveInfoVersion " +subName + " " + currentInfoVersion);
        DataOutputStream dos = new DataOutputStream();
        try
        {
            dos.writeShort(currentInfoVersion);
            RMS.saveRMS("infoVersion" + subName, dos.toByteArray());
            dos.close();
        }
        catch (System.IO.IOException e)
        {
        }
    }

    public static void setSizeMsg(int size)
    {

    }

    public static void setByteRead()
    {

    }

    private void setCurPartSmall(int cur)
    {
        curPartSmall = cur;
        DownloadScr.gI().setCur(cur);
    }

    /// <summary>
    /// Sends the info request for the first flagged category at or after index and clears that
    /// flag, so each category is requested once per check. An unflagged index recurses to index +
    /// 1. Past the last case (21), nothing is sent. Progress and iWaitCheck are reset on every
    /// call, and the return value is always false.
    /// </summary>
    public bool checkDownload(int index)
    {
        DownloadScr.gI().resetPercent();
        iWaitCheck = -1;
        totalPartSmall = 0;
        setCurPartSmall(0);
        // Case numbers must match the isLoad indexes set in onCheckVersionData. Each request's
        // reply handler decrements nLoad.
        switch (index)
        {
            case 0:
                if (isLoad[0])
                {
                    isLoad[0] = false;
                    nLoad++;
                    // nLoad goes up for every request sent, and the reply handler brings it back
                    // down.
                    GlobalService.gI().getAvatarPart();
                }
                else
                {
                    checkDownload(index + 1);
                }
                break;
            case 1:
                if (isLoad[1])
                {
                    isLoad[1] = false;
                    GlobalService.gI().getVerDataAnimNew();
                    nLoad++;
                }
                else
                {
                    checkDownload(index + 1);
                }
                break;
            case 2:
                if (isLoad[2])
                {
                    isLoad[2] = false;
                    GlobalService.gI().getVerDataAnimMusic(2);
                    nLoad++;
                }
                else
                {
                    checkDownload(index + 1);
                }
                break;
            case 3:
                if (isLoad[3])
                {
                    isLoad[3] = false;
                    GlobalService.gI().getverDataPartical(3);
                    nLoad++;
                }
                else
                {
                    checkDownload(index + 1);
                }
                break;
            case 4:
                if (isLoad[4])
                {
                    isLoad[4] = false;
                    GlobalService.gI().getHouseData(8);
                    nLoad++;
                }
                else
                {
                    checkDownload(index + 1);
                }
                break;
            case 5:
                if (isLoad[5])
                {
                    isLoad[5] = false;
                    GlobalService.gI().getverDataHouseItem(10);
                    nLoad++;
                }
                else
                {
                    checkDownload(index + 1);
                }
                break;
            case 6:
                if (isLoad[6])
                {
                    isLoad[6] = false;
                    GlobalService.gI().getHouseData(6);
                    nLoad++;
                }
                else
                {
                    checkDownload(index + 1);
                }
                break;
            case 7:
                if (isLoad[7])
                {
                    isLoad[7] = false;
                    GlobalService.gI().getHouseData(7);
                    nLoad++;
                }
                else
                {
                    checkDownload(index + 1);
                }
                break;
            case 8:
                if (isLoad[8])
                {
                    isLoad[8] = false;
                    GlobalService.gI().getverDataHouseItem(9);
                    nLoad++;
                }
                else
                {
                    checkDownload(index + 1);
                }
                break;
            case 9:
                if (isLoad[9])
                {
                    isLoad[9] = false;
                    GlobalService.gI().getverDataPartical(5);
                    nLoad++;
                }
                else
                {
                    checkDownload(index + 1);
                }
                break;
            case 10:
                if (isLoad[10])
                {
                    isLoad[10] = false;
                    GlobalService.gI().getverDataHouseItem(12);
                    nLoad++;
                }
                else
                {
                    checkDownload(index + 1);
                }
                break;
            case 11:
                if (isLoad[11])
                {
                    isLoad[11] = false;
                    GlobalService.gI().getverDataHouseItem(13);
                    nLoad++;
                }
                else
                {
                    checkDownload(index + 1);
                }
                break;
            case 12:
                if (isLoad[12])
                {
                    isLoad[12] = false;
                    GlobalService.gI().getverDataHouseItem(14);
                    nLoad++;
                }
                else
                {
                    checkDownload(index + 1);
                }
                break;
            case 13:
                if (isLoad[13])
                {
                    isLoad[13] = false;
                    GlobalService.gI().getverDataHouseItem(16);
                    nLoad++;
                }
                else
                {
                    checkDownload(index + 1);
                }
                break;
            case 14:
                if (isLoad[14])
                {
                    isLoad[14] = false;
                    GlobalService.gI().getverDataHouseItem(18);
                    nLoad++;
                }
                else
                {
                    checkDownload(index + 1);
                }
                break;
            case 15:
                if (isLoad[15])
                {
                    isLoad[15] = false;
                    GlobalService.gI().getverDataHouseItem(19);
                    nLoad++;
                }
                else
                {
                    checkDownload(index + 1);
                }
                break;
            case 16:
                if (isLoad[16])
                {
                    isLoad[16] = false;
                    GlobalService.gI().getverDataHouseItem(20);
                    nLoad++;
                }
                else
                {
                    checkDownload(index + 1);
                }
                break;
            case 17:
                if (isLoad[17])
                {
                    isLoad[17] = false;
                    GlobalService.gI().getverDataHouseItem(21);
                    nLoad++;
                }
                else
                {
                    checkDownload(index + 1);
                }
                break;
            case 18:
                if (isLoad[18])
                {
                    isLoad[18] = false;
                    GlobalService.gI().getverDataHouseItem(22);
                    nLoad++;
                }
                else
                {
                    checkDownload(index + 1);
                }
                break;
            case 19:
                if (isLoad[19])
                {
                    isLoad[19] = false;
                    GlobalService.gI().getDataUpdate();
                    nLoad++;
                }
                else
                {
                    checkDownload(index + 1);
                }
                break;
            case 20:
                if (isLoad[20])
                {
                    isLoad[20] = false;
                    GlobalService.gI().getDataGift();
                    nLoad++;
                }
                else
                {
                    checkDownload(index + 1);
                }
                break;
            case 21:
                if (isLoad[21])
                {
                    isLoad[21] = false;
                    GlobalService.gI().getDataPet();
                    nLoad++;
                }
                else
                {
                    checkDownload(index + 1);
                }
                break;
            // Reached when no flagged index remains. Nothing is sent and nLoad stays the same,
            // which isPlaying treats as the end of the info phase.
            default:
                curPart--;
                break;
        }
        return false;
    }


    /// <summary>
    /// Writes every local version as a short in a fixed order. loadVersion must read the same
    /// order, so new fields can only be appended at the end.
    /// </summary>
    void saveVersion()
    {
        Out.printLine("saveVersion");
        DataOutputStream dos = new DataOutputStream();
        try
        {
            dos.writeShort(versionAvatarPart);
            dos.writeShort(versionTreeInfo);
            dos.writeShort(versionBone);
            dos.writeShort(versionAnim);
            dos.writeShort(versionMusic);
            dos.writeShort(versionPartical);
            dos.writeShort(versionIconPart);
            dos.writeShort(versionTreeHCur);
            dos.writeShort(versionProductItemHCur);
            dos.writeShort(versionItemHCur);
            dos.writeShort(versionIconHCur);
            dos.writeShort(versionModelHCur);
            dos.writeShort(versionActionCur);
            dos.writeShort(versionTextureFaceCur);
            dos.writeShort(versionTextureParCur);
            dos.writeShort(versionItemInventoryInfoCur);
            dos.writeShort(versionEmotionInfoCur);
            dos.writeShort(versionShopCur);
            dos.writeShort(versionNickNameCur);
            dos.writeShort(versionIconClanCur);
            dos.writeShort(versionSuportShopCur);
            dos.writeShort(versionDataGiftCur);
            dos.writeShort(versionDataUpdateCur);
            dos.writeShort(versionPetInfoCur);
            RMS.saveRMS(nameVersionData, dos.toByteArray());
            dos.close();
        }
        catch (System.IO.IOException e)
        {
        }
    }

    /// <summary>
    /// Reads the version table written by saveVersion. The first fifteen fields are always present.
    /// The later ones are read only while bytes remain, so a shorter record leaves those fields at
    /// their current value (-1 on a new instance), and their categories are then fetched. With no
    /// saved record, every local version stays unchanged.
    /// </summary>
    private void loadVersion()
    {
        sbyte[] arr = RMS.loadRMS(nameVersionData);
        if (arr == null)
        {
            return;
        }
        DataInputStream dis = new DataInputStream(arr);

        versionAvatarPart = dis.readShort();
        versionTreeInfo = dis.readShort();
        versionBone = dis.readShort();
        versionAnim = dis.readShort();
        versionMusic = dis.readShort();
        versionPartical = dis.readShort();
        versionIconPart = dis.readShort();
        versionTreeHCur = dis.readShort();
        versionProductItemHCur = dis.readShort();
        versionItemHCur = dis.readShort();
        versionIconHCur = dis.readShort();
        versionModelHCur = dis.readShort();
        versionActionCur = dis.readShort();
        versionTextureFaceCur = dis.readShort();
        versionTextureParCur = dis.readShort();
        if (dis.available() > 0)
        {
            versionItemInventoryInfoCur = dis.readShort();
        }
        if (dis.available() > 0)
        {
            versionEmotionInfoCur = dis.readShort();
        }
        if (dis.available() > 0)
        {
            versionShopCur = dis.readShort();
        }
        if (dis.available() > 0)
        {
            versionNickNameCur = dis.readShort();
        }
        if (dis.available() > 0)
        {
            versionIconClanCur = dis.readShort();
        }
        if (dis.available() > 0)
        {
            versionSuportShopCur = dis.readShort();
        }
        if (dis.available() > 0)
        {
            versionDataGiftCur = dis.readShort();
        }
        if (dis.available() > 0)
        {
            versionDataUpdateCur = dis.readShort();
        }
        if (dis.available() > 0)
        {
            versionPetInfoCur = dis.readShort();
        }
    }

    private bool loadInfoPet()
    {
        sbyte[] arr = RMS.loadRMS(nameInfoPet);
        if (arr == null)
        {
            return false;
        }
        readDataPet(arr);
        return true;
    }

    /// <summary>
    /// Parses the pet record in three consecutive sections: actions, pets and pet items. Each
    /// section is a short count followed by fixed-order fields, and it replaces the matching
    /// PetManager list. The sections have no markers, so the field order must match the record
    /// exactly.
    /// </summary>
    private void readDataPet(sbyte[] array)
    {
        Out.Log("--readDataPet");
        DataInputStream dis = new DataInputStream(array);

        // action
        short countAction = dis.readShort();
        PetManager.listPetActionInfo.removeAllElements();
        for (int i = 0; i < countAction; i++)
        {
            PetActionInfo action = new PetActionInfo();
            action.ID = dis.readShort();
            action.IDIcon = dis.readShort();
            action.type = dis.readByte();
            action.typeMoney = dis.readByte();
            action.Price = dis.readShort();
            action.isLoop = dis.readBoolean();
            action.name = dis.readUTF();
            action.IDAnim = dis.readUTF().Trim();
            action.IDAnim2 = dis.readUTF().Trim();
            action.IDParticle = dis.readShort();
            PetManager.listPetActionInfo.addElement(action);
        }

        short countInfo = dis.readShort();
        PetManager.listPetInfo.removeAllElements();
        for (int i = 0; i < countInfo; i++)
        {
            PetInfo info = new PetInfo();
            info.IDInfo = dis.readShort();
            info.type = dis.readByte();
            info.typeMoney = dis.readByte();
            info.Price = dis.readShort();
            info.IDIcon = dis.readShort();
            info.IDmodel = dis.readShort();
            info.IDtexture = dis.readShort();
            info.IDParticle = dis.readShort();
            info.nameHigh = dis.readByte();
            // Shadow size is stored in tenths: a byte of 15 gives 1.5.
            info.sizeShadow = dis.readByte() / 10f;
            info.name = dis.readUTF();
            info.info = dis.readUTF();

            // Per-action sizes for this pet, read as shorts after the text fields.
            short countSize = dis.readShort();
            for (int j = 0; j < countSize; j++)
            {
                info.sizeAction.addElement(dis.readShort());
            }
            PetManager.listPetInfo.addElement(info);
        }

        short countItem = dis.readShort();
        PetManager.listItemInfo.removeAllElements();
        for (int i = 0; i < countItem; i++)
        {
            PetItemInfo info = new PetItemInfo();
            info.IDinfo = dis.readShort();
            info.type = dis.readByte();
            info.IDIcon = dis.readShort();
            info.IDmodel = dis.readShort();
            info.name = dis.readUTF();
            info.info = dis.readUTF();
            info.useMulti = dis.readByte();
            info.typeMoney = dis.readByte();
            info.Price = dis.readShort();
            info.timeExp = dis.readUTF();
            PetManager.listItemInfo.addElement(info);
        }
    }

    /// <summary>
    /// Reply for isLoad[21]. It parses the record, records the server version as local, stores the
    /// raw bytes as the cache and continues through isPlaying. Whole-record categories like this
    /// one queue no files, so their version advances at once.
    /// </summary>
    public void onDataPet(sbyte[] data, sbyte cmd)
    {
        nLoad--;
        totalPartSmall = 0;
        readDataPet(data);
        setText(cmd);
        versionPetInfoCur = versionPetInfo;
        saveVersion();
        saveDataPet(data);

        DownloadScr.perCurrent = 100;
        totalPartSmall = 0;
        isPlaying();
    }

    void saveDataPet(sbyte[] data)
    {
        RMS.saveRMS(nameInfoPet, data);
    }

    private bool loadDataGift()
    {
        sbyte[] arr = RMS.loadRMS(nameDataGift);
        if (arr == null)
        {
            return false;
        }
        readDataGift(arr);
        return true;
    }

    /// <summary>
    /// Rebuilds listDataGift from a short count of fixed-layout entries.
    /// </summary>
    private void readDataGift(sbyte[] array)
    {
        DataInputStream dis = new DataInputStream(array);
        short size = dis.readShort();
        listDataGift = new MyVector();
        for (int i = 0; i < size; i++)
        {
            DataGiftInfo t = new DataGiftInfo();
            t.ID = dis.readShort();
            t.name = dis.readUTF();
            Out.printLine2("readDataGift: " + t.ID +"   "+ t.name);
            t.idIcon = dis.readShort();
            t.idAnim_1 = dis.readShort();
            t.idAnim_2 = dis.readShort();
            t.idAnim_3 = dis.readShort();
            t.timeOpen = dis.readShort();
            listDataGift.addElement(t);
        }

    }

    /// <summary>
    /// Reply for isLoad[20], following the same sequence as onDataPet.
    /// </summary>
    public void onDataGift(sbyte[] data, sbyte cmd)
    {
        Out.printLine2("onDataGift");
        nLoad--;
        totalPartSmall = 0;
        readDataGift(data);
        setText(cmd);
        versionDataGiftCur = versionDataGift;
        saveVersion();
        saveDataGift(data);

        DownloadScr.perCurrent = 100;
        totalPartSmall = 0;
        isPlaying();
    }

    void saveDataGift(sbyte[] data)
    {
        RMS.saveRMS(nameDataGift, data);
    }

    /// <summary>
    /// Linear search by ID. Requires listDataGift to be loaded.
    /// </summary>
    public static DataGiftInfo getDataGiftInfo(int id)
    {
        for (int i = 0; i < listDataGift.size(); i++)
        {
            DataGiftInfo t = (DataGiftInfo)listDataGift.elementAt(i);
            Out.printLine2("getDataGiftInfo: " + t.name + "   " + t.ID + "   " + id);
            if (t.ID == id)
            {
                return t;
            }
        }
        return null;
    }

    /// <summary>
    /// Continues the check after a reply. With no info request pending, it sends the next one,
    /// unless the current step's progress is under 100; in that case it only stores curPart + 1 in
    /// iWaitCheck and returns. Once nothing was sent and nothing is deferred, it asks for the size
    /// of the queued files. With an empty queue and the size step complete, it instead ends the
    /// data phase and switches to STEP_LOAD_DATA.
    /// </summary>
    public void isPlaying()
    {
        if (nLoad == 0)
        {
            if (DownloadScr.perCurrent < 100f)
            {
                iWaitCheck = curPart + 1;
                return;
            }

            // Restarting from curPart is harmless even when categories were skipped, because their
            // flags were cleared when they were sent.
            checkDownload(curPart);
            if (curPart < totalPart)
            {
                curPart++;
            }
        }

        // checkDownload has just reset iWaitCheck, so this block runs only when that call sent
        // nothing and nLoad is still 0.
        if (nLoad == 0 && iWaitCheck == -1)
        {
            // The size request goes out once per check. setDownloadSize handles the reply and
            // starts the downloads.
            if (!isWaitGetSize && listDownloadObject.size() > 0)
            {
                isWaitGetSize = true;
                GlobalService.gI().getDownloadSize(listDownloadObject);
            }
            if (!isWaitGetSize && listDownloadObject.size() <= 0 && DownloadScr.gI().isDownloadSizeComplete())
            {
                Out.Log("END DOWNLOAD CCCCCCCC");
                isLoadBone = true;
                saveMusicInfo();
                saveVersion();

                // The bundled version lists are written only when checkSaveVersionData is set;
                // otherwise saveVersionDataInclude returns at once.
                saveVersionDataInclude();

                textCur = new TextDownload("loading data...", 1);
                currentStepLogin = STEP_LOAD_DATA;
            }
            else
            {
                Out.Log("Wait get size!");
            }
        }
    }

    /// <summary>
    /// Handles the total-size reply. A size over 5,000,000 starts the screen's music. The first two
    /// queued files start downloading, plus a third when the window is already 2. setText shows the
    /// next waiting message.
    /// </summary>
    public void setDownloadSize(int size)
    {
        if (size > 5 * 1000 * 1000)
        {
        	DownloadScr.gI().startMusic();
        }
        DownloadScr.gI().setSizeDownload(size);

        if (listDownloadObject.size() > 0)
        {
            currentStepLogin = STEP_DOWN_DATA;
            DownloadObject d = (DownloadObject)listDownloadObject.elementAt(0);
            d.startDownload();
            setText(0);
        }

        if (listDownloadObject.size() > 1)
        {
            DownloadObject d = (DownloadObject)listDownloadObject.elementAt(1);
            d.startDownload();
        }

        if (listDownloadObject.size() > 2 && CountRequest >= 2)
        {
            DownloadObject d = (DownloadObject)listDownloadObject.elementAt(2);
            d.startDownload();
        }
    }

    /// <summary>
    /// Returns the support shop with the given ID, or null when the list is not loaded or has no
    /// such entry.
    /// </summary>
    public static SuportShop getSuportShopInfo(sbyte idShop)
    {
        if (listSuportShopInfo == null)
        {
            return null;
        }
        for (int i = 0; i < listSuportShopInfo.size(); i++)
        {
            SuportShop t = (SuportShop)listSuportShopInfo.elementAt(i);
            if (t.ID == idShop)
            {
                return t;
            }
        }
        return null;
    }

    /// <summary>
    /// Finds the reply's queue entry by type and ID among the in-flight slots: indexes 0 and 1,
    /// plus 2 when the window is 2. It removes that entry and returns its newVersion. It returns -1
    /// without touching the queue when the download screen is not showing or no slot matches.
    /// Callers use it to record a saved file's version and, after a failed write, simply to drop
    /// the entry.
    /// </summary>
    public int getNewVersionCurrentObj(short ID, sbyte type)
    {
        int ver = -1;
        if (Canvas.currentScreen != DownloadScr.gI())
        {
            return ver;
        }

        bool isRemove = false;
        if (listDownloadObject.size() > 0)
        {
            DownloadObject t = (DownloadObject)listDownloadObject.elementAt(0);
            if (t.type == type && t.ID == ID)
            {
                ver = t.newVersion;
                listDownloadObject.removeElementAt(0);
                isRemove = true;
            }
        }

        // Only the first match is removed; isRemove stops a later slot with the same key from
        // being taken as well.
        if (!isRemove && listDownloadObject.size() > 1)
        {
            DownloadObject t = (DownloadObject)listDownloadObject.elementAt(1);
            if (t.type == type && t.ID == ID)
            {
                ver = t.newVersion;
                listDownloadObject.removeElementAt(1);
                isRemove = true;
            }
        }

        if (!isRemove && listDownloadObject.size() > 2 && CountRequest >= 2)
        {
            DownloadObject t = (DownloadObject)listDownloadObject.elementAt(2);
            if (t.type == type && t.ID == ID)
            {
                ver = t.newVersion;
                listDownloadObject.removeElementAt(2);
            }
        }

        return ver;
    }

    /// <summary>
    /// Same lookup keyed by file name, used for anim files whose queue entries carry a name instead
    /// of an ID.
    /// </summary>
    public int getNewVersionCurrentObj(string fileName, sbyte type)
    {
        int ver = -1;
        if (Canvas.currentScreen != DownloadScr.gI())
        {
            return ver;
        }

        bool isRemove = false;
        if (listDownloadObject.size() > 0)
        {
            DownloadObject t = (DownloadObject)listDownloadObject.elementAt(0);
            if (t.type == type && t.fileName == fileName)
            {
                ver = t.newVersion;
                listDownloadObject.removeElementAt(0);
                isRemove = true;
            }
        }

        if (!isRemove && listDownloadObject.size() > 1)
        {
            DownloadObject t = (DownloadObject)listDownloadObject.elementAt(1);
            if (t.type == type && t.fileName == fileName)
            {
                ver = t.newVersion;
                listDownloadObject.removeElementAt(1);
                isRemove = true;
            }
        }

        if (!isRemove && listDownloadObject.size() > 2 && CountRequest >= 2)
        {
            DownloadObject t = (DownloadObject)listDownloadObject.elementAt(2);
            if (t.type == type && t.fileName == fileName)
            {
                ver = t.newVersion;
                listDownloadObject.removeElementAt(2);
            }
        }

        return ver;
    }

    /// <summary>
    /// Music variant. It matches TYPE_MUSIC or TYPE_MUSIC_INFO entries by ID and returns the
    /// entry's newVersion and newVersion2 as x and y. It returns (-1, -1) when nothing matches or
    /// the download screen is not showing.
    /// </summary>
    public Vector2 getNewVersionCurrentObj2(short ID)
    {
        Vector2 ver = new Vector2(-1, -1);
        if (Canvas.currentScreen != DownloadScr.gI())
        {
            return ver;
        }

        bool isRemove = false;
        if (listDownloadObject.size() > 0)
        {
            if (listDownloadObject.size() > 0)
            {
                DownloadObject t = (DownloadObject)listDownloadObject.elementAt(0);
                if (t.type == DownloadObject.TYPE_MUSIC || t.type == DownloadObject.TYPE_MUSIC_INFO)
                {
                    if (t.ID == ID)
                    {
                        ver.x = t.newVersion;
                        ver.y = t.newVersion2;
                        listDownloadObject.removeElementAt(0);
                        isRemove = true;
                    }
                }
            }

            if (!isRemove && listDownloadObject.size() > 1)
            {
                DownloadObject t = (DownloadObject)listDownloadObject.elementAt(1);
                if (t.type == DownloadObject.TYPE_MUSIC || t.type == DownloadObject.TYPE_MUSIC_INFO)
                {
                    if (t.ID == ID)
                    {
                        ver.x = t.newVersion;
                        ver.y = t.newVersion2;
                        listDownloadObject.removeElementAt(1);
                        isRemove = true;
                    }
                }
            }

            if (!isRemove && listDownloadObject.size() > 2 && CountRequest >= 2)
            {
                DownloadObject t = (DownloadObject)listDownloadObject.elementAt(2);
                if (t.type == DownloadObject.TYPE_MUSIC || t.type == DownloadObject.TYPE_MUSIC_INFO)
                {
                    if (t.ID == ID)
                    {
                        ver.x = t.newVersion;
                        ver.y = t.newVersion2;
                        listDownloadObject.removeElementAt(2);
                    }
                }
            }
        }

        return ver;
    }

    /// <summary>
    /// Called after every file reply, once that reply's entry has been removed. The in-flight
    /// entries now sit at indexes 0 to CountRequest - 1, so the entry at index CountRequest is the
    /// next unstarted one. Starting an icon or texture file while the window is 1 raises the window
    /// to 2 and also starts index 2. With too few entries to fill the window, any unstarted ones
    /// are started. With an empty queue and sizes complete, the data phase ends as in isPlaying.
    /// </summary>
    public void downloadNextObject()
    {
        if (Canvas.currentScreen != DownloadScr.gI())
        {
            return;
        }

        if (listDownloadObject.size() > CountRequest)
        {
            DownloadObject t = (DownloadObject)listDownloadObject.elementAt(CountRequest);
            t.startDownload();

            if (CountRequest == 1)
            {
                if (t.type == DownloadObject.TYPE_HOUSE_ICON || t.type == DownloadObject.TYPE_ICON_CLAN
                    || t.type == DownloadObject.TYPE_ICON_PARTICLE || t.type == DownloadObject.TYPE_TEX_FACE
                    || t.type == DownloadObject.TYPE_TEX_PAR)
                {
                    if (listDownloadObject.size() > 2)
                    {
                        Out.Log("# REQUEST 2 OJB " + t.type);
                        CountRequest = 2;
                        DownloadObject t2 = (DownloadObject)listDownloadObject.elementAt(2);
                        t2.startDownload();
                    }
                }
            }
        }
        else if (listDownloadObject.size() > 0)
        {
            // Fallback for the last few entries: starts whatever is left that never started.
            Out.Log("CHECK OBJ NOT DOWNLOAD " + listDownloadObject.size() + " " + CountRequest);
            for (int i = 0; i < listDownloadObject.size(); i++)
            {
                DownloadObject d = (DownloadObject)listDownloadObject.elementAt(i);
                if (!d.isStartDownload)
                {
                    d.startDownload();
                }
            }
        }
        else if (listDownloadObject.size() <= 0 && DownloadScr.gI().isDownloadSizeComplete())
        {
            Out.Log("END DOWNLOAD DDDDDDD");
            isLoadBone = true;
            saveMusicInfo();
            saveVersion();

            saveVersionDataInclude();

            textCur = new TextDownload("loading data...", 1);
            currentStepLogin = STEP_LOAD_DATA;

            // A completed full download records its progress. The new-data stage is marked first,
            // and the full-data stage is marked on a later completion.
            if (needDownloadFullData)
            {
                Out.Log("Save isDownloadFullDataComplete!!!!");
                needDownloadFullData = false;
                if (!DownloadData.isDownloadNewDataComplete)
                {
                    DownloadData.isDownloadNewDataComplete = true;
                }
                else
                {
                    DownloadData.isDownloadFullDataComplete = true;
                }
                DownloadData.gI().saveStatusDownload();
            }
        }
    }

    /// <summary>
    /// Linear search by part ID. Requires listPart to be loaded.
    /// </summary>
    public static ItemPart getPart(short id)
    {
        for (int i = 0; i < listPart.Length; i++)
        {
            ItemPart t = listPart[i];
            if (t.ID == id)
            {
                return t;
            }
        }
        return null;
    }

    /// <summary>
    /// Reply for isLoad[6]. The raw record becomes the cache and is parsed into treeList. The local
    /// version advances at once, because trees queue no files.
    /// </summary>
    public void onGet_Tree_Info(sbyte[] data)
    {
        RMS.saveRMS(nameTreeInfo, data);
        readTreeInfo(data);
        versionTreeHCur = versionTreeH;
        DownloadScr.perCurrent = 100;
        saveVersion();
        nLoad--;
        isPlaying();
    }

    private bool loadTreeInfo()
    {
        sbyte[] arr = RMS.loadRMS(nameTreeInfo);
        if (arr == null)
        {
            return false;
        }
        readTreeInfo(arr);
        return true;
    }

    /// <summary>
    /// Tree record: the count is a signed byte, so it holds at most 127 entries, followed by
    /// fixed-order fields per tree.
    /// </summary>
    void readTreeInfo(sbyte[] data)
    {
        DataInputStream dis = new DataInputStream(data);
        sbyte size = dis.readByte();
        Debug.Log("Tree Info size: " + size);
        treeList = new TreeIFarmnfo[size];
        for (int i = 0; i < size; i++)
        {
            treeList[i] = new TreeIFarmnfo();
            treeList[i].IDTree = dis.readByte();
            treeList[i].name = dis.readUTF().Trim();
            treeList[i].price = dis.readInt();
            treeList[i].lifeTime = dis.readInt();
            treeList[i].IDProduct = dis.readShort();
            treeList[i].productCount = dis.readShort();
            treeList[i].IDIcon = dis.readShort();
            treeList[i].IDModel = dis.readShort();
            treeList[i].LV = dis.readByte();
            treeList[i].XP = dis.readShort();
            treeList[i].price2 = dis.readInt();
        }
    }

    public static TreeIFarmnfo getTreeInfo(sbyte idTree)
    {
        for (int i = 0; i < treeList.Length; i++)
        {
            if (treeList[i].IDTree == idTree)
            {
                return treeList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Reply for isLoad[7], handled the same way as the tree record.
    /// </summary>
    public void onGet_product_Info(sbyte[] data)
    {
        RMS.saveRMS(nameProductInfo, data);
        readProductInfo(data);
        versionProductItemHCur = versionProductItemH;
        DownloadScr.perCurrent = 100;
        saveVersion();
        nLoad--;
        isPlaying();
    }

    private bool loadProductInfo()
    {
        sbyte[] arr = RMS.loadRMS(nameProductInfo);
        if (arr == null)
        {
            return false;
        }
        readProductInfo(arr);
        return true;
    }

    /// <summary>
    /// Product record with a short count. IDs from 500 up are placed on tab 1; the rest keep
    /// ProductInfo's default tab.
    /// </summary>
    void readProductInfo(sbyte[] data)
    {
        DataInputStream dis = new DataInputStream(data);
        short size = dis.readShort();
        Out.Log("Product Info size: " + size);
        productList = new ProductInfo[size];
        for (int i = 0; i < size; i++)
        {
            productList[i] = new ProductInfo();
            productList[i].IDProduct = dis.readShort();
            productList[i].name = dis.readUTF().Trim();
            productList[i].price = dis.readInt();
            productList[i].IDIcon = dis.readShort();
            if (productList[i].IDProduct >= 500)
            {
                productList[i].Tab = 1;
            }
        }
    }

    public static ProductInfo getProductInfo(short idProduct)
    {
        for (int i = 0; i < productList.Length; i++)
        {
            if (productList[i].IDProduct == idProduct)
            {
                return productList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Reply for isLoad[4]. The record is tagged with the current format before parsing, so
    /// readHouseItemInfo reads the action byte that this format includes.
    /// </summary>
    public void onGet_house_item_Info(sbyte[] data)
    {
        RMS.saveRMS(nameHouseItemInfo, data);
        saveInfoHouseItem = currentInfoVersion;
        saveInfoVersion("InfoHouseItem");
        readHouseItemInfo(data);
        versionItemHCur = versionItemH;
        DownloadScr.perCurrent = 100;
        saveVersion();
        nLoad--;
        isPlaying();
    }

    private bool loadHouseItemInfo()
    {
        sbyte[] arr = RMS.loadRMS(nameHouseItemInfo);
        if (arr == null)
        {
            return false;
        }
        readHouseItemInfo(arr);
        return true;
    }

    /// <summary>
    /// Parses the house item record: outside items (KindInOut 2), then inside items (KindInOut 1),
    /// each with an action byte only from tag 34 on. Optional sections follow in a fixed order,
    /// each read only while bytes remain. They are sale data for items already parsed, stable pets
    /// and their foods, and two owner flags. A later section can only be present if every earlier
    /// one is.
    /// </summary>
    void readHouseItemInfo(sbyte[] data)
    {
        // onCheckVersionData does not load this sub-record's tag, so it is read here the first
        // time it is needed.
        if (saveInfoHouseItem == -1)
        {
            loadInfoVersion("InfoHouseItem");
        }

        DataInputStream dis = new DataInputStream(data);
        short size = dis.readShort();
        Out.Log("House Item Info OUT size: " + size);
        houseItemListOutSide = new HouseItemInfo[size];
        for (int i = 0; i < size; i++)
        {
            houseItemListOutSide[i] = new HouseItemInfo();
            houseItemListOutSide[i].IDInfo = dis.readShort();
            houseItemListOutSide[i].name = dis.readUTF().Trim();
            houseItemListOutSide[i].price = dis.readInt();
            houseItemListOutSide[i].price2 = dis.readInt();
            houseItemListOutSide[i].IDIcon = dis.readShort();
            houseItemListOutSide[i].IDModel = dis.readShort();
            houseItemListOutSide[i].w = dis.readByte();
            houseItemListOutSide[i].h = dis.readByte();
            houseItemListOutSide[i].TYPE = dis.readByte();
            houseItemListOutSide[i].TAB = dis.readByte();
            houseItemListOutSide[i].KindInOut = 2;
            if (saveInfoHouseItem >= 34)
            {
                houseItemListOutSide[i].action = dis.readByte();
            }
        }

        short size2 = dis.readShort();
        Out.Log("House Item Info IN size: " + size2);
        houseItemList = new HouseItemInfo[size2];
        for (int i = 0; i < size2; i++)
        {
            houseItemList[i] = new HouseItemInfo();
            houseItemList[i].IDInfo = dis.readShort();
            houseItemList[i].name = dis.readUTF().Trim();
            houseItemList[i].price = dis.readInt();
            houseItemList[i].price2 = dis.readInt();
            houseItemList[i].IDIcon = dis.readShort();
            houseItemList[i].IDModel = dis.readShort();
            houseItemList[i].w = dis.readByte();
            houseItemList[i].h = dis.readByte();
            houseItemList[i].TYPE = dis.readByte();
            houseItemList[i].TAB = dis.readByte();
            houseItemList[i].KindInOut = 1;
            if (saveInfoHouseItem >= 34)
            {
                houseItemList[i].action = dis.readByte();
            }
        }

        // Each sale entry names an item by ID and kind. An ID not found in that list is read and
        // dropped.
        if (dis.available() > 0)
        {
            short length = dis.readShort();
            for (int i = 0; i < length; i++)
            {
                short IDinfo = dis.readShort();
                sbyte typeInfo = dis.readByte();
                int priceSale = dis.readInt();
                HouseItemInfo homeInfo = getHouseItemInfo(IDinfo, 2);
                if (homeInfo != null)
                {
                    homeInfo.typeInfo = typeInfo;
                    homeInfo.priceSale = priceSale;
                }
            }

            short length2 = dis.readShort();
            for (int i = 0; i < length2; i++)
            {
                short IDinfo = dis.readShort();
                sbyte typeInfo = dis.readByte();
                int priceSale = dis.readInt();
                HouseItemInfo homeInfo = getHouseItemInfo(IDinfo, 1);
                if (homeInfo != null)
                {
                    homeInfo.typeInfo = typeInfo;
                    homeInfo.priceSale = priceSale;
                }
            }
        }

        if (dis.available() > 0)
        {
            StableManager.listStableInfo.removeAllElements();
            short length = dis.readShort();
            for(int i = 0; i < length; i ++)
            {
                StableInfo t = new StableInfo();
                t.IDinfo = dis.readShort();
                t.namePet = dis.readUTF();
                t.typeMoney = dis.readByte();
                t.money = dis.readInt();
                t.IDimagePet = dis.readShort();
                t.IDmodel = dis.readShort();
                t.maxSize = dis.readByte();
                // Speed is stored in twentieths: a byte of 30 gives 1.5.
                t.vPet = dis.readByte() / 20f;
                t.distanceMove = dis.readByte();
                t.timeEatGrow = dis.readByte();
                t.timeHarvest = dis.readInt();
                t.timeExp = dis.readInt();
                t.IDproduct = dis.readShort();
                t.IDfood = dis.readShort();
                t.lvUnlock = dis.readShort();
                t.exp = dis.readShort();
                StableManager.listStableInfo.addElement(t);
                Out.Log(t.IDimagePet + " " + t.timeHarvest + " " + t.IDfood);
            }

            StableManager.listStableFoodInfo.removeAllElements();
            short length2 = dis.readShort();
            for(int i = 0; i < length2; i ++)
            {
                HouseItemInfo t = new HouseItemInfo();
                t.IDInfo = dis.readShort();
                t.name = dis.readUTF().Trim();
                t.info = dis.readUTF().Trim();
                t.moneyType = dis.readByte();
                t.price = t.price2 = dis.readInt();
                t.IDIcon = dis.readShort();
                // Food entries are stored as inside house items on tab 101, with both prices
                // equal.
                t.TAB = 101;
                t.KindInOut = 1;
                StableManager.listStableFoodInfo.addElement(t);
            }
            if(dis.available() > 0)
            {
                StableInfoDiaLog.ownerCanHeal = dis.readBoolean();
                StableInfoDiaLog.ownerCanBuff = dis.readBoolean();
            }
        }
    }

    /// <summary>
    /// kindInOut 1 searches inside items and 2 searches outside items. Any other value returns
    /// null.
    /// </summary>
    public static HouseItemInfo getHouseItemInfo(short IDInfo1, sbyte kindInOut)
    {
        if (kindInOut == 1)
        {
            for (int i = 0; i < houseItemList.Length; i++)
            {
                if (houseItemList[i].IDInfo == IDInfo1)
                {
                    return houseItemList[i];
                }
            }
        }
        else if (kindInOut == 2)
        {
            for (int i = 0; i < houseItemListOutSide.Length; i++)
            {
                if (houseItemListOutSide[i].IDInfo == IDInfo1)
                {
                    return houseItemListOutSide[i];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Frees the images of inside and outside items. Only houseItemList is null-checked, because
    /// readHouseItemInfo assigns the two lists together.
    /// </summary>
    public static void ClearImageHouseItemInfo()
    {
        if (houseItemList == null)
        {
            return;
        }
        Out.printLine("-ClearImageHouseItemInfo!!!!");
        for (int i = 0; i < houseItemList.Length; i++)
        {
            houseItemList[i].DeleteData();
        }
        for (int i = 0; i < houseItemListOutSide.Length; i++)
        {
            houseItemListOutSide[i].DeleteData();
        }
    }

    /// <summary>
    /// Reply for isLoad[0]. After tagging the record, it parses the new part list and, for each
    /// part, may queue the clothes file (idData) and the component file (idDataComponent). A queued
    /// file's version is written as -1, so the cache shows it as missing until onPartData stores
    /// the real version. Known parts are queued only when their version changed, new parts whenever
    /// the id is set. A bundled version equal to the new one skips the download. The category
    /// version advances only if nothing was queued.
    /// </summary>
    public void onAvatarPart(sbyte[] array, sbyte cmd)
    {
        saveInfoAvatarPart = currentInfoVersion;
        saveInfoVersion("InfoAvatarPart");

        ItemPart[] result = readAvatarPart(array);
        Out.printLine("onAvatarPart: " + result.Length);
        setText(cmd);

        // In bundle-building mode, the part version list is rebuilt from this reply.
        if(checkSaveVersionData)
        {
            listVersionPart.removeAllElements();
        }

        totalPartSmall = 0;
        for (int i = 0; i < result.Length; i++)
        {
            ItemPart p = result[i];
            if (checkSaveVersionData)
            {
                addVersionInfo(1, p.idData, p.versionData);
                if(p.idDataComponent > 0)
                {
                    addVersionInfo(1, p.idDataComponent, p.versionDataComponent);
                }
            }

            // Example: part 7 with idData 120 moving from version 2 to 3, with no bundled entry,
            // queues (TYPE_CLOTHES, 120, 3) and saves the part with version -1.
            if (listPart != null && getPart(p.ID) != null)
            {
                ItemPart p2 = getPart(p.ID);
                if (p.idData > 0 && p.versionData != p2.versionData)
                {
                    short ver = getVersionInfo(1, p.idData);
                    if ( ver == -1 || ver != p.versionData)
                    {
                        totalPartSmall++;
                        listDownloadObject.addElement(new DownloadObject(DownloadObject.TYPE_CLOTHES, p.idData, p.versionData));
                        p.versionData = -1;
                    }
                }
                if (p.idDataComponent > 0 && p.versionDataComponent != p2.versionDataComponent)
                {
                    short ver = getVersionInfo(1, p.idDataComponent);
                    if ( ver == -1 || ver != p.versionDataComponent)
                    {
                        totalPartSmall++;
                        listDownloadObject.addElement(new DownloadObject(DownloadObject.TYPE_CLOTHES, p.idDataComponent, p.versionDataComponent));
                        p.versionDataComponent = -1;
                    }
                }
            }
            else
            {
                if (p.idData > 0)
                {
                    short ver = getVersionInfo(1, p.idData);
                    if( ver == -1 || ver != p.versionData)
                    {
                        totalPartSmall++;
                        listDownloadObject.addElement(new DownloadObject(DownloadObject.TYPE_CLOTHES, p.idData, p.versionData));
                        p.versionData = -1;
                    }
                }
                if (p.idDataComponent > 0)
                {
                    short ver = getVersionInfo(1, p.idDataComponent);
                    if( ver == -1 || ver != p.versionDataComponent)
                    {
                        totalPartSmall++;
                        listDownloadObject.addElement(new DownloadObject(DownloadObject.TYPE_CLOTHES, p.idDataComponent, p.versionDataComponent));
                        p.versionDataComponent = -1;
                    }
                }
            }
        }

        // Runs before listPart is replaced, because it scans the old list for parts that have
        // disappeared.
        checkUnuseAvatarPart(result);

        if (totalPartSmall == 0)
        {
            versionAvatarPart = versionPart;
            saveVersion();
        }

        // The new list, with -1 versions for pending files, replaces listPart and is saved at
        // once. That way an unfinished download still differs from the server version at the next
        // check.
        listPart = result;
        saveAvatarPart(-1, listPart);

        Debug.Log("Download TYPE_CLOTHES : " + totalPartSmall);

        totalPartSmall = 0;
        DownloadScr.perCurrent = 100;

        Debug.Log("listDownloadObject " + listDownloadObject.size());
        nLoad--;

        isPlaying();
    }

    /// <summary>
    /// Deletes the clothes file named by the ID of every current part that no longer appears in
    /// list. The inner loop deletes when it reaches the last element without a match. Lists with
    /// fewer than two entries are ignored, so an empty or one-item reply deletes nothing.
    /// </summary>
    public void checkUnuseAvatarPart(ItemPart[] list)
    {
        if(listPart == null || list == null || list.Length < 2)
        {
            return;
        }

        for(int i = 0; i < listPart.Length; i ++)
        {
            ItemPart t = listPart[i];
            for(int j = 0; j < list.Length; j ++)
            {
                ItemPart t2 = list[j];
                if(t.ID == t2.ID)
                {
                    break;
                }
                else if(j == list.Length - 1)
                {
                    deleteData(t.ID + string.Empty, DownloadData.TYPE_CLOTHES);
                }
            }
        }
    }

    /// <summary>
    /// Writes a downloaded clothes file as idObj.data. On success, saveAvatarPart takes the queued
    /// version for idObj and stores it on the matching part. On failure, the queue entry is just
    /// dropped and the part stays at -1. The next file starts either way.
    /// </summary>
    public void onPartData(sbyte subCmd, short idObj, byte[] bytes, sbyte cmd)
    {
        bool saveSuccess = writeFile(pathPartData + idObj + ".data", bytes);
        setText(cmd);
        if (saveSuccess)
        {
            saveAvatarPart(idObj, listPart);
        }
        else//delete Old version
        {
            getNewVersionCurrentObj(idObj, DownloadObject.TYPE_CLOTHES);
        }
        downloadNextObject();
    }

    /// <summary>
    /// Reads a cached file by sub-command type. Unknown types and missing files return null.
    /// </summary>
    public byte[] ReadPartData(string id, int subCmd)
    {
        switch (subCmd)
        {
            case DownloadData.TYPE_CLOTHES://clothes
                return getDataPath(pathPartData + id + ".data");
            case DownloadData.TYPE_ANIM://Anim
                return getDataPath(pathDataAnim + id + ".anim");
            case DownloadData.TYPE_MUSIC_INFO://Music
                return getDataPath(pathDataMusic + id + fileMusic);
            case DownloadData.TYPE_PARTICLE://Partical
                return getDataPath(pathDataPartical + id + ".partical");
            case DownloadData.TYPE_HOUSE_MODEL://Model house
                return getDataPath(pathModelHouseItem + id + ".modelHouse");
        }
        return null;
    }

    /// <summary>
    /// Returns true when the file for id and type exists on disk. For clothes, house models and
    /// particles, it also returns true when the bundled list has an entry (getVersionInfo types 1,
    /// 2 and 3). For those three types id must be numeric, since Convert.ToInt16 parses it. A type
    /// with no case leaves the path empty.
    /// </summary>
    public bool checkPartData(string id, int subCmd)
    {
        string path = string.Empty;
        switch (subCmd)
        {
            case DownloadData.TYPE_CLOTHES:
                path = pathPartData + id + ".data";
                break;
            case DownloadData.TYPE_ANIM:
                path = pathDataAnim + id + ".anim";
                break;
            case DownloadData.TYPE_MUSIC_INFO:
                path = pathDataMusic + id + fileMusic;
                break;
            case DownloadData.TYPE_PARTICLE:
                path = pathDataPartical + id + ".partical";
                break;
            case DownloadData.TYPE_HOUSE_MODEL:
                path = pathModelHouseItem + id + ".modelHouse";
                break;
        }

        if (path != string.Empty && File.Exists(path))
        {
            return true;
        }

        if (subCmd == DownloadData.TYPE_CLOTHES || subCmd == DownloadData.TYPE_HOUSE_MODEL || subCmd == DownloadData.TYPE_PARTICLE)
        {
            short id2 = Convert.ToInt16(id);
            if (subCmd == DownloadData.TYPE_CLOTHES && getVersionInfo(1, id2) != -1)
            {
                Out.printLine("CHECK MODEL INCLUDE " + id);
                return true;
            }
            else if (subCmd == DownloadData.TYPE_HOUSE_MODEL && getVersionInfo(2, id2) != -1)
            {
                Out.printLine("CHECK MODEL INCLUDE " + id);
                return true;
            }
            else if (subCmd == DownloadData.TYPE_PARTICLE && getVersionInfo(3, id2) != -1)
            {
                Out.printLine("CHECK MODEL INCLUDE " + id);
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Uses the same path rules as checkPartData, but returns the path of an existing file or an
    /// empty string. Bundled entries do not count here.
    /// </summary>
    public string getPartData(string id, int subCmd)
    {
        string path = string.Empty;
        switch (subCmd)
        {
            case DownloadData.TYPE_CLOTHES:
                path = pathPartData + id + ".data";
                break;
            case DownloadData.TYPE_ANIM:
                path = pathDataAnim + id + ".anim";
                break;
            case DownloadData.TYPE_MUSIC_INFO:
                path = pathDataMusic + id + fileMusic;
                break;
            case DownloadData.TYPE_PARTICLE:
                path = pathDataPartical + id + ".partical";
                break;
            case DownloadData.TYPE_HOUSE_MODEL:
                path = pathModelHouseItem + id + ".modelHouse";
                break;
        }

        if (path != string.Empty && File.Exists(path))
        {
            return path;
        }
        return string.Empty;
    }

    /// <summary>
    /// Counts consecutive particle files from ID 100 up, stopping at the first missing one or after
    /// 50. With 100, 101 and 102 present and 103 missing, it returns 3.
    /// </summary>
    public int getNumberFloorDance()
    {
        int result = 0;
        for (int i = 0; i < 50; i++)
        {
            if (checkPartData((100 + i) + string.Empty, DownloadData.TYPE_PARTICLE))
            {
                result = i + 1;
            }
            else
            {
                break;
            }
        }

        Out.printLine("getNumberFloorDance: " + result);
        return result;
    }

    /// <summary>
    /// Same count, starting from particle ID 200.
    /// </summary>
    public int getNumberFloorDanceBeach()
    {
        int result = 0;
        for (int i = 0; i < 50; i++)
        {
            if (checkPartData((200 + i) + string.Empty, DownloadData.TYPE_PARTICLE))
            {
                result = i + 1;
            }
            else
            {
                break;
            }
        }

        Out.printLine("getNumberFloorDanceBeach: " + result);
        return result;
    }


    /// <summary>
    /// Both lists are parsed from optional sections of the avatar part record and written back by
    /// saveAvatarPart. readAvatarPart empties them before reading.
    /// </summary>
    public static MyVector listClothesPart = new MyVector();
    public static MyVector listFaceInfoPart = new MyVector();
    public static ClothesPart GetClotherPart(short IDpart)
    {
        for (int i = 0; i < listClothesPart.size(); i++)
        {
            ClothesPart PC = (ClothesPart)listClothesPart.elementAt(i);
            if (PC.IDpart == IDpart)
            {
                return PC;
            }
        }
        return null;
    }

    public static ClothesPart GetFaceInfoPart(int IDpart)
    {
        for (int i = 0; i < listFaceInfoPart.size(); i++)
        {
            ClothesPart PC = (ClothesPart)listFaceInfoPart.elementAt(i);
            if (PC.IDpart == (short)IDpart)
            {
                return PC;
            }
        }
        return null;
    }

    /// <summary>
    /// Parses the avatar part record: a short count of parts, each with fixed fields, a price block
    /// and an optional particle list. The price block is 4 ints before tag 39 and the full price
    /// array from 39 on. Optional sections follow, read only while bytes remain: component file
    /// ids, clothes types, face info, part actions and extra info. On any exception,
    /// versionAvatarPart becomes -1 so the category is refetched, and entries not yet read stay
    /// null.
    /// </summary>
    ItemPart[] readAvatarPart(sbyte[] array)
    {
        if (saveInfoAvatarPart == -1)
        {
            loadInfoVersion("InfoAvatarPart");
        }

        DataInputStream dis = new DataInputStream(array);
        short size = dis.readShort();

        ItemPart[] list = new ItemPart[size];
        Out.Log("readAvatarPart: " + size);
        try
        {
            for (int i = 0; i < size; i++)
            {
                ItemPart t = new ItemPart();
                t.ID = dis.readShort();
                t.name = dis.readUTF().Trim();
                t.zOrder = dis.readByte();
                t.gender = dis.readByte();
                t.shop = dis.readByte();
                t.moneytype = dis.readByte();
                if(saveInfoAvatarPart < 39)
                {
                    for(int j = 0; j < 4; j ++)
                    {
                        t.price[j] = dis.readInt();
                    }
                }
                else
                {
                    for(int j = 0; j < t.price.Length; j ++)
                    {
                        t.price[j] = dis.readInt();
                    }
                }
                t.idData = dis.readShort();
                t.versionData = dis.readShort();
                t.typeInfo = dis.readByte();
                // Particle entries with an ID of 0 or below carry no further bytes.
                sbyte countPartical = dis.readByte();
                if (countPartical > 0)
                {
                    t.partical = new ParticalInfo[countPartical];
                    for (int j = 0; j < t.partical.Length; j++)
                    {
                        t.partical[j] = new ParticalInfo();
                        t.partical[j].ID = dis.readByte();
                        if (t.partical[j].ID > 0)
                        {
                            t.partical[j].IDImg = dis.readByte();
                            t.partical[j].style = dis.readByte();
                            t.partical[j].color = dis.readByte();
                            t.partical[j].rotation = dis.readByte();
                            t.partical[j].size = dis.readByte();
                            t.partical[j].count = dis.readByte();
                        }
                    }
                }

                // Components default to none until the component section below fills them.
                t.idDataComponent = -1;
                t.versionDataComponent = -1;
                list[i] = t;
            }

            if (dis.available() > 0)
            {
                short length = dis.readShort();
                Out.Log("Read ItemPart component " + length);
                for (int i = 0; i < length; i++)
                {
                    short IDpart = dis.readShort();
                    short idDataComponent = dis.readShort();
                    short versionComponent = dis.readShort();

                    bool isRead = false;
                    // Fast path for the usual layout, where the part with ID n sits at index n -
                    // 1. Otherwise a linear search finds the part, and an ID not in the list is
                    // dropped.
                    if (IDpart > 0 && IDpart < list.Length && list[IDpart - 1].ID == IDpart)
                    {
                        list[IDpart - 1].idDataComponent = idDataComponent;
                        list[IDpart - 1].versionDataComponent = versionComponent;
                        isRead = true;
                    }

                    if (!isRead)
                    {
                        for (int j = 0; j < list.Length; j++)
                        {
                            if (list[j].ID == IDpart)
                            {
                                list[j].idDataComponent = idDataComponent;
                                list[j].versionDataComponent = versionComponent;
                                break;
                            }
                        }
                    }
                }
            }
            // Emptied even when the section is absent, so a shorter record leaves no stale entries
            // behind.
            listClothesPart.removeAllElements();
            if (dis.available() > 0)
            {
                short length = dis.readShort();
                Out.Log("Read ItemPart listClothesPart " + length);
                for (int i = 0; i < length; i++)
                {
                    short IDpart = dis.readShort();
                    sbyte size2 = dis.readByte();

                    // Parts with no types are not stored.
                    if (size2 > 0)
                    {
                        ClothesPart PC = new ClothesPart();
                        PC.IDpart = IDpart;
                        PC.listType = new sbyte[size2];
                        for (sbyte j = 0; j < size2; j++)
                        {
                            PC.listType[j] = dis.readByte();
                        }
                        listClothesPart.addElement(PC);
                    }
                }
            }

            listFaceInfoPart.removeAllElements();
            if (dis.available() > 0)
            {
                short length = dis.readShort();
                Out.Log("Read ItemPart listFaceInfoPart " + length);
                for (int i = 0; i < length; i++)
                {
                    ClothesPart PC = new ClothesPart();
                    PC.IDpart = dis.readShort();
                    PC.IDface = dis.readShort();
                    PC.IDtextureFace = dis.readShort();
                    listFaceInfoPart.addElement(PC);
                }
            }

            if (dis.available() > 0)
            {
                short length = dis.readShort();
                Out.Log("--Read ItemPart action " + length);
                for (int i = 0; i < length; i++)
                {
                    short IDpart = dis.readShort();
                    short action = dis.readShort();

                    bool isRead = false;
                    if (IDpart > 0 && IDpart < list.Length && list[IDpart - 1].ID == IDpart)
                    {
                        list[IDpart - 1].actionPart = action;
                        isRead = true;
                    }

                    if (!isRead)
                    {
                        for (int j = 0; j < list.Length; j++)
                        {
                            if (list[j].ID == IDpart)
                            {
                                list[j].actionPart = action;
                                break;
                            }
                        }
                    }
                }
            }

            if (dis.available() > 0)
            {
                short length = dis.readShort();
                Out.Log("--Read ItemPart infoMore " + length);
                for (int i = 0; i < length; i++)
                {
                    short IDpart = dis.readShort();
                    string infoMore = dis.readUTF();

                    bool isRead = false;
                    if (IDpart > 0 && IDpart < list.Length && list[IDpart - 1].ID == IDpart)
                    {
                        list[IDpart - 1].infoMore = infoMore;
                        isRead = true;
                    }

                    if (!isRead)
                    {
                        for (int j = 0; j < list.Length; j++)
                        {
                            if (list[j].ID == IDpart)
                            {
                                list[j].infoMore = infoMore;
                                break;
                            }
                        }
                    }
                }
            }
            return list;
        }
        catch (Exception e)
        {
            Out.Log("ERROR readAvatarPart " + e.Message);
            versionAvatarPart = -1;
            return list;
        }
    }

    /// <summary>
    /// Rewrites the avatar part record from list in the layout readAvatarPart expects. Every
    /// optional section is always included; an empty one is written as a zero count. With ID &gt;=
    /// 0, the queued version for that file is first taken from listDownloadObject. When ID is
    /// positive, that version is stored on the part whose idData or idDataComponent equals ID.
    /// </summary>
    void saveAvatarPart(int ID, ItemPart[] list)
    {
        int newVersion = -1;
        if (ID >= 0)
        {
            newVersion = getNewVersionCurrentObj((short)ID, DownloadObject.TYPE_CLOTHES);
        }

        // A record written with no tag loaded is tagged with the current format from now on,
        // before the prices are written, so the writer and the tag agree.
        if (saveInfoAvatarPart == -1)
        {
            saveInfoAvatarPart = currentInfoVersion;
            saveInfoVersion("InfoAvatarPart");
        }

        DataOutputStream dos = new DataOutputStream();
        int length = list.Length;
        dos.writeShort((short)length);

        MyVector listItemComponent = new MyVector();

        for (int i = 0; i < list.Length; i++)
        {
            ItemPart t = list[i];
            if (ID > 0 && t.idData == ID)
            {
                t.versionData = (short)newVersion;
            }
            else if (ID > 0 && t.idDataComponent == ID)
            {
                t.versionDataComponent = (short)newVersion;
            }

            // Parts with a component file are collected for the component section written after
            // the main list.
            if (t.idDataComponent > 0)
            {
                listItemComponent.addElement(t);
            }

            dos.writeShort(t.ID);
            dos.writeUTF(t.name);
            dos.write(t.zOrder);
            dos.write(t.gender);
            dos.write(t.shop);
            dos.write(t.moneytype);
            if(saveInfoAvatarPart < 39)
            {
                for (int j = 0; j < 4; j++)
                {
                    dos.writeInt(t.price[j]);
                }
            }
            else
            {
                for(int j = 0; j < t.price.Length; j ++)
                {
                    dos.writeInt(t.price[j]);
                }
            }

            dos.writeShort(t.idData);
            dos.writeShort(t.versionData);
            dos.writeByte(t.typeInfo);
            sbyte countPartical = 0;
            if (t.partical != null)
            {
                countPartical = (sbyte)t.partical.Length;
            }
            dos.write(countPartical);
            if (countPartical > 0)
            {
                for (int j = 0; j < countPartical; j++)
                {
                    dos.write((sbyte)t.partical[j].ID);
                    if (t.partical[j].ID > 0)
                    {
                        dos.write((sbyte)t.partical[j].IDImg);
                        dos.write(t.partical[j].style);
                        dos.write(t.partical[j].color);
                        dos.write(t.partical[j].rotation);
                        dos.write(t.partical[j].size);
                        dos.write(t.partical[j].count);
                    }
                }
            }
        }

        int length2 = listItemComponent.size();
        dos.writeShort((short)length2);
        for (int i = 0; i < length2; i++)
        {
            ItemPart t = (ItemPart)listItemComponent.elementAt(i);
            dos.writeShort(t.ID);
            dos.writeShort(t.idDataComponent);
            dos.writeShort(t.versionDataComponent);
        }
        dos.writeShort((short)listClothesPart.size());
        if (listClothesPart.size() > 0)
        {
            for (int i = 0; i < listClothesPart.size(); i++)
            {
                ClothesPart PC = (ClothesPart)listClothesPart.elementAt(i);
                dos.writeShort(PC.IDpart);
                dos.writeByte((sbyte)PC.listType.Length);
                for (int j = 0; j < PC.listType.Length; j++)
                {
                    dos.writeByte(PC.listType[j]);
                }
            }
        }

        dos.writeShort((short)listFaceInfoPart.size());
        if (listFaceInfoPart.size() > 0)
        {
            for (int i = 0; i < listFaceInfoPart.size(); i++)
            {
                ClothesPart PC = (ClothesPart)listFaceInfoPart.elementAt(i);
                dos.writeShort(PC.IDpart);
                dos.writeShort(PC.IDface);
                dos.writeShort(PC.IDtextureFace);
            }
        }

        // Only parts with a nonzero action are written, so they are counted first in a separate
        // pass.
        short acLength = 0;
        for(int i = 0; i < list.Length; i ++)
        {
            if(list[i].actionPart != 0)
            {
                acLength ++;
            }
        }

        dos.writeShort(acLength);
        if(acLength != 0)
        {
            for(int i = 0; i < list.Length; i ++)
            {
                if(list[i].actionPart != 0)
                {
                    dos.writeShort(list[i].ID);
                    dos.writeShort(list[i].actionPart);
                }
            }
        }

        // Only non-empty extra info is written, counted the same way.
        short infoLength = 0;
        for(int i = 0; i < list.Length; i ++)
        {
            if(list[i].infoMore != null && list[i].infoMore != string.Empty)
            {
                infoLength ++;
            }
        }

        dos.writeShort(infoLength);
        if(infoLength != 0)
        {
            for(int i = 0; i < list.Length; i ++)
            {
                if(list[i].infoMore != null && list[i].infoMore != string.Empty)
                {
                    dos.writeShort(list[i].ID);
                    dos.writeUTF(list[i].infoMore);
                }
            }
        }

        sbyte[] arr =  dos.getData();
        RMS.saveRMS(nameAvatarPart, arr);
    }

    private bool loadAvatarPart()
    {
        sbyte[] arr = RMS.loadRMS(nameAvatarPart);
        if (arr == null)
        {
            return false;
        }
        Out.printLine("loadAvatarPart: " + arr.Length);
        listPart = readAvatarPart(arr);
        return true;
    }

    /// <summary>
    /// Returns a reader over the named record, or null when none is saved.
    /// </summary>
    public static DataInputStream initLoad(string name)
    {
        sbyte[] arr = RMS.loadRMS(name);
        if (arr == null)
        {
            return null;
        }
        return new DataInputStream(arr);
    }

    /// <summary>
    /// Linear search by song ID. Requires listMusicInfo to be loaded.
    /// </summary>
    public static MusicInfo getMusicInfo(short id)
    {
        for (int i = 0; i < listMusicInfo.size(); i++)
        {
            MusicInfo m = (MusicInfo)listMusicInfo.elementAt(i);
            if (m.ID == id)
            {
                return m;
            }
        }
        return null;
    }

    /// <summary>
    /// Parses the server's music version list (ID, song version and info version per entry). It
    /// then appends the basic song IDs that follow to listBasicMusic.
    /// </summary>
    MyVector readMusicInfo(sbyte[] arr)
    {
        MyVector list = new MyVector();
        DataInputStream dis = new DataInputStream(arr);

        short size = dis.readShort();
        for (int i = 0; i < size; i++)
        {
            MusicInfo p = new MusicInfo();
            p.ID = dis.readShort();
            p.version = dis.readShort();
            p.versionInfo = dis.readShort();

            list.addElement(p);
        }

        short length = dis.readShort();
        for(int i = 0; i < length; i ++)
        {
            short id = dis.readShort();
            listBasicMusic.addElement(id);
            Out.Log("BasicMusic " + id);
        }

        return list;
    }

    /// <summary>
    /// Particle version list: a short count of ID and version pairs.
    /// </summary>
    MyVector readParticalInfo(sbyte[] array)
    {
        DataInputStream dis = new DataInputStream(array);
        MyVector list = new MyVector();

        short size = dis.readShort();
        Out.printLine("readParticalInfo " + size);
        for (int i = 0; i < size; i++)
        {
            ParticalInfo p = new ParticalInfo();
            p.ID = dis.readShort();
            p.version = dis.readShort();

            list.addElement(p);
        }

        return list;
    }

    /// <summary>
    /// Server music version list from the last onVersionDataAnimMusic, searched by
    /// getVersionMusicNew.
    /// </summary>
    public static MyVector listVersionMusic = new MyVector();

    public static MusicInfo getVersionMusicNew(short ID)
    {
        for (int i = 0; i < listVersionMusic.size(); i++)
        {
            MusicInfo info = (MusicInfo)listVersionMusic.elementAt(i);
            if (info != null && info.ID == ID)
            {
                return info;
            }
        }
        return null;
    }

    /// <summary>
    /// Reply for isLoad[2]. Compares each server song with listMusicInfo and queues either the song
    /// file (TYPE_MUSIC) or only its info (TYPE_MUSIC_INFO). Normally a song file is fetched only
    /// if it was downloaded before (local version not -1) or it is a basic song; other songs get
    /// info only. Under needDownloadFullData, files are fetched more widely depending on
    /// DownloadData's progress. Songs missing from the reply are removed, and versionMusic advances
    /// only when nothing was counted.
    /// </summary>
    public void onVersionDataAnimMusic(sbyte[] array, sbyte cmd)
    {
        nLoad--;
        totalPartSmall = 0;

        Out.printLine("onVersionDataAnimMusic");

        if (listMusicInfo == null)
        {
            listMusicInfo = new MyVector();
        }
        MyVector l = readMusicInfo(array);
        listVersionMusic = l;
        setText(cmd);

        bool hasNewMusic = false;
        bool isNeedSaveStatus = false;
        for (int i = 0; i < l.size(); i++)
        {
            MusicInfo p = (MusicInfo)l.elementAt(i);
            // Entries with an ID of 0 or below are ignored.
            if (p.ID > 0)
            {
                if (needDownloadFullData)
                {
                    // Once an earlier full or new-data stage has finished, any changed song is
                    // fetched. p.version is set back to the local version so the list shows what
                    // is on disk.
                    if (DownloadData.isDownloadNewDataComplete || DownloadData.isDownloadFullDataComplete)
                    {
                        if (getMusicInfo(p.ID) == null || p.version != getMusicInfo(p.ID).version)
                        {
                            listDownloadObject.addElement(new DownloadObject(DownloadObject.TYPE_MUSIC, p.ID, p.version, p.versionInfo));
                            short version = -1;
                            if (getMusicInfo(p.ID) != null)
                            {
                                version = getMusicInfo(p.ID).version;
                            }
                            totalPartSmall++;
                            p.version = version;
                        }
                        else if (p.versionInfo != getMusicInfo(p.ID).versionInfo)
                        {
                            listDownloadObject.addElement(new DownloadObject(DownloadObject.TYPE_MUSIC_INFO, p.ID, p.version, p.versionInfo));
                            totalPartSmall++;
                            p.versionInfo = getMusicInfo(p.ID).versionInfo;
                        }
                    }
                    else
                    {
                        // Before that stage finishes, only songs DownloadData lists as new get
                        // their file. Every other song falls through to an info check.
                        if (DownloadData.isNewMusic(p.ID))
                        {
                            if (getMusicInfo(p.ID) == null || p.version != getMusicInfo(p.ID).version)
                            {
                                listDownloadObject.addElement(new DownloadObject(DownloadObject.TYPE_MUSIC, p.ID, p.version, p.versionInfo));
                                short version = -1;
                                if (getMusicInfo(p.ID) != null)
                                {
                                    version = getMusicInfo(p.ID).version;
                                }
                                totalPartSmall++;
                                p.version = version;
                                continue;
                            }
                        }

                        if (getMusicInfo(p.ID) == null || p.versionInfo != getMusicInfo(p.ID).versionInfo)
                        {
                            listDownloadObject.addElement(new DownloadObject(DownloadObject.TYPE_MUSIC_INFO, p.ID, p.version, p.versionInfo));
                            totalPartSmall++;
                            short versionInfo = -1;
                            if (getMusicInfo(p.ID) != null)
                            {
                                versionInfo = getMusicInfo(p.ID).versionInfo;
                            }
                            p.versionInfo = versionInfo;
                        }
                    }
                }
                else
                {
                    // A known song with a new file version is fetched when it was downloaded
                    // before or is basic. Otherwise only changed info is fetched, keeping the
                    // local song version. Either way the entry counts toward totalPartSmall.
                    if (getMusicInfo(p.ID) != null && p.version != getMusicInfo(p.ID).version)
                    {
                        bool isGetSong = false;
                        if (getMusicInfo(p.ID).version != -1)
                        {
                            isGetSong = true;
                        }
                        else
                        {
                            for (int j = 0; j < listBasicMusic.size(); j ++)
                            {
                                short id = (short)listBasicMusic.elementAt(j);
                                if(p.ID == id)
                                {
                                    Out.Log("DownloadBasicMusic: " + p.ID);
                                    isGetSong = true;
                                    break;
                                }
                            }
                        }

                        if (isGetSong)
                        {
                            listDownloadObject.addElement(new DownloadObject(DownloadObject.TYPE_MUSIC, p.ID, p.version, p.versionInfo));
                        }
                        else if(p.versionInfo != getMusicInfo(p.ID).versionInfo)
                        {
                            listDownloadObject.addElement(new DownloadObject(DownloadObject.TYPE_MUSIC_INFO, p.ID, getMusicInfo(p.ID).version, p.versionInfo));
                        }

                        // A new song left undownloaded clears both completion flags below.
                        if (!isGetSong && DownloadData.isNewMusic(p.ID))
                        {
                            hasNewMusic = true;
                            isNeedSaveStatus = true;
                        }
                        totalPartSmall++;
                    }
                    else if (getMusicInfo(p.ID) == null || p.versionInfo != getMusicInfo(p.ID).versionInfo)
                    {
                        // For an unknown song or changed info: a basic song not yet known gets its
                        // file queued and no separate info entry. Otherwise only info is queued,
                        // with v set to the local song version or -1.
                        bool isGetAll = true;
                        short v = -1;
                        if (getMusicInfo(p.ID) != null) v = getMusicInfo(p.ID).version;
                        else
                        {
                            for (int j = 0; j < listBasicMusic.size(); j ++)
                            {
                                short id = (short)listBasicMusic.elementAt(j);
                                if(p.ID == id)
                                {
                                    Out.Log("DownloadBasicMusicB: " + p.ID);
                                    listDownloadObject.addElement(new DownloadObject(DownloadObject.TYPE_MUSIC, p.ID, p.version, p.versionInfo));
                                    isGetAll = false;
                                    break;
                                }
                            }
                            // Any song unknown locally clears the full-data completion flag.
                            isNeedSaveStatus = true;
                            if (DownloadData.isNewMusic(p.ID))
                            {
                                hasNewMusic = true;
                            }
                        }
                        if (isGetAll)
                        {
                            Out.Log("DownloadMusicInfo " + p.ID+ " v " + p.version + " vInfo " + p.versionInfo);
                            listDownloadObject.addElement(new DownloadObject(DownloadObject.TYPE_MUSIC_INFO, p.ID, v, p.versionInfo));
                        }
                        totalPartSmall++;
                    }
                }
            }
        }

        checkUnuseMusic(l);

        if (isNeedSaveStatus || hasNewMusic)
        {
            if (isNeedSaveStatus)
            {
                DownloadData.isDownloadFullDataComplete = false;
            } 
            if (hasNewMusic)
            {
                DownloadData.isDownloadNewDataComplete = false;
            }
            DownloadData.gI().saveStatusDownload();
        }

        if (totalPartSmall == 0)
        {
            versionMusic = versionMusicA;
            saveVersion();
        }

        Debug.Log("Download TYPE_MUSIC : " + totalPartSmall);
        DownloadScr.perCurrent = 100;
        totalPartSmall = 0;

        Debug.Log("listDownloadObject " + listDownloadObject.size());
        isPlaying();
    }

    /// <summary>
    /// Removes every song not in list from listMusicInfo and deletes its files. Lists with fewer
    /// than two entries are ignored. i steps back after each removal so the element that moved into
    /// slot i is also checked.
    /// </summary>
    public void checkUnuseMusic(MyVector list)
    {
        if(listMusicInfo == null || list == null || list.size() < 2)
        {
            return;
        }

        for(int i = 0; i < listMusicInfo.size(); i ++)
        {
            MusicInfo t = (MusicInfo)listMusicInfo.elementAt(i);
            for(int j = 0; j < list.size(); j ++)
            {
                MusicInfo t2 = (MusicInfo)list.elementAt(j);
                if(t.ID == t2.ID)
                {
                    break;
                }
                else if(j == list.size() - 1)
                {
                    listMusicInfo.removeElementAt(i);
                    i --;
                    deleteData(t.ID + string.Empty, DownloadData.TYPE_MUSIC_INFO);
                }
            }
        }
    }

    /// <summary>
    /// Reply for isLoad[3], using the same queuing rules as onAvatarPart. A particle is fetched
    /// when its version differs from the cached one and no bundled entry has the new version. A
    /// queued entry is saved as -1 until its file arrives.
    /// </summary>
    public void onVerDataPartical(sbyte[] array, sbyte cmd)
    {
        nLoad--;
        totalPartSmall = 0;

        MyVector l = readParticalInfo(array);
        if (listParticalInfo == null)
        {
            listParticalInfo = new MyVector();
        }

        if(checkSaveVersionData)
        {
            listVersionParticle.removeAllElements();
        }

        setText(cmd);

        for (int i = 0; i < l.size(); i++)
        {
            ParticalInfo p = (ParticalInfo)l.elementAt(i);

            if(checkSaveVersionData)
            {
                addVersionInfo(3, p.ID, p.version);
            }

            if (getParticalInfo(p.ID) == null || getParticalInfo(p.ID).version != p.version)
            {
                short ver = getVersionInfo(3, p.ID);
                if(ver == -1 || ver != p.version)
                {
                    listDownloadObject.addElement(new DownloadObject(DownloadObject.TYPE_PARTICLE, p.ID, p.version));
                    totalPartSmall++;
                    p.version = -1;
                }
            }
        }

        checkUnuseParticalData(l);

        // Saved immediately with IDpar -1, which writes the list without touching the queue.
        listParticalInfo = l;
        saveVersionParticleData(-1, listParticalInfo);

        if (totalPartSmall == 0)
        {
            versionPartical = verPartical;
            saveVersion();
        }

        Debug.Log("Download TYPE_PARTICLE : " + totalPartSmall);
        DownloadScr.perCurrent = 100;
        totalPartSmall = 0;

        Debug.Log("listDownloadObject " + listDownloadObject.size());
        isPlaying();
    }

    /// <summary>
    /// Same removal pattern as checkUnuseMusic, applied to particle files.
    /// </summary>
    public void checkUnuseParticalData(MyVector list)
    {
        if(listParticalInfo == null || list == null || list.size() < 2)
        {
            return;
        }

        for(int i = 0; i < listParticalInfo.size(); i ++)
        {
            ParticalInfo t = (ParticalInfo)listParticalInfo.elementAt(i);
            for(int j = 0; j < list.size(); j ++)
            {
                ParticalInfo t2 = (ParticalInfo)list.elementAt(j);
                if(t.ID == t2.ID)
                {
                    break;
                }
                else if(j == list.size() - 1)
                {
                    listParticalInfo.removeElementAt(i);
                    i --;
                    deleteData(t.ID + string.Empty, DownloadData.TYPE_PARTICLE);
                }
            }
        }
    }

    public static ParticalInfo getParticalInfo(short id)
    {
        for (int i = 0; i < listParticalInfo.size(); i++)
        {
            ParticalInfo p = (ParticalInfo)listParticalInfo.elementAt(i);
            if (p.ID == id)
            {
                return p;
            }
        }
        return null;
    }

    bool loadParticalInfo()
    {
        sbyte[] arr = RMS.loadRMS(namePartical);
        if (arr == null)
        {
            return false;
        }
        listParticalInfo = readParticalInfo(arr);
        return true;
	}

    /// <summary>
    /// Writes a particle file. IDs above 30000 are written with encode false, and the rest go
    /// through encodeData. Success stores the queued version, failure drops the queue entry, and
    /// the next file starts either way.
    /// </summary>
    public void onParticalData(short idPar, byte[] arr, sbyte cmd)
    {
        bool saveSuccess = false;
        if (idPar > 30000)
        {
            saveSuccess = writeFile(pathDataPartical + idPar + ".partical", arr, false);
        }
        else
        {
            saveSuccess = writeFile(pathDataPartical + idPar + ".partical", arr);
        }
        setText(cmd);
        if (saveSuccess)
        {
            saveVersionParticleData(idPar, listParticalInfo);
        }
        else
        {
            getNewVersionCurrentObj(idPar, DownloadObject.TYPE_PARTICLE);
        }

        downloadNextObject();
    }

    /// <summary>
    /// Writes the particle version list. With IDpar &gt;= 0, the queued version is taken first and
    /// stored on the entry with that ID.
    /// </summary>
    void saveVersionParticleData(short IDpar, MyVector listInfo)
    {
        short newVersion = -1;
        if (IDpar >= 0)
        {
            newVersion = (short)getNewVersionCurrentObj(IDpar, DownloadObject.TYPE_PARTICLE);
        }

        DataOutputStream dos = new DataOutputStream();
        int length = listInfo.size();
        dos.writeShort((short)length);
        for (int i = 0; i < listInfo.size(); i++)
        {
            ParticalInfo t = (ParticalInfo)listInfo.elementAt(i);
            if (t.ID == IDpar)
            {
                t.version = newVersion;
            }
            dos.writeShort(t.ID);
            dos.writeShort(t.version);
        }
        RMS.saveRMS(namePartical, dos.getData());
    }

    /// <summary>
    /// Loads song metadata, preferring the nameMusicFull record and falling back to nameMusic.
    /// After the entries, an optional block holds one size int per song in the same order. Records
    /// without that block keep default sizes.
    /// </summary>
    public bool loadMusicInfo()
    {
        sbyte[] arr = RMS.loadRMS(nameMusicFull);
        if (arr == null)
        {
            arr = RMS.loadRMS(nameMusic);
            if (arr == null)
            {
                return false;
            }
        }

        DataInputStream dis = new DataInputStream(arr);
        short size = dis.readShort();

        listMusicInfo = new MyVector();
        for (int i = 0; i < size; i++)
        {
            MusicInfo info = new MusicInfo();
            info.name = dis.readUTF().Trim();
            info.nameSinger = dis.readUTF().Trim();
            info.bmp = dis.readShort();
            info.time = dis.readShort();
            info.ID = dis.readShort();
            info.version = dis.readShort();
            info.versionInfo = dis.readShort();

            listMusicInfo.addElement(info);
        }

        if (dis.available() > 0)
        {
            for (int i = 0; i < listMusicInfo.size(); i ++)
            {
                MusicInfo info = (MusicInfo)listMusicInfo.elementAt(i);
                info.sizeData = dis.readInt();
            }
        }

        return true;
    }

    /// <summary>
    /// Writes the song list to nameMusicFull in the layout loadMusicInfo reads, always including
    /// the size block. Nothing is written when the list is not loaded, and an IOException is
    /// swallowed.
    /// </summary>
    public static void saveMusicInfo()
    {
        if (listMusicInfo == null)
        {
            return;
        }
        DataOutputStream dos = new DataOutputStream();
        try
        {
            dos.writeShort((short)listMusicInfo.size());
            for (int i = 0; i < listMusicInfo.size(); i++)
            {
                MusicInfo info = (MusicInfo)listMusicInfo.elementAt(i);
                dos.writeUTF(info.name);
                dos.writeUTF(info.nameSinger);
                dos.writeShort(info.bmp);
                dos.writeShort(info.time);
                dos.writeShort(info.ID);
                dos.writeShort(info.version);
                dos.writeShort(info.versionInfo);
            }
            for (int i = 0; i < listMusicInfo.size(); i ++)
            {
                MusicInfo info = (MusicInfo)listMusicInfo.elementAt(i);
                dos.writeInt(info.sizeData);
            }

            RMS.saveRMS(nameMusicFull, dos.toByteArray());
            dos.close();
        }
        catch (System.IO.IOException e)
        {
        }
    }

    /// <summary>
    /// Reply for one queued song or song-info item. The queue entry is taken first. Song bytes,
    /// when present, are written as id + fileMusic; with no bytes, the save counts as successful.
    /// Metadata is updated, or a new MusicInfo is created. Versions are copied from the queue entry
    /// only when the save succeeded, and sizeData only when it is positive. A lyric file is always
    /// written, one byte long when there are no lyrics.
    /// </summary>
    public void onMusicData(short id, string name, string nameCasi, short bmp, short time, byte[] arrMusic, byte[] arrLyric, sbyte cmd, int sizeData)
    {
        bool isSave = true;
        Vector2 versionSend = getNewVersionCurrentObj2(id);
        if (arrMusic != null)
        {
            isSave = writeFile(pathDataMusic + id + fileMusic, arrMusic);
            Out.Log("onMusicData " + id + " " + sizeData);
        }
        else
        {
            Out.Log("onMusicInfo " + id + " " + sizeData);
        }
        MusicInfo m = getMusicInfo(id);
        if (m != null)
        {
            m.name = name;
            m.nameSinger = nameCasi;
            m.bmp = bmp;
            m.time = time;
            if(sizeData > 0)
            {
                m.sizeData = sizeData;
            }
            if (isSave)
            {
                m.version = (short)versionSend.x;
                m.versionInfo = (short)versionSend.y;
            }
        }
        else
        {
            m = new MusicInfo(id);
            if (isSave)
            {
                m.version = (short)versionSend.x;
                m.versionInfo = (short)versionSend.y;
            }
            m.name = name;
            m.nameSinger = nameCasi;
            m.bmp = bmp;
            m.time = time;
            if(sizeData > 0)
            {
                m.sizeData = sizeData;
            }
            listMusicInfo.addElement(m);
        }
        if (arrLyric != null)
        {
            writeFile(pathDataMusic + id + ".lyric", arrLyric);
        }
        else
        {
            writeFile(pathDataMusic + id + ".lyric", new byte[1]);
        }

        saveMusicInfo();
        setText(cmd);
        downloadNextObject();
    }

    /// <summary>
    /// Marks a known song as new. Unknown IDs are ignored.
    /// </summary>
    public void setNewMusicDownload(short IDmusic)
    {
        if (listMusicInfo != null && getMusicInfo(IDmusic) != null)
        {
            getMusicInfo(IDmusic).isNewMusic = true;
        }
    }

    /// <summary>
    /// Returns the lyric bytes, or null for a missing file or for the one-byte file onMusicData
    /// writes when there are no lyrics.
    /// </summary>
    public static byte[] getDataLyric(short id)
    {
        byte[] arr = getDataPath(pathDataMusic + id + ".lyric");
        if (arr != null && arr.Length != 1)
        {
            return arr;
        }
        return null;
    }

    /// <summary>
    /// Reply for isLoad[1]. Every changed or unknown anim counts toward totalPartSmall. A file is
    /// queued only under needDownloadFullData, for type-0 anims, or when an earlier version was
    /// downloaded; the rest load on demand. Each entry keeps its local version (-1 if none), so the
    /// saved list reflects what is on disk, and onAnimData stores the new version when the file
    /// arrives.
    /// </summary>
    public void onAnimInfo(sbyte[] array, sbyte cmd)
    {
        Out.Log("onAnimInfo: size" + array.Length);
        nLoad--;
        totalPartSmall = 0;
        MyVector l = readAnimInfo(array, IconPartInfo.TYPE_ANIM);
        if (listAnimInfo == null)
        {
            listAnimInfo = new MyVector();
        }

        setText(cmd);

        for (int i = 0; i < l.size(); i++)
        {
            IconPartInfo p = (IconPartInfo)l.elementAt(i);
            if (getAnimInfo(p.fileName) == null || getAnimInfo(p.fileName).version != p.version)
            {
                if (needDownloadFullData)
                {
                    listDownloadObject.addElement(new DownloadObject(DownloadObject.TYPE_ANIM, p.fileName, p.version));
                }
                else if (p.TypeData == 0 ||
                    (getAnimInfo(p.fileName) != null && getAnimInfo(p.fileName).version != -1))
                {
                    listDownloadObject.addElement(new DownloadObject(DownloadObject.TYPE_ANIM, p.fileName, p.version));
                }
                // Counted even when nothing was queued, so versionAnim does not advance while
                // on-demand anims differ.
                totalPartSmall++;
                if (getAnimInfo(p.fileName) != null)
                {
                    p.version = getAnimInfo(p.fileName).version;
                }
                else
                {
                    p.version = -1;
                }
            }
        }

        checkUnuseAnim(l);

        listAnimInfo = l;
        saveAnimInfo(nameAnimFull, listAnimInfo);

        if (totalPartSmall == 0)
        {
            versionAnim = versionAnimA;
            saveVersion();
        }

        Debug.Log("Download TYPE_ANIM : " + totalPartSmall);
        DownloadScr.perCurrent = 100;
        totalPartSmall = 0;

        Debug.Log("listDownloadObject " + listDownloadObject.size());
        isPlaying();
    }

    /// <summary>
    /// Same removal pattern as checkUnuseMusic, keyed by file name. deleteData checks that the path
    /// stays in the data folder.
    /// </summary>
    public void checkUnuseAnim(MyVector list)
    {
        if (listAnimInfo == null || list == null || list.size() < 2)
        {
            return;
        }

        for (int i = 0; i < listAnimInfo.size(); i ++)
        {
            IconPartInfo t = (IconPartInfo)listAnimInfo.elementAt(i);
            for (int j = 0; j < list.size(); j ++)
            {
                IconPartInfo t2 = (IconPartInfo)list.elementAt(j);
                if (t.fileName == t2.fileName)
                {
                    break;
                }
                else if (j == list.size() - 1)
                {
                    listAnimInfo.removeElementAt(i);
                    i --;
                    deleteData(t.fileName + string.Empty, DownloadData.TYPE_ANIM);
                }
            }
        }
    }

    /// <summary>
    /// Anim list: a name and version per entry, with versionNew set to the same value. An optional
    /// block then gives TypeData and sizeData per entry in the same order.
    /// </summary>
    MyVector readAnimInfo(sbyte[] array, short type)
    {
        DataInputStream dis = new DataInputStream(array);
        MyVector list = new MyVector();

        short size = dis.readShort();
        Out.Log("readAnimInfo " + size);
        for (int i = 0; i < size; i++)
        {
            IconPartInfo p = new IconPartInfo();
            p.fileName = dis.readUTF();
            short vesion = dis.readShort();
            p.version = vesion;
            p.versionNew = vesion;
            p.Type = type;
            list.addElement(p);
        }

        if (dis.available() > 0)
        {
            for (int i = 0; i < size; i ++)
            {
                IconPartInfo p = (IconPartInfo)list.elementAt(i);
                p.TypeData = dis.readByte();
                p.sizeData = dis.readInt();
            }
        }
        Out.Log("----------------------- ");
        return list;
    }

    public static IconPartInfo getAnimInfo(string fileName)
    {
        for (int i = 0; i < listAnimInfo.size(); i++)
        {
            IconPartInfo p = (IconPartInfo)listAnimInfo.elementAt(i);
            if (p.fileName == fileName)
            {
                return p;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns true when the named anim is listed with a version other than -1.
    /// </summary>
    public static bool isAnimDownload(string fileName)
    {
        for (int i = 0; i < listAnimInfo.size(); i++)
        {
            IconPartInfo p = (IconPartInfo)listAnimInfo.elementAt(i);
            if (p.fileName == fileName && p.version != -1)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Writes a downloaded anim file. A name that resolves outside the anim folder is not written;
    /// it is handled like a failed write, which drops its queue entry.
    /// </summary>
    public void onAnimData(string fileName, byte[] arr, sbyte cmd)
    {
        string animPath = pathDataAnim + fileName + ".anim";
        bool saveSuccess = isInDataFolder(pathDataAnim, animPath) && writeFile(animPath, arr);
        setText(cmd);
        if (saveSuccess)
        {
            saveVersionAnimInfo(fileName, nameAnimFull, listAnimInfo);
        }
        else//delete Old version
        {
            getNewVersionCurrentObj(fileName, DownloadObject.TYPE_ANIM);
        }

        downloadNextObject();
    }

    public bool loadAnimData()
    {
        sbyte[] arr = RMS.loadRMS(nameAnimFull);
        if (arr == null)
        {
            return false;
        }
        listAnimInfo = readAnimInfo(arr, IconPartInfo.TYPE_ANIM);
        return true;
    }

    /// <summary>
    /// Takes the queued version for fileName, stores it on the first matching entry and rewrites
    /// the record. The queue lookup runs even when no entry matches.
    /// </summary>
    public void saveVersionAnimInfo(string fileName, string RMSname, MyVector listInfo)
    {
        short newVersion = (short)getNewVersionCurrentObj(fileName, DownloadObject.TYPE_ANIM);
        for (int i = 0; i < listInfo.size(); i++)
        {
            IconPartInfo p = (IconPartInfo)listInfo.elementAt(i);
            if (p.fileName == fileName)
            {
                p.version = newVersion;
                break;
            }
        }
        saveAnimInfo(RMSname, listInfo);
    }

    /// <summary>
    /// Writes the anim list in the layout readAnimInfo reads, always including the TypeData and
    /// size block.
    /// </summary>
    public void saveAnimInfo(string RMSname, MyVector listInfo)
    {
        DataOutputStream dos = new DataOutputStream();
        int size = listInfo.size();
        dos.writeShort((short)size);
        for (int i = 0; i < size; i++)
        {
            IconPartInfo p = (IconPartInfo)listInfo.elementAt(i);
            dos.writeUTF(p.fileName);
            dos.writeShort(p.version);
        }
        for (int i = 0; i < size; i ++)
        {
            IconPartInfo p = (IconPartInfo)listInfo.elementAt(i);
            dos.writeByte(p.TypeData);
            dos.writeInt(p.sizeData);
        }
        RMS.saveRMS(RMSname, dos.getData());
    }

    /// <summary>
    /// Returns the decoded anim bytes, or null when the name resolves outside the anim folder or
    /// the file is missing.
    /// </summary>
    public byte[] getDataAnim(string fileName)
    {
        string animPath = pathDataAnim + fileName + ".anim";
        if (!isInDataFolder(pathDataAnim, animPath))
        {
            return null;
        }
        return getDataPath(animPath);
    }

    /// <summary>
    /// Returns true when path resolves to a location inside the folder that contains basePath. For
    /// pathDataAnim, which ends in "/Ani_", that folder is the data folder itself. A file name such
    /// as "../x" resolves above it and fails, because the full path no longer begins with that
    /// folder followed by a separator.
    /// </summary>
    private static bool isInDataFolder(string basePath, string path)
    {
        string folder = Path.GetFullPath(Path.GetDirectoryName(basePath));
        string full = Path.GetFullPath(path);
        return full.StartsWith(folder + Path.DirectorySeparatorChar, StringComparison.Ordinal);
    }

    /// <summary>
    /// Reply for isLoad[9], using the same per-item rules as onVerDataPartical with bundled list
    /// type 5. The new list replaces listIconPartInfo in memory only. Its record is rewritten when
    /// a file arrives, through saveVersionIconPartInfo.
    /// </summary>
    public void onIconPartInfo(sbyte[] array, sbyte cmd)
    {
        nLoad--;
        totalPartSmall = 0;
        MyVector l = readIconPartInfo(array, 0);
        if (listIconPartInfo == null)
        {
            listIconPartInfo = new MyVector();
        }

        if(checkSaveVersionData)
        {
            listVersionIconPart.removeAllElements();
        }

        setText(cmd);

        for (int i = 0; i < l.size(); i++)
        {
            IconPartInfo p = (IconPartInfo)l.elementAt(i);

            if(checkSaveVersionData)
            {
                addVersionInfo(5, p.ID, p.version);
            }

            if (getIconPartInfo(p.ID) == null || getIconPartInfo(p.ID).version != p.version)
            {
                short ver = getVersionInfo(5, p.ID);
                if(ver == -1 || ver != p.version)
                {
                    listDownloadObject.addElement(new DownloadObject(DownloadObject.TYPE_ICON_PARTICLE, p.ID, p.version));
                    totalPartSmall++;
                    p.version = -1;
                }
            }
        }

        listIconPartInfo = l;
        if (totalPartSmall == 0)
        {
            versionIconPart = verIconPart;
            saveVersion();
        }

        Debug.Log("Download TYPE_ICON_PARTICLE : " + totalPartSmall);
        DownloadScr.perCurrent = 100;
        totalPartSmall = 0;

        Debug.Log("listDownloadObject " + listDownloadObject.size());
        isPlaying();
    }

    public static IconPartInfo getIconPartInfo(short id)
    {
        for (int i = 0; i < listIconPartInfo.size(); i++)
        {
            IconPartInfo p = (IconPartInfo)listIconPartInfo.elementAt(i);
            if (p.ID == id)
            {
                return p;
            }
        }
        return null;
    }

    public static void clearImageIconPartInfo()
    {
        if (listIconPartInfo == null)
        {
            return;
        }
        Out.printLine("-clearImageIconPartInfo!!!!");
        for (int i = 0; i < listIconPartInfo.size(); i++)
        {
            IconPartInfo p = (IconPartInfo)listIconPartInfo.elementAt(i);
            p.DeleteData();
        }
    }

    /// <summary>
    /// Generic ID-and-version list used by icon parts, house icons, house models, textures and clan
    /// icons. type tags every entry.
    /// </summary>
    MyVector readIconPartInfo(sbyte[] array, short type)
    {
        DataInputStream dis = new DataInputStream(array);
        MyVector list = new MyVector();

        short size = dis.readShort();
        for (int i = 0; i < size; i++)
        {
            IconPartInfo p = new IconPartInfo();
            p.ID = dis.readShort();
            p.version = dis.readShort();
            p.Type = type;
            list.addElement(p);
        }

        return list;
    }

    bool loadIconPartInfo()
    {
        sbyte[] arr = RMS.loadRMS(nameIconPartInfo);
        if (arr == null)
        {
            return false;
        }
        listIconPartInfo = readIconPartInfo(arr, 0);
        return true;
    }

    /// <summary>
    /// Writes an icon part file. Success stores the queued version and rewrites the icon part
    /// record; failure only drops the queue entry.
    /// </summary>
    public void onDataIconPart(short idPar, byte[] arr, sbyte cmd)
    {
        bool saveSuccess = writeFile(pathIconPartData + idPar + ".iconPart", arr);
        setText(cmd);
        if (saveSuccess)
        {
            saveVersionIconPartInfo(idPar, nameIconPartInfo, listIconPartInfo, DownloadObject.TYPE_ICON_PARTICLE);
        }
        else
        {
            getNewVersionCurrentObj(idPar, DownloadObject.TYPE_ICON_PARTICLE);
        }

        downloadNextObject();
    }

    /// <summary>
    /// Falls back to a TextAsset at AssetBundle/IconPart/&lt;id&gt; in Resources when no downloaded
    /// file exists.
    /// </summary>
    public byte[] getDataIconPart(int id)
    {
        byte[] arr = getDataPath(pathIconPartData + string.Empty + id + ".iconPart");
        if (arr == null)
        {
            TextAsset m = Resources.Load("AssetBundle/IconPart/" + id) as TextAsset;
            if (m != null && m.bytes != null)
            {
                return m.bytes;
            }
        }
        return arr;
    }

    public static IconPartInfo getIconPartInfo(int id)
    {
        for (int i = 0; i < listIconPartInfo.size(); i++)
        {
            IconPartInfo p = (IconPartInfo)listIconPartInfo.elementAt(i);
            if (p.ID == id)
            {
                return p;
            }
        }
        return null;
    }

    void saveIconPartInfo(string RMSname, MyVector listInfo)
    {
        DataOutputStream dos = new DataOutputStream();
        int size = listInfo.size();
        dos.writeShort((short)size);
        for (int i = 0; i < size; i++)
        {
            IconPartInfo p = (IconPartInfo)listInfo.elementAt(i);
            dos.writeShort(p.ID);
            dos.writeShort(p.version);
        }
        RMS.saveRMS(RMSname, dos.getData());
    }

    /// <summary>
    /// Shared by the ID-keyed file types. It takes the queued version of the given type, stores it
    /// on the first entry with that ID and rewrites the list under RMSname.
    /// </summary>
    void saveVersionIconPartInfo(short IDpar, string RMSname, MyVector listInfo, sbyte type)
    {
        short newVersion = (short)getNewVersionCurrentObj(IDpar, type);
        for (int i = 0; i < listInfo.size(); i++)
        {
            IconPartInfo p = (IconPartInfo)listInfo.elementAt(i);
            if (p.ID == IDpar)
            {
                p.version = newVersion;
                break;
            }
        }
        saveIconPartInfo(RMSname, listInfo);
    }

    /// <summary>
    /// Returns decoded file contents, or null when the file is missing or cannot be read.
    /// </summary>
    public static byte[] getDataPath(string path)
    {
        if (File.Exists(path))
        {
            return readFile(path);
        }
        Debug.Log("ERROR!!! getDataPath " + path);
        return null;
    }

    /// <summary>
    /// Reply for isLoad[8], using the same rules with bundled list type 6. Here the new list is
    /// saved at once.
    /// </summary>
    public void onIconHouseItemInfo(sbyte[] array, sbyte cmd)
    {
        nLoad--;
        totalPartSmall = 0;
        MyVector l = readIconPartInfo(array, IconPartInfo.TYPE_ICON_HOUSE_ITEM);
        if (listIconHouseInfo == null)
        {
            listIconHouseInfo = new MyVector();
        }

        if(checkSaveVersionData)
        {
            listVersionIconHouse.removeAllElements();
        }

        setText(cmd);

        for (int i = 0; i < l.size(); i++)
        {
            IconPartInfo p = (IconPartInfo)l.elementAt(i);

            if(checkSaveVersionData)
            {
                addVersionInfo(6, p.ID, p.version);
            }

            if (getIconHouseInfo(p.ID) == null || getIconHouseInfo(p.ID).version != p.version)
            {
                short ver = getVersionInfo(6, p.ID);
                if(ver == -1 || ver != p.version)
                {
                    listDownloadObject.addElement(new DownloadObject(DownloadObject.TYPE_HOUSE_ICON, p.ID, p.version));
                    p.version = -1;
                    totalPartSmall++;
                }
            }
        }

        checkUnuseHouseIcon(l);

        listIconHouseInfo = l;
        saveIconPartInfo(nameIconHouseItemInfo, listIconHouseInfo);
        if (totalPartSmall == 0)
        {
            versionIconHCur = versionIconH;
            saveVersion();
        }

        Debug.Log("Download TYPE_HOUSE_ICON : " + totalPartSmall);

        DownloadScr.perCurrent = 100;
        totalPartSmall = 0;

        Debug.Log("listDownloadObject " + listDownloadObject.size());
        isPlaying();
    }

    /// <summary>
    /// Deletes the icon files of old entries missing from list and sets those entries' version to
    /// 0. Lists with fewer than two entries are ignored.
    /// </summary>
    public void checkUnuseHouseIcon(MyVector list)
    {
        if(listIconHouseInfo == null || list == null || list.size() < 2)
        {
            return;
        }

        for(int i = 0; i < listIconHouseInfo.size(); i ++)
        {
            IconPartInfo t = (IconPartInfo)listIconHouseInfo.elementAt(i);
            for(int j = 0; j < list.size(); j ++)
            {
                IconPartInfo t2 = (IconPartInfo)list.elementAt(j);
                if(t.ID == t2.ID)
                {
                    break;
                }
                else if(j == list.size() - 1)
                {
                    t.version = 0;
                    deleteData(t.ID + string.Empty, DownloadData.TYPE_HOUSE_ICON);
                }
            }
        }
    }

    public static IconPartInfo getIconHouseInfo(short id)
    {
        for (int i = 0; i < listIconHouseInfo.size(); i++)
        {
            IconPartInfo p = (IconPartInfo)listIconHouseInfo.elementAt(i);
            if (p.ID == id)
            {
                return p;
            }
        }
        return null;
    }

    public void onIconHouseData(short idPar, byte[] arr, sbyte cmd)
    {
        bool saveSuccess = writeFile(pathIconHouseItem + idPar + ".iconHouse", arr);
        setText(cmd);
        if (saveSuccess)
        {
            saveVersionIconPartInfo(idPar, nameIconHouseItemInfo, listIconHouseInfo, DownloadObject.TYPE_HOUSE_ICON);
        }
        else
        {
            getNewVersionCurrentObj(idPar, DownloadObject.TYPE_HOUSE_ICON);
        }
        downloadNextObject();
    }

    bool loadHouseIconItem()
    {
        sbyte[] arr = RMS.loadRMS(nameIconHouseItemInfo);
        if (arr == null)
        {
            return false;
        }
        listIconHouseInfo = readIconPartInfo(arr, IconPartInfo.TYPE_ICON_HOUSE_ITEM);
        return true;
    }

    public byte[] getDataIconHouse(int id)
    {
        byte[] arr = getDataPath(pathIconHouseItem + string.Empty + id + ".iconHouse");
        if (arr == null)
        {
            TextAsset m = Resources.Load("AssetBundle/IconHouse/" + id) as TextAsset;
            if (m != null && m.bytes != null)
            {
                return m.bytes;
            }
        }
        return arr;
    }

    /// <summary>
    /// Reply for isLoad[5], using the same rules with bundled list type 2. The list is saved at
    /// once.
    /// </summary>
    public void onModelHouseItemInfo(sbyte[] array, sbyte cmd)
    {
        nLoad--;
        totalPartSmall = 0;
        MyVector l = readIconPartInfo(array, IconPartInfo.TYPE_MODEL_HOUSE_ITEM);
        if (listModelHouseInfo == null)
        {
            listModelHouseInfo = new MyVector();
        }
        setText(cmd);

        if(checkSaveVersionData)
        {
            listVersionItemHouse.removeAllElements();
        }

        for (int i = 0; i < l.size(); i++)
        {
            IconPartInfo p = (IconPartInfo)l.elementAt(i);
            if(checkSaveVersionData)
            {
                addVersionInfo(2, p.ID, p.version);
            }

            if (getModelHouseInfo(p.ID) == null || getModelHouseInfo(p.ID).version != p.version)
            {
                short ver = getVersionInfo(2, p.ID);
                if(ver == -1 || ver != p.version)
                {
                    listDownloadObject.addElement(new DownloadObject(DownloadObject.TYPE_HOUSE_MODEL, p.ID, p.version));
                    totalPartSmall++;
                    p.version = -1;
                }
            }
        }

        checkUnuseHouseModel(l);

        listModelHouseInfo = l;
        saveIconPartInfo(nameModelHouseItemInfo, listModelHouseInfo);
        if (totalPartSmall == 0)
        {
            versionModelHCur = versionModelH;
            saveVersion();
        }

        Debug.Log("Download TYPE_HOUSE_MODEL : " + totalPartSmall);
        DownloadScr.perCurrent = 100;
        totalPartSmall = 0;

        Debug.Log("listDownloadObject " + listDownloadObject.size());
        isPlaying();
    }

    /// <summary>
    /// Deletes the model files of old entries missing from list. Lists with fewer than two entries
    /// are ignored.
    /// </summary>
    public void checkUnuseHouseModel(MyVector list)
    {
        if(listModelHouseInfo == null || list == null || list.size() < 2)
        {
            return;
        }

        for(int i = 0; i < listModelHouseInfo.size(); i ++)
        {
            IconPartInfo t = (IconPartInfo)listModelHouseInfo.elementAt(i);
            for(int j = 0; j < list.size(); j ++)
            {
                IconPartInfo t2 = (IconPartInfo)list.elementAt(j);
                if(t.ID == t2.ID)
                {
                    break;
                }
                else if(j == list.size() - 1)
                {
                    deleteData(t.ID + string.Empty, DownloadData.TYPE_HOUSE_MODEL);
                }
            }
        }
    }

    public static IconPartInfo getModelHouseInfo(short id)
    {
        for (int i = 0; i < listModelHouseInfo.size(); i++)
        {
            IconPartInfo p = (IconPartInfo)listModelHouseInfo.elementAt(i);
            if (p.ID == id)
            {
                return p;
            }
        }
        return null;
    }

    public void onModelHouseData(short idPar, byte[] arr, sbyte cmd)
    {
        bool saveSuccess = writeFile(pathModelHouseItem + idPar + ".modelHouse", arr);
        setText(cmd);
        if (saveSuccess)
        {
            saveVersionIconPartInfo(idPar, nameModelHouseItemInfo, listModelHouseInfo, DownloadObject.TYPE_HOUSE_MODEL);
        }
        else
        {
            getNewVersionCurrentObj(idPar, DownloadObject.TYPE_HOUSE_MODEL);
        }

        downloadNextObject();
    }

    bool loadHouseModelItem()
    {
        sbyte[] arr = RMS.loadRMS(nameModelHouseItemInfo);
        if (arr == null)
        {
            return false;
        }
        listModelHouseInfo = readIconPartInfo(arr, IconPartInfo.TYPE_MODEL_HOUSE_ITEM);
        return true;
    }

    public byte[] getDataModelHouse(int id)
    {
        return getDataPath(pathModelHouseItem + id + ".modelHouse");
    }

    /// <summary>
    /// Reply for isLoad[10]. Only actions with an image version above 0 have an image. An image is
    /// queued by icon ID when the action is new or its image version changed, and the list is saved
    /// with -1 for pending images.
    /// </summary>
    public void onActionInfo(sbyte[] array, sbyte cmd)
    {
        nLoad--;
        totalPartSmall = 0;
        MyVector l = readActionInfo(array);
        if (listActionInfo == null)
        {
            listActionInfo = new MyVector();
        }
        setText(cmd);

        for (int i = 0; i < l.size(); i++)
        {
            ActionInfo p = (ActionInfo)l.elementAt(i);
            if (p.imgVersion > 0)
            {
                if (getActionInfo(p.IDAction) == null || getActionInfo(p.IDAction).imgVersion != p.imgVersion)
                {
                    listDownloadObject.addElement(new DownloadObject(DownloadObject.TYPE_ACTION, p.IDIcon, p.imgVersion));
                    totalPartSmall++;
                    p.imgVersion = -1;
                }
            }
        }

        listActionInfo = l;
        saveActionInfo(nameActionInfo, listActionInfo);

        if (totalPartSmall == 0)
        {
            versionActionCur = versionAction;
            saveVersion();
        }

        Debug.Log("Download TYPE_ACTION : " + totalPartSmall);

        DownloadScr.perCurrent = 100;
        totalPartSmall = 0;
        Debug.Log("listDownloadObject " + listDownloadObject.size());

        isPlaying();
    }

    /// <summary>
    /// Action record: a short count, then fixed-order fields per action. saveActionInfo writes the
    /// same order.
    /// </summary>
    MyVector readActionInfo(sbyte[] array)
    {
        DataInputStream dis = new DataInputStream(array);
        MyVector list = new MyVector();

        short size = dis.readShort();
        for (int i = 0; i < size; i++)
        {
            ActionInfo p = new ActionInfo();
            p.name = dis.readUTF().Trim();
            p.IDAction = dis.readShort();
            p.type = dis.readByte();
            p.IDAnim = dis.readUTF().Trim();
            p.IDIcon = dis.readShort();
            p.loop = dis.readByte();
            p.checkGender = dis.readUTF().Trim();
            p.IDParticle = dis.readShort();
            p.IDTextureBefore = dis.readShort();
            p.IDTextureAfter = dis.readShort();
            p.IDAnim2 = dis.readUTF().Trim();
            p.IDAnimParticle = dis.readByte();
            p.moneyType = dis.readByte();
            p.price = dis.readInt();
            p.IDTextureBefore2 = dis.readInt();
            p.IDTextureAfter2 = dis.readInt();
            p.IDActionMove = dis.readInt();
            p.imgVersion = dis.readShort();
            list.addElement(p);
        }
        return list;
    }

    public static ActionInfo getActionInfo(short id)
    {
        for (int i = 0; i < listActionInfo.size(); i++)
        {
            ActionInfo info = (ActionInfo)listActionInfo.elementAt(i);
            if (info.IDAction == id)
            {
                return info;
            }
        }
        return null;
    }

    public void onActionImgData(short idPar, byte[] arr, sbyte cmd)
    {
        bool saveSuccess = writeFile(pathActionImg + idPar + ".action", arr);
        setText(cmd);
        if (saveSuccess)
        {
            saveVersionIconActionInfo(idPar, nameActionInfo, listActionInfo);
        }
        else//delete Old version
        {
            getNewVersionCurrentObj(idPar, DownloadObject.TYPE_ACTION);
        }
        downloadNextObject();
    }

    /// <summary>
    /// Stores the queued image version on every action that uses icon IDpar, since several actions
    /// can share one icon, and then rewrites the record.
    /// </summary>
    void saveVersionIconActionInfo(short IDpar, string RMSname, MyVector listInfo)
    {
        short newVersion = (short)getNewVersionCurrentObj(IDpar, DownloadObject.TYPE_ACTION);
        for (int i = 0; i < listInfo.size(); i++)
        {
            ActionInfo p = (ActionInfo)listInfo.elementAt(i);
            if (p.IDIcon == IDpar)
            {
                p.imgVersion = newVersion;
            }
        }
        saveActionInfo(RMSname, listInfo);
    }

    bool loadActionInfo()
    {
        sbyte[] arr = RMS.loadRMS(nameActionInfo);
        if (arr == null)
        {
            return false;
        }
        listActionInfo = readActionInfo(arr);
        return true;
    }

    void saveActionInfo(string RMSname, MyVector listInfo)
    {
        DataOutputStream dos = new DataOutputStream();
        int size = listInfo.size();
        dos.writeShort((short)size);
        for (int i = 0; i < size; i++)
        {
            ActionInfo p = (ActionInfo)listInfo.elementAt(i);
            dos.writeUTF(p.name);
            dos.writeShort(p.IDAction);
            dos.writeByte(p.type);
            dos.writeUTF(p.IDAnim);
            dos.writeShort(p.IDIcon);
            dos.writeByte(p.loop);
            dos.writeUTF(p.checkGender);
            dos.writeShort(p.IDParticle);
            dos.writeShort(p.IDTextureBefore);
            dos.writeShort(p.IDTextureAfter);
            dos.writeUTF(p.IDAnim2);
            dos.writeByte(p.IDAnimParticle);
            dos.writeByte(p.moneyType);
            dos.writeInt(p.price);
            dos.writeInt(p.IDTextureBefore2);
            dos.writeInt(p.IDTextureAfter2);
            dos.writeInt(p.IDActionMove);
            dos.writeShort(p.imgVersion);
        }
        RMS.saveRMS(RMSname, dos.getData());
    }

    public byte[] getImgActionData(int id)
    {
        return getDataPath(pathActionImg + id + ".action");
    }

    /// <summary>
    /// Reply for isLoad[11]. Any missing or changed face texture is queued, with no bundled check.
    /// The new list is kept in memory and saved as files arrive.
    /// </summary>
    public void onTextureFaceInfo(sbyte[] array, sbyte cmd)
    {
        nLoad--;
        totalPartSmall = 0;
        MyVector l = readIconPartInfo(array, IconPartInfo.TYPE_TEXTURE_FACE);
        if (listTextureFace == null)
        {
            listTextureFace = new MyVector();
        }
        setText(cmd);

        for (int i = 0; i < l.size(); i++)
        {
            IconPartInfo p = (IconPartInfo)l.elementAt(i);
            if (getTextureFaceInfo(p.ID) == null || getTextureFaceInfo(p.ID).version != p.version)
            {
                listDownloadObject.addElement(new DownloadObject(DownloadObject.TYPE_TEX_FACE, p.ID, p.version));
                p.version = -1;
                totalPartSmall++;
            }
        }

        listTextureFace = l;

        if (totalPartSmall == 0)
        {
            versionTextureFaceCur = versionTextureFace;
            saveVersion();
        }

        Debug.Log("Download TYPE_TEX_FACE : " + totalPartSmall);

        DownloadScr.perCurrent = 100;
        totalPartSmall = 0;
        Debug.Log("listDownloadObject " + listDownloadObject.size());

        isPlaying();
    }

    public static IconPartInfo getTextureFaceInfo(short id)
    {
        for (int i = 0; i < listTextureFace.size(); i++)
        {
            IconPartInfo p = (IconPartInfo)listTextureFace.elementAt(i);
            if (p.ID == id)
            {
                return p;
            }
        }
        return null;
    }

    public void onTextureFaceData(short idPar, byte[] arr, sbyte cmd)
    {
        bool saveSuccess = writeFile(pathTextureFace + idPar + ".texFace", arr);
        setText(cmd);
        if (saveSuccess)
        {
            saveVersionIconPartInfo(idPar, nameTextureFaceInfo, listTextureFace, DownloadObject.TYPE_TEX_FACE);
        }
        else//delete Old version
        {
            getNewVersionCurrentObj(idPar, DownloadObject.TYPE_TEX_FACE);
        }
        downloadNextObject();
    }

    bool loadTextureFaceInfo()
    {
        sbyte[] arr = RMS.loadRMS(nameTextureFaceInfo);
        if (arr == null)
        {
            return false;
        }
        listTextureFace = readIconPartInfo(arr, IconPartInfo.TYPE_TEXTURE_FACE);
        return true;
    }

    public byte[] getDataTextureFace(int id)
    {
        return getDataPath(pathTextureFace + string.Empty + id + ".texFace");
    }

    /// <summary>
    /// Reply for isLoad[12], using the same rules as face textures.
    /// </summary>
    public void onTextureParInfo(sbyte[] array, sbyte cmd)
    {
        nLoad--;
        totalPartSmall = 0;
        MyVector l = readIconPartInfo(array, IconPartInfo.TYPE_TEXTURE_PARTICLE);
        if (listTextureParticle == null)
        {
            listTextureParticle = new MyVector();
        }
        setText(cmd);

        for (int i = 0; i < l.size(); i++)
        {
            IconPartInfo p = (IconPartInfo)l.elementAt(i);
            if (getTextureParInfo(p.ID) == null || getTextureParInfo(p.ID).version != p.version)
            {
                listDownloadObject.addElement(new DownloadObject(DownloadObject.TYPE_TEX_PAR, p.ID, p.version));
                p.version = -1;
                totalPartSmall++;
            }
        }

        listTextureParticle = l;

        if (totalPartSmall == 0)
        {
            versionTextureParCur = versionTexturePar;
            saveVersion();
        }
        Debug.Log("Download TYPE_TEX_PAR : " + totalPartSmall);

        DownloadScr.perCurrent = 100;
        totalPartSmall = 0;
        Debug.Log("listDownloadObject " + listDownloadObject.size());

        isPlaying();
    }

    public static IconPartInfo getTextureParInfo(short id)
    {
        for (int i = 0; i < listTextureParticle.size(); i++)
        {
            IconPartInfo p = (IconPartInfo)listTextureParticle.elementAt(i);
            if (p.ID == id)
            {
                return p;
            }
        }
        return null;
    }

    public void onTextureParData(short idPar, byte[] arr, sbyte cmd)
    {
        bool saveSuccess = writeFile(pathTexturePar + idPar + ".texPar", arr);
        setText(cmd);

        if (saveSuccess)
        {
            saveVersionIconPartInfo(idPar, nameTextureParInfo, listTextureParticle, DownloadObject.TYPE_TEX_PAR);
        }
        else//delete Old version
        {
            getNewVersionCurrentObj(idPar, DownloadObject.TYPE_TEX_PAR);
        }

        downloadNextObject();
    }

    bool loadTextureParInfo()
    {
        sbyte[] arr = RMS.loadRMS(nameTextureParInfo);
        if (arr == null)
        {
            return false;
        }
        listTextureParticle = readIconPartInfo(arr, IconPartInfo.TYPE_TEXTURE_PARTICLE);
        return true;
    }

    public byte[] getDataTexturePar(int id)
    {
        return getDataPath(pathTexturePar + string.Empty + id + ".texPar");
    }

    /// <summary>
    /// Reply for isLoad[13]. The list is re-serialized by saveItemInventoryInfo rather than stored
    /// as received.
    /// </summary>
    public void onItemInventoryInfo(sbyte[] array, sbyte cmd)
    {
        nLoad--;
        totalPartSmall = 0;

        if (listItemInventory == null)
        {
            listItemInventory = new MyVector();
        }
        listItemInventory = readItemInventoryInfo(array);

        setText(cmd);
        versionItemInventoryInfoCur = versionItemInventoryInfo;
        saveVersion();
        saveItemInventoryInfo(listItemInventory);

        DownloadScr.perCurrent = 100;
        totalPartSmall = 0;
        Debug.Log("onItemInventoryInfo " + listItemInventory.size());

        isPlaying();
    }

    bool loadItemInventoryInfo()
    {
        sbyte[] arr = RMS.loadRMS(nameItemInventoryInfo);
        if (arr == null)
        {
            return false;
        }
        listItemInventory = readItemInventoryInfo(arr);
        return true;
    }

    MyVector readItemInventoryInfo(sbyte[] array)
    {
        DataInputStream dis = new DataInputStream(array);
        MyVector list = new MyVector();

        short size = dis.readShort();
        Out.Log("readItemInventoryInfo " + size);
        for (int i = 0; i < size; i++)
        {
            ItemInventory p = new ItemInventory();
            p.IDInfo = dis.readShort();
            p.type = dis.readByte();
            p.IDIcon = dis.readShort();
            p.IDModel = dis.readShort();
            p.name = dis.readUTF();
            p.info = dis.readUTF();
            p.askQuestion = dis.readUTF();

            list.addElement(p);
        }
        return list;
    }

    void saveItemInventoryInfo(MyVector listInfo)
    {
        DataOutputStream dos = new DataOutputStream();
        int size = listInfo.size();
        dos.writeShort((short)size);

        for (int i = 0; i < size; i++)
        {
            ItemInventory p = (ItemInventory)listInfo.elementAt(i);
            dos.writeShort(p.IDInfo);
            dos.writeByte(p.type);
            dos.writeShort(p.IDIcon);
            dos.writeShort(p.IDModel);
            dos.writeUTF(p.name);
            dos.writeUTF(p.info);
            dos.writeUTF(p.askQuestion);
        }
        RMS.saveRMS(nameItemInventoryInfo, dos.getData());
    }

    public static ItemInventory getItemInventoryInfo(short IDInfo)
    {
        for (int i = 0; i < listItemInventory.size(); i++)
        {
            ItemInventory itemInfo = (ItemInventory)listItemInventory.elementAt(i);
            if (itemInfo.IDInfo == IDInfo)
            {
                return itemInfo;
            }
        }
        return null;
    }

    /// <summary>
    /// Clip queues built by AddAnim: listAnim holds boy entries and listAnim2 holds girl entries.
    /// </summary>
    public static MyVector listAnim = new MyVector();
    public static MyVector listAnim2 = new MyVector();

    /// <summary>
    /// -1 while nothing is deferred. isPlaying sets it to curPart + 1 when progress is below 100,
    /// and checkDownload clears it.
    /// </summary>
    public static int iWaitCheck = -1;

    public static bool isGetAnim = false;

    /// <summary>
    /// Reply for isLoad[14]: parse, advance the version, and store the raw bytes.
    /// </summary>
    public void onEmotionInfo(sbyte[] array, sbyte cmd)
    {
        nLoad--;
        totalPartSmall = 0;

        if (listEmotionInfo == null)
        {
            listEmotionInfo = new MyVector();
        }

        readEmotionInfo(array);

        setText(cmd);
        versionEmotionInfoCur = versionEmotionInfo;
        saveVersion();
        saveEmotionInfo(array);

        DownloadScr.perCurrent = 100;
        totalPartSmall = 0;

        isPlaying();
    }

    bool loadEmotionInfo()
    {
        sbyte[] arr = RMS.loadRMS(nameEmotionInfo);
        if (arr == null)
        {
            return false;
        }
        readEmotionInfo(arr);
        return true;
    }

    /// <summary>
    /// Parses emotion tabs and their emotions. Tabs with no emotions are not added to
    /// listEmotionTab. Keys are trimmed and lower-cased, and the emotions are sorted by DeviceKey
    /// and then reversed. listEmotionInfo therefore runs in descending key order, so "abc" comes
    /// before "ab".
    /// </summary>
    void readEmotionInfo(sbyte[] array)
    {
        DataInputStream dis = new DataInputStream(array);

        listEmotionInfo = new MyVector();
        listEmotionTab = new MyVector();

        List<EmotionInfo> listTemp = new List<EmotionInfo>();

        sbyte size = dis.readByte();
        for (int i = 0; i < size; i++)
        {
            EmotionTab tab = new EmotionTab();
            tab.tabID = dis.readShort();
            tab.type = dis.readByte();
            tab.name = dis.readUTF();
            tab.moneyType = dis.readByte();
            tab.money = dis.readInt();
            tab.idSound = dis.readShort();
            tab.idImgShop = dis.readShort();
            tab.idImgTab = dis.readShort();
            short count = dis.readShort();
            if (count > 0)
            {
                tab.listEmotionID = new short[count];
                for (int j = 0; j < count; j++)
                {
                    EmotionInfo info = new EmotionInfo();
                    info.ID = dis.readShort();
                    info.type = tab.type;
                    info.DeviceKey = dis.readUTF().Trim().ToLower();
                    info.keyPass = dis.readUTF().Trim().ToLower();
                    info.tabID = tab.tabID;
                    info.frame = dis.readByte();
                    info.name = dis.readUTF();
                    info.IDImage = dis.readShort();

                    listTemp.Add(info);

                    tab.listEmotionID[j] = info.ID;
                }
                listEmotionTab.addElement(tab);
            }
        }

        listTemp.Sort((EmotionInfo x, EmotionInfo y) => { return x.DeviceKey.CompareTo(y.DeviceKey); });
        listTemp.Reverse();

        for (int i = 0; i < listTemp.Count; i ++)
        {
            EmotionInfo t = listTemp[i];
            listEmotionInfo.addElement(t);
        }   
    }

    void saveEmotionInfo(sbyte[] array)
    {
        RMS.saveRMS(nameEmotionInfo, array);
    }

    public static EmotionInfo getEmotionInfo(short ID)
    {
        for (int i = 0; i < listEmotionInfo.size(); i++)
        {
            EmotionInfo info = (EmotionInfo)listEmotionInfo.elementAt(i);
            if (info.ID == ID)
            {
                return info;
            }
        }
        return null;
    }

    public static EmotionTab getEmotionTab(short ID)
    {
        for (int i = 0; i < listEmotionTab.size(); i++)
        {
            EmotionTab info = (EmotionTab)listEmotionTab.elementAt(i);
            if (info.tabID == ID)
            {
                return info;
            }
        }
        return null;
    }

    public static void clearImageEmotionInfo()
    {
        if (listEmotionInfo == null)
        {
            return;
        }
        Out.printLine("-clearImageEmotionInfo!!!!");
        for (int i = 0; i < listEmotionInfo.size(); i++)
        {
            EmotionInfo p = (EmotionInfo)listEmotionInfo.elementAt(i);
            p.clearImage();
        }
    }

    /// <summary>
    /// Reply for isLoad[15]: parse, advance the version, and store the raw bytes.
    /// </summary>
    public void onShopInfo(sbyte[] array, sbyte cmd)
    {
        nLoad--;
        totalPartSmall = 0;

        if (listShopInfo == null)
        {
            listShopInfo = new MyVector();
        }

        if (listShopTabInfo == null)
        {
            listShopTabInfo = new MyVector();
        }

        readShopInfo(array);

        setText(cmd);
        versionShopCur = versionShopInfo;
        saveVersion();
        saveShopInfo(array);

        DownloadScr.perCurrent = 100;
        totalPartSmall = 0;
        Debug.Log("onShopInfo " + listShopInfo.size() + " Tab " + listShopTabInfo.size());

        isPlaying();
    }

    bool loadShopInfo()
    {
        sbyte[] arr = RMS.loadRMS(nameShopFull);
        if (arr == null)
        {
            return false;
        }
        readShopInfo(arr);
        return true;
    }

    /// <summary>
    /// Shop record: a byte count of tabs, each with a short item count. Full item info goes to
    /// listShopInfo, and the tab keeps only the item IDs.
    /// </summary>
    void readShopInfo(sbyte[] array)
    {
        DataInputStream dis = new DataInputStream(array);

        listShopInfo = new MyVector();
        listShopTabInfo = new MyVector();

        sbyte size = dis.readByte();
        for (int i = 0; i < size; i++)
        {
            ShopItemTab tab = new ShopItemTab();
            tab.IDshop = dis.readByte();
            tab.IDimage = dis.readShort();
            tab.NameShop = dis.readUTF();
            tab.countItem = dis.readShort();
            tab.listItem = new MyVector();
            if (tab.countItem > 0)
            {
                for (int j = 0; j < tab.countItem; j++)
                {
                    ShopItemInfo info = new ShopItemInfo();
                    info.ID = dis.readShort();
                    info.IDimage = dis.readShort();
                    info.name = dis.readUTF();
                    info.info = dis.readUTF();
                    info.typeShop = dis.readByte();
                    info.countItem = dis.readShort();
                    info.timeUse = dis.readUTF();
                    info.typeInfo = dis.readByte();
                    info.moneyType = dis.readByte();
                    info.money = dis.readInt();
                    info.utfBuyItem = dis.readUTF();

                    listShopInfo.addElement(info);
                    tab.listItem.addElement(info.ID);
                }
            }
            listShopTabInfo.addElement(tab);
        }
    }

    /// <summary>
    /// Support shop record, nested as shops, tabs and items. Every item is also appended to
    /// listAllSuportItem for findSuportItem.
    /// </summary>
    void readSuportShopInfo(sbyte[] array)
    {
        Out.Log("xxxxxxxxxx______read data suport info Shop");
        DataInputStream dis = new DataInputStream(array);

        listSuportShopInfo = new MyVector();
        listAllSuportItem = new MyVector();

        sbyte sizeShop = dis.readByte();
        for (int i = 0; i < sizeShop; i++)
        {
            SuportShop suportShop = new SuportShop();
            suportShop.ID = dis.readByte();

            suportShop.nameButton = dis.readUTF();

            suportShop.listTab = new MyVector();
            sbyte tabLength = dis.readByte();
            for (int j = 0; j < tabLength; j++)
            {
                SuportTabItem tab = new SuportTabItem();

                tab.idTab = dis.readShort();
                tab.idImgTab = dis.readShort();
                tab.idImgTabFocus = dis.readShort();
                tab.isMultiSelect = dis.readBoolean();
                tab.isForceSelect = dis.readBoolean();

                short tabLength2 = dis.readShort();
                tab.listItem = new MyVector();
                for(int k = 0; k < tabLength2; k ++)
                {
                    SuportItem info = new SuportItem();
                    info.ID = dis.readShort();
                    info.IDimage = dis.readShort();
                    info.name = dis.readUTF();
                    info.info = dis.readUTF();
                    info.typeShop = dis.readByte();
                    info.countItem = dis.readShort();
                    info.timeUse = dis.readUTF();
                    info.typeInfo = dis.readByte();
                    info.moneyType = dis.readByte();
                    info.money = dis.readInt();
                    info.SaleOffMoney = dis.readInt();
                    info.utfBuyItem = dis.readUTF();
                    info.isMultiBuy = dis.readBoolean();
                    tab.listItem.addElement(info);
                    listAllSuportItem.addElement(info);
                }
                suportShop.listTab.addElement(tab);
            }
            listSuportShopInfo.addElement(suportShop);
        }
    }

    public static SuportItem findSuportItem(short id)
    {
        if(listAllSuportItem != null)
        {
            for(int i = 0; i < listAllSuportItem.size(); i ++)
            {
                SuportItem item = (SuportItem)listAllSuportItem.elementAt(i);
                if(item.ID == id)
                {
                    return item;
                }
            }
        }
        return null;
    }

    bool loadSuportShopInfo()
    {
        sbyte[] arr = RMS.loadRMS(nameSuportShop);
        if (arr == null)
        {
            return false;
        }
        readSuportShopInfo(arr);
        return true;
    }

    void saveShopInfo(sbyte[] array)
    {
        RMS.saveRMS(nameShopFull, array);
    }

    public static ShopItemInfo getShopItemInfo(short ID)
    {
        for (int i = 0; i < listShopInfo.size(); i++)
        {
            ShopItemInfo info = (ShopItemInfo)listShopInfo.elementAt(i);
            if (info.ID == ID)
            {
                return info;
            }
        }
        return null;
    }

    public static ShopItemTab getShopItemTab(short ID)
    {
        for (int i = 0; i < listShopTabInfo.size(); i++)
        {
            ShopItemTab info = (ShopItemTab)listShopTabInfo.elementAt(i);
            if (info.IDshop == ID)
            {
                return info;
            }
        }
        return null;
    }

    /// <summary>
    /// Reply for isLoad[16]: parse, advance the version, and store the raw bytes.
    /// </summary>
    public void onNickNameInfo(sbyte[] array, sbyte cmd)
    {
        nLoad--;
        totalPartSmall = 0;

        if (listNickNameInfo == null)
        {
            listNickNameInfo = new MyVector();
        }

        readNickNameInfo(array);

        setText(cmd);
        versionNickNameCur = versionNickName;
        saveVersion();
        saveNickNameInfo(array);

        DownloadScr.perCurrent = 100;
        totalPartSmall = 0;

        isPlaying();
    }

    bool loadNickNameInfo()
    {
        sbyte[] arr = RMS.loadRMS(nameNickNameFull);
        if (arr == null)
        {
            return false;
        }
        readNickNameInfo(arr);
        return true;
    }

    /// <summary>
    /// Nickname record: a byte count, then fixed fields per entry.
    /// </summary>
    void readNickNameInfo(sbyte[] array)
    {
        DataInputStream dis = new DataInputStream(array);

        listNickNameInfo = new MyVector();

        sbyte size = dis.readByte();
        for (int i = 0; i < size; i++)
        {
            NickNameInfo nickname = new NickNameInfo();
            nickname.ID = dis.readByte();
            nickname.name = dis.readUTF();
            nickname.IDImageInfo = dis.readShort();
            nickname.countFrameImageInfo = dis.readByte();
            nickname.IDImageName = dis.readShort();
            nickname.countFrameImageName = dis.readByte();

            listNickNameInfo.addElement(nickname);
        }
    }

    void saveNickNameInfo(sbyte[] array)
    {
        RMS.saveRMS(nameNickNameFull, array);
    }

    public static NickNameInfo getNickNameInfo(sbyte ID)
    {
        for (int i = 0; i < listNickNameInfo.size(); i++)
        {
            NickNameInfo nickname = (NickNameInfo)listNickNameInfo.elementAt(i);
            if (nickname.ID == ID)
            {
                return nickname;
            }
        }
        return null;
    }

    public static void clearImageNickNameInfo()
    {
        if (listNickNameInfo == null)
        {
            return;
        }
        for (int i = 0; i < listNickNameInfo.size(); i++)
        {
            NickNameInfo nickname = (NickNameInfo)listNickNameInfo.elementAt(i);
            nickname.clearImage();
        }
    }

    /// <summary>
    /// Reply for isLoad[17], using the same rules as icon parts with bundled list type 4. The list
    /// is kept in memory until a file arrives.
    /// </summary>
    public void onIconClanInfo(sbyte[] array, sbyte cmd)
    {
        nLoad--;
        totalPartSmall = 0;

        if(checkSaveVersionData)
        {
            listVersionIconClan.removeAllElements();
        }

        MyVector l = readIconPartInfo(array, IconPartInfo.TYPE_ICON_CLAN);
        if (listIconCLanInfo == null)
        {
            listIconCLanInfo = new MyVector();
        }

        setText(cmd);

        for (int i = 0; i < l.size(); i++)
        {
            IconPartInfo p = (IconPartInfo)l.elementAt(i);
            
            if(checkSaveVersionData)
            {
                addVersionInfo(4, p.ID, p.version);
            }

            if (getIconClanInfo(p.ID) == null || getIconClanInfo(p.ID).version != p.version)
            {
                short ver = getVersionInfo(4, p.ID);
                if(ver == -1 || ver != p.version)
                {
                    listDownloadObject.addElement(new DownloadObject(DownloadObject.TYPE_ICON_CLAN, p.ID, p.version));
                    p.version = -1;
                    totalPartSmall++;
                }
            }
        }

        listIconCLanInfo = l;

        if (totalPartSmall == 0)
        {
            versionIconClanCur = versionIconClan;
            saveVersion();
        }

        Debug.Log("Download TYPE_ICON_CLAN : " + totalPartSmall);

        DownloadScr.perCurrent = 100;
        totalPartSmall = 0;
        Debug.Log("listDownloadObject " + listDownloadObject.size());

        isPlaying();
    }

    /// <summary>
    /// Reply for isLoad[18]: parse, advance the version, and store the raw bytes.
    /// </summary>
    public void onSuportShopInfo(sbyte[] array, sbyte cmd)
    {
        nLoad--;
        totalPartSmall = 0;

        if (listSuportShopInfo == null)
        {
            listSuportShopInfo = new MyVector();
        }

        readSuportShopInfo(array);
        setText(cmd);
        versionSuportShopCur = versionSuportShopInfo;
        saveVersion();
        saveShopSuportInfo(array);

        DownloadScr.perCurrent = 100;
        totalPartSmall = 0;

        Out.Log("listSuportShopInfo " + listSuportShopInfo.size());
        isPlaying();
    }

    void saveShopSuportInfo(sbyte[] array)
    {
        RMS.saveRMS(nameSuportShop, array);
    }

    public static IconPartInfo getIconClanInfo(short id)
    {
        for (int i = 0; i < listIconCLanInfo.size(); i++)
        {
            IconPartInfo p = (IconPartInfo)listIconCLanInfo.elementAt(i);
            if (p.ID == id)
            {
                return p;
            }
        }
        return null;
    }

    public void onIconClanData(short idPar, byte[] arr, sbyte cmd)
    {
        bool saveSuccess = writeFile(pathIconClan + idPar + ".icn", arr);
        setText(cmd);
        if (saveSuccess)
        {
            saveVersionIconPartInfo(idPar, nameIconClanInfo, listIconCLanInfo, DownloadObject.TYPE_ICON_CLAN);
        }
        else
        {
            getNewVersionCurrentObj(idPar, DownloadObject.TYPE_ICON_CLAN);
        }
        downloadNextObject();
    }

    bool loadIconClanInfo()
    {
        sbyte[] arr = RMS.loadRMS(nameIconClanInfo);
        if (arr == null)
        {
            return false;
        }
        listIconCLanInfo = readIconPartInfo(arr, IconPartInfo.TYPE_ICON_CLAN);
        Debug.Log("listIconClan " + listIconCLanInfo.size());
        return true;
    }

    /// <summary>
    /// Falls back to AssetBundle/IconClan/&lt;id&gt; in Resources when no file was downloaded.
    /// </summary>
    public byte[] getDataIconClan(int id)
    {
        byte[] arr = getDataPath(pathIconClan + string.Empty + id + ".icn");
        if (arr == null)
        {
            TextAsset m = Resources.Load("AssetBundle/IconClan/" + id) as TextAsset;
            if (m != null && m.bytes != null)
            {
                return m.bytes;
            }
        }
        return arr;
    }

    public static void clearImageIconClan()
    {
        if (listIconCLanInfo == null)
        {
            return;
        }
        for (int i = 0; i < listIconCLanInfo.size(); i++)
        {
            IconPartInfo p = (IconPartInfo)listIconCLanInfo.elementAt(i);
            p.DeleteData();
        }
    }

    /// <summary>
    /// Type 0 is stored as &lt;id&gt;.img and any other type as &lt;id&gt;B.img.
    /// getProfileImageData follows the same rule.
    /// </summary>
    public void saveProfileImageData(int IDuser, sbyte type, byte[] arr)
    {
        Out.printLine("saveProfileImageData: " + IDuser +" " + type);
        if (type == 0)
        {
            writeFile(pathProfileImage + IDuser + ".img", arr);
        }
        else
        {
            writeFile(pathProfileImage + IDuser + "B.img", arr);
        }
    }

    public byte[] getProfileImageData(int IDUser, sbyte type)
    {
        if (type == 0)
        {
            return getDataPath(pathProfileImage + string.Empty + IDUser + ".img");
        }
        return getDataPath(pathProfileImage + string.Empty + IDUser + "B.img");
    }

    public void deletaProfileImageData(int IDUser)
    {
        deleteFile(pathProfileImage + string.Empty + IDUser + ".img");
        deleteFile(pathProfileImage + string.Empty + IDUser + "B.img");
    }

    /// <summary>
    /// Keys of the form "subCmd,bundleName" already handled, so each missing bundle resets versions
    /// once. clearData empties the list.
    /// </summary>
    private static MyVector listRemoveVersionBundle = new MyVector();

    /// <summary>
    /// Handles a bundle that could not be found or had no usable clip, unless it was already
    /// handled or is now on disk. It sets the matching entry's version to 0 (and versionNew to -1
    /// for icon-style lists), rewrites that cache, and sets the category version to -1. The next
    /// check then sees the category as stale, and the info handler, finding 0 different from the
    /// server version, queues the file again.
    /// </summary>
    public void removeVersionMissingBundle(sbyte subCmd, string bundleName)
    {
        for (int k = 0; k < listRemoveVersionBundle.size(); k++)
        {
            if ((string)listRemoveVersionBundle.elementAt(k) == subCmd + "," + bundleName)
            {
                return;
            }
        }

        if(Canvas.gamedata.checkPartData(bundleName, subCmd))
        {
            return;
        }

        Out.Log("removeVersionMissingBundle " + subCmd + " " + bundleName);
        listRemoveVersionBundle.addElement(subCmd + "," + bundleName);
        if (subCmd == DownloadData.TYPE_ANIM && listAnimInfo != null)
        {
            // The anim, clothes, music and particle branches stop at the first match. The icon and
            // texture branches reset every entry with that ID.
            for (int i = 0; i < listAnimInfo.size(); i++)
            {
                IconPartInfo p = (IconPartInfo)listAnimInfo.elementAt(i);
                if (p.fileName == bundleName)
                {
                    p.version = 0;
                    saveAnimInfo(nameAnimFull, listAnimInfo);
                    break;
                }
            }
            versionAnim = -1;
            saveVersion();
        }
        else if (subCmd == DownloadData.TYPE_CLOTHES && listPart != null)
        {
            for (int i = 0; i < listPart.Length; i++)
            {
                ItemPart p = listPart[i];
                if (p.ID + string.Empty == bundleName)
                {
                    p.versionData = 0;
                    p.versionDataComponent = 0;
                    saveAvatarPart(-1, listPart);
                    break;
                }
            }
            versionAvatarPart = -1;
            saveVersion();
        }
        else if (subCmd == DownloadData.TYPE_ICON_PARTICLE)
        {
            for (int i = 0; i < listIconPartInfo.size(); i++)
            {
                IconPartInfo p = (IconPartInfo)listIconPartInfo.elementAt(i);
                if (p.ID + string.Empty == bundleName)
                {
                    p.version = 0;
                    p.versionNew = -1;
                    saveIconPartInfo(nameIconPartInfo, listIconPartInfo);
                }
            }
            versionIconPart = -1;
            saveVersion();
        }
        else if (subCmd == DownloadData.TYPE_HOUSE_MODEL)
        {
            for (int i = 0; i < listModelHouseInfo.size(); i++)
            {
                IconPartInfo p = (IconPartInfo)listModelHouseInfo.elementAt(i);
                if (p.ID + string.Empty == bundleName)
                {
                    p.version = 0;
                    p.versionNew = -1;
                    saveIconPartInfo(nameModelHouseItemInfo, listModelHouseInfo);
                    break;
                }
            }
            versionModelHCur = -1;
            saveVersion();
        }
        else if (subCmd == DownloadData.TYPE_HOUSE_ICON)
        {
            for (int i = 0; i < listIconHouseInfo.size(); i++)
            {
                IconPartInfo p = (IconPartInfo)listIconHouseInfo.elementAt(i);
                if (p.ID + string.Empty == bundleName)
                {
                    p.version = 0;
                    p.versionNew = -1;
                    saveIconPartInfo(nameIconHouseItemInfo, listIconHouseInfo);
                }
            }
            versionIconHCur = -1;
            saveVersion();
        }
        else if (subCmd == DownloadData.TYPE_MUSIC_INFO)
        {
            for (int i = 0; i < listMusicInfo.size(); i++)
            {
                MusicInfo p = (MusicInfo)listMusicInfo.elementAt(i);
                if (p.ID + string.Empty == bundleName)
                {
                    p.version = 0;
                    p.versionInfo = -1;
                    saveMusicInfo();
                    break;
                }
            }
            versionMusic = -1;
            saveVersion();
        }
        else if (subCmd == DownloadData.TYPE_PARTICLE)
        {
            for (int i = 0; i < listParticalInfo.size(); i++)
            {
                ParticalInfo p = (ParticalInfo)listParticalInfo.elementAt(i);
                if (p.ID + string.Empty == bundleName)
                {
                    p.version = 0;
                    saveVersionParticleData(-1, listParticalInfo);
                    break;
                }
            }
            versionPartical = -1;
            saveVersion();
        }
        else if (subCmd == DownloadData.TYPE_TEX_PAR)
        {
            for (int i = 0; i < listTextureParticle.size(); i++)
            {
                IconPartInfo p = (IconPartInfo)listTextureParticle.elementAt(i);
                if (p.ID + string.Empty == bundleName)
                {
                    p.version = 0;
                    p.versionNew = -1;
                    saveIconPartInfo(nameTextureParInfo, listTextureParticle);
                }
            }
            versionTextureParCur = -1;
            saveVersion();
        }
        else if (subCmd == DownloadData.TYPE_TEX_FACE)
        {
            for (int i = 0; i < listTextureFace.size(); i++)
            {
                IconPartInfo p = (IconPartInfo)listTextureFace.elementAt(i);
                if (p.ID + string.Empty == bundleName)
                {
                    p.version = 0;
                    p.versionNew = -1;
                    saveIconPartInfo(nameTextureFaceInfo, listTextureFace);
                }
            }
            versionTextureFaceCur = -1;
            saveVersion();
        }
        else if (subCmd == DownloadData.TYPE_ICON_CLAN)
        {
            for (int i = 0; i < listIconCLanInfo.size(); i++)
            {
                IconPartInfo p = (IconPartInfo)listIconCLanInfo.elementAt(i);
                if (p.ID + string.Empty == bundleName)
                {
                    p.version = 0;
                    p.versionNew = -1;
                    saveIconPartInfo(nameIconClanInfo, listIconCLanInfo);
                }
            }
            versionIconClanCur = -1;
            saveVersion();
        }
    }

    /// <summary>
    /// Writes the data with encodeData applied.
    /// </summary>
    public static bool writeFile(string path, byte[] data)
    {
        return writeFile(path, data, true);
    }

    /// <summary>
    /// Creates or truncates path and writes data. With encode set, encodeData changes data in
    /// place, so the caller's array holds the encoded bytes afterwards. A null array returns false.
    /// Any exception deletes the partial file and returns false.
    /// </summary>
    public static bool writeFile(string path, byte[] data, bool encode)
    {
        try
        {
            if (data == null)
            {
                return false;
            }

            if (encode)
            {
                data = encodeData(data);
            }

            using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.Read))
            {
                fs.Write(data, 0, data.Length);
            }
            return true;
        }
        catch (Exception e)
        {
            Out.LogError("writeFile ERROR!! " + path);
            Out.LogError("Exception: " + e.Message);
            deleteFile(path);
            return false;
        }
    }

    /// <summary>
    /// Reads a whole file and applies decodeData. The loop repeats Read until every byte is in or a
    /// read returns 0, since one call can return fewer bytes. Any exception is logged and returns
    /// null.
    /// </summary>
    public static byte[] readFile(string path)
    {
        try
        {
            byte[] data;
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                long size = fs.Length;
                long position = 0;
                long length = size;
                int int_Size = (int)size;
                data = new byte[int_Size];
                while (length > 0)
                {
                    int read = fs.Read(data, (int)position, (int)length);
                    if (read == 0)
                    {
                        break;
                    }
                    else
                    {
                        position += read;
                        length -= read;
                    }

                }
            }
            data = decodeData(data);
            return data;
        }
        catch (Exception e)
        {
            Out.LogError("readFile ERROR!! " + path);
            Out.LogError("Exception: " + e.Message);
            return null;
        }
    }

    /// <summary>
    /// Key bytes used by encodeData and decodeData, which both walk the array cyclically.
    /// </summary>
    static byte[] keyCode = { 0, 0, 0, 0, 0, 0, 0, 0 };

    /// <summary>
    /// Adds key bytes to the first 16 bytes of data in place, cycling through keyCode. Byte
    /// addition wraps modulo 256, so decodeData's subtraction restores the input exactly. Bytes
    /// from index 16 on are not changed.
    /// </summary>
    static byte[] encodeData(byte[] data)
    {
        if (data == null)
        {
            return data;
        }

        int index = 0;
        for (int i = 0; i < data.Length; i++)
        {
            if (i >= 16)
            {
                break;
            }
            data[i] += keyCode[index];
            index++;
            if (index >= keyCode.Length)
            {
                index = 0;
            }
        }
        return data;
    }

    /// <summary>
    /// Inverse of encodeData, also applied in place to the first 16 bytes.
    /// </summary>
    static byte[] decodeData(byte[] data)
    {
        if (data == null)
        {
            return data;
        }
        int index = 0;
        for (int i = 0; i < data.Length; i++)
        {
            if (i >= 16)
            {
                break;
            }
            data[i] -= keyCode[index];
            index++;
            if (index >= keyCode.Length)
            {
                index = 0;
            }
        }
        return data;
    }

    /// <summary>
    /// Deletes cached files by numeric sub-command: 1 clothes, -1 anim (only inside the anim
    /// folder), -2 song and lyric, -3 particle, -4 house model, -5 house icon. Other values delete
    /// nothing.
    /// </summary>
    public void deleteData(string id, int subCmd)
    {
        switch (subCmd)
        {
            case 1:
                deleteFile(pathPartData + id + ".data");
                break;
            case -1:
                if (isInDataFolder(pathDataAnim, pathDataAnim + id + ".anim"))
                {
                    deleteFile(pathDataAnim + id + ".anim");
                }
                break;
            case -2:
                deleteFile(pathDataMusic + id + fileMusic);
                deleteFile(pathDataMusic + id + ".lyric");
                break;
            case -3:
                deleteFile(pathDataPartical + id + ".partical");
                break;
            case -4:
                deleteFile(pathModelHouseItem + id + ".modelHouse");
                break;
            case -5:
                deleteFile(pathIconHouseItem + id + ".iconHouse");
                break;
        }
    }

    /// <summary>
    /// Deletes the file if it exists and logs the path either way.
    /// </summary>
    public static void deleteFile(string path)
    {
        if (File.Exists(path))
        {
            File.Delete(path);
        }
        Out.Log("deleteFile: " + path);
    }

    /// <summary>
    /// Versions of dynamic textures known to this client, loaded once from the
    /// InfoDynamicObjDownload record.
    /// </summary>
    public static MyVector listDynamicObjDownloadInfo = new MyVector();
    private static bool isLoadInfoDynamicObjDownload = false;

    public static MyVector listImgCapcha = new MyVector();
    /// <summary>
    /// Returns the cached dynamic texture, or null. The first call per ID sends one request: with
    /// the wanted version if no file is cached, otherwise with the cached version. Null is returned
    /// while isGetData is false, while no file is readable, and when the stored version equals
    /// version. An ID not yet listed gets a new entry and a request, then returns null;
    /// onTextureDynamic later writes the file.
    /// </summary>
    public static Texture2D getTextureDynamic(short IDtexture, short version)
    {
        if (!isLoadInfoDynamicObjDownload)
        {
            loadInfoDynamicObjDownload();
        }

        for (int i = 0; i < listDynamicObjDownloadInfo.size(); i ++)
        {
            VersionItem t = (VersionItem)listDynamicObjDownloadInfo.elementAt(i);
            if (t.type == 1 && t.ID == IDtexture)
            {
                if (!t.sendCheckData)
                {
                    byte[] textureByte = getDataPath(Application.persistentDataPath + "/DynTex" + IDtexture + ".tex");
                    if (textureByte == null)
                    {
                        GlobalService.gI().getObjDynamic(1, IDtexture, version);
                        t.version = version;
                        t.isGetData = false;
                    }
                    else
                    {
                        GlobalService.gI().getObjDynamic(1, IDtexture, t.version);
                        t.isGetData = true;
                    }
                    t.sendCheckData = true;
                }

                if (t.version == version || !t.isGetData)
                {
                    return null;
                }

                byte[] bytes = getDataPath(Application.persistentDataPath + "/DynTex" + IDtexture + ".tex");
                if (bytes == null)
                {
                    return null;
                }
                Texture2D t2 = new Texture2D(1, 1);
                t2.LoadImage(bytes);
                return t2;
            }
        }

        GlobalService.gI().getObjDynamic(1, IDtexture, version);
        VersionItem item = new VersionItem();
        item.type = 1;
        item.ID = IDtexture;
        item.version = version;
        item.sendCheckData = true;
        listDynamicObjDownloadInfo.addElement(item);
        return null;
    }

    /// <summary>
    /// Stores a received texture and records its version on every entry with that ID, adding an
    /// entry if none exists. It then applies the texture to each loaded dynamic object with that
    /// texture ID and a different version. A failed write changes nothing.
    /// </summary>
    public static void onTextureDynamic(short IDtexture, short version, byte[] dataTexture)
    {
        if(dataTexture == null)
        {
            return;
        }
        Out.Log("onTextureDynamic " + IDtexture +" " + version + " " + dataTexture.Length);
        bool isFlat = false;
        bool saveSuccess = writeFile(Application.persistentDataPath + "/DynTex" + IDtexture + ".tex", dataTexture);
        if (!saveSuccess)
        {
            return;
        }
        for (int i = 0; i < listDynamicObjDownloadInfo.size(); i++)
        {
            VersionItem t = (VersionItem)listDynamicObjDownloadInfo.elementAt(i);
            if (t.type == 1 && t.ID == IDtexture)
            {
                t.version = version;
                t.isGetData = true;
                t.sendCheckData = true;
                isFlat = true;
            }
        }

        if(!isFlat)
        {
            VersionItem t = new VersionItem();
            t.type = 1;
            t.ID = IDtexture;
            t.version = version;
            t.isGetData = true;
            t.sendCheckData = true;
            listDynamicObjDownloadInfo.addElement(t);
        }
        Texture2D tex = new Texture2D(1, 1);
        tex.LoadImage(dataTexture);

        for (int i = 0; i < Load.listDynamicObj.size(); i++)
        {
            DynamicObject dynObj = (DynamicObject)Load.listDynamicObj.elementAt(i);
            if(dynObj.IDtexture == IDtexture && dynObj.versionTexture != version)
            {
                dynObj.versionTexture = version;
                dynObj.setTexture(tex);
            }
        }

        saveInfoDynamicObjDownload();
    }

    /// <summary>
    /// Writes type, ID, version and the have-data flag for each entry. An empty list writes
    /// nothing, leaving any earlier record in place.
    /// </summary>
    public static void saveInfoDynamicObjDownload()
    {
        if (listDynamicObjDownloadInfo.size() == 0)
        {
            return;
        }

        DataOutputStream dos = new DataOutputStream();
        int length = listDynamicObjDownloadInfo.size();
        dos.writeShort((short)length);
        for (int i = 0; i < length; i++)
        {
            VersionItem t = (VersionItem)listDynamicObjDownloadInfo.elementAt(i);
            dos.writeByte(t.type);
            dos.writeShort(t.ID);
            dos.writeShort(t.version);
            dos.writeBoolean(t.isGetData);
        }

        RMS.saveRMS("InfoDynamicObjDownload", dos.getData());
    }

    /// <summary>
    /// Runs once per session. The list is emptied before reading, so a missing record leaves it
    /// empty.
    /// </summary>
    public static void loadInfoDynamicObjDownload()
    {
        if (isLoadInfoDynamicObjDownload)
        {
            return;
        }
        isLoadInfoDynamicObjDownload = true;
        listDynamicObjDownloadInfo.removeAllElements();
        sbyte[] arr = RMS.loadRMS("InfoDynamicObjDownload");
        if (arr == null)
        {
            return;
        }

        DataInputStream dis = new DataInputStream(arr);
        short length = dis.readShort();
        for (int i = 0; i < length; i++)
        {
            VersionItem item = new VersionItem();
            item.type = dis.readByte();
            item.ID = dis.readShort();
            item.version = dis.readShort();
            item.isGetData = dis.readBoolean();
            listDynamicObjDownloadInfo.addElement(item);
        }
    }

    /// <summary>
    /// Stores a captcha image by type and ID, replacing an existing one. For type 0, a 40 by 40
    /// scaled copy is also kept under ID + 50. New entries are added only when no entry with that
    /// exact type and ID existed.
    /// </summary>
    public static void onImgCapcha(sbyte type, sbyte ID, byte[] data)
    {
        if (data == null)
        {
            return;
        }

        Out.Log("onImgCapcha " + type + " " + ID + " " + data.Length);
        bool isSuccess = false;

        for (int i = 0; i < listImgCapcha.size(); i++)
        {
            ImgCapcha t = (ImgCapcha)listImgCapcha.elementAt(i);
            if (t.type == type)
            {
                if (t.ID == ID)
                {
                    if (t.img != null)
                    {
                        t.img.destroy();
                        t.img = null;
                    }
                    t.img = Image.createImage(data);
                    isSuccess = true;
                }

                if (type == 0)
                {
                    if (t.ID == ID + 50)
                    {
                        if (t.img != null)
                        {
                            t.img.destroy();
                            t.img = null;
                        }

                        Texture2D tex = new Texture2D(1, 1);
                        tex.LoadImage(data);
                        if (tex != null)
                        {
                            tex = Image.ScaleTexture(tex, 40, 40);
                            t.img = new Image();
                            t.img.texture = tex;
                            t.img.w = t.img.texture.width;
                            t.img.h = t.img.texture.height;
                            Image.setTextureQuality(t.img);
                        }
                    }
                }
            }
        }

        if (!isSuccess)
        {
            ImgCapcha t = new ImgCapcha();
            t.type = type;
            t.ID = ID;
            t.img = Image.createImage(data);
            listImgCapcha.addElement(t);
            if (type == 0)
            {
                ImgCapcha t1 = new ImgCapcha();
                t1.type = type;
                t1.ID = (sbyte)(ID + 50);
                t1.img = new Image();
                t1.img.texture = Image.ScaleTexture(t.img.texture, 40, 40);
                t1.img.w = t1.img.texture.width;
                t1.img.h = t1.img.texture.height;
                Image.setTextureQuality(t1.img);
                listImgCapcha.addElement(t1);
            }
        }
    }

    /// <summary>
    /// Key and image of one cached captcha image.
    /// </summary>
    private class ImgCapcha
    {
        public Image img;
        public sbyte type = -1;
        public sbyte ID = -1;
    }

    /// <summary>
    /// ID1 is cast to sbyte before matching, because IDs are stored as sbyte.
    /// </summary>
    public static Image getImgCapcha(sbyte type, int ID1)
    {
        sbyte ID = (sbyte)ID1;
        for (int i = 0; i < listImgCapcha.size(); i++)
        {
            ImgCapcha t = (ImgCapcha)listImgCapcha.elementAt(i);
            if (t.type == type && t.ID == ID && t.img != null)
            {
                return t.img;
            }
        }
        return null;
    }

    /// <summary>
    /// Draws the matching image rotated by dir steps. Type 1 uses 45 degrees per step with anchor
    /// 3; other types use 90 degrees per step with anchor 0. So dir 2 gives 90 degrees for type 1
    /// and 180 degrees otherwise.
    /// </summary>
    public static void paintImgCapcha(MyGraphics g, sbyte type, int ID1, int x, int y, int dir)
    {
        sbyte ID = (sbyte)ID1;
        for (int i = 0; i < listImgCapcha.size(); i++)
        {
            ImgCapcha t = (ImgCapcha)listImgCapcha.elementAt(i);
            if (t.type == type && t.ID == ID && t.img != null)
            {
                if (type == 1)
                {
                    g.drawImage_Rotate(t.img, x, y, 3, dir * 45);
                }
                else
                {
                    g.drawImage_Rotate(t.img, x, y, 0, dir * 90);
                }
                break;
            }
        }
    }

    /// <summary>
    /// Reply for isLoad[19]: parse, advance the version, and store the raw bytes.
    /// </summary>
    public void onDataUpdate(sbyte[] data, sbyte cmd)
    {
        Out.printLine2("onDataUpdate");
        nLoad--;
        totalPartSmall = 0;
        readDataUpdate(data);
        setText(cmd);
        versionDataUpdateCur = versionDataUpdate;
        saveVersion();
        saveDataUpdate(data);

        DownloadScr.perCurrent = 100;
        totalPartSmall = 0;
        isPlaying();
    }

    void saveDataUpdate(sbyte[] data)
    {
        RMS.saveRMS(nameDataUpdate, data);
    }

    public static materialUpdateInfo getMaterialUpdateInfo(short id)
    {
        for (int i = 0; i < listDataUpdate.size(); i++)
        {
            materialUpdateInfo t = (materialUpdateInfo)listDataUpdate.elementAt(i);
            if (t.ID == id)
            {
                return t;
            }
        }
        return null;
    }

    public static FormulaUpdateRockInfo getUpdateRockInfo(short id)
    {
        for (int i = 0; i < listFormulaUpdataRock.size(); i++)
        {
            FormulaUpdateRockInfo t = (FormulaUpdateRockInfo)listFormulaUpdataRock.elementAt(i);
            if (t.idRock == id)
            {
                return t;
            }
        }
        return null;
    }

    public static FormulaUpdateItemInfo getUpdateItemInfo(short id)
    {
        for (int i = 0; i < listFormulaUpdateItem.size(); i++)
        {
            FormulaUpdateItemInfo t = (FormulaUpdateItemInfo)listFormulaUpdateItem.elementAt(i);
            if (t.idItemEf == id)
            {
                return t;
            }
        }
        return null;
    }

    /// <summary>
    /// Finds the particle for rock idRock and part type typePart. The type's position in
    /// listTypePartUpdate (the last position if it repeats) indexes the rock's idParticle array,
    /// and -1 there means none. Example: with types {3, 5} and typePart 5 the index is 1, so
    /// idParticle[1] is looked up in listParticleUpdate.
    /// </summary>
    public static ParticalInfo getUpdateParticleIBuyRock(short idRock, sbyte typePart)
    {
        int iTypePar = -1;
        for (int i = 0; i < listTypePartUpdate.Length; i++)
        {
            if (listTypePartUpdate[i] == typePart)
            {
                iTypePar = i;
            }
        }
        if (iTypePar == -1)
        {
            return null;
        }

        for (int i = 0; i < listDataUpdate.size(); i++)
        {
            materialUpdateInfo t = (materialUpdateInfo)listDataUpdate.elementAt(i);
            if (t.ID == idRock)
            {
                if (t.idParticle == null)
                {
                    return null;
                }

                short IDparticle = t.idParticle[iTypePar];
                if (IDparticle == -1)
                {
                    return null;
                }
                return getUpdateParticleInfo(IDparticle);
            }
        }
        return null;
    }

    public static ParticalInfo getUpdateParticleInfo(short id)
    {
        for (int i = 0; i < listParticleUpdate.size(); i++)
        {
            ParticalInfo t = (ParticalInfo)listParticleUpdate.elementAt(i);
            if (t.ID == id)
            {
                return t;
            }
        }
        return null;
    }

    /// <summary>
    /// Update record in five sections: part types, materials, rock formulas, item formulas and
    /// update particles. Materials of type 1 or 2 carry extra prices and one particle ID per part
    /// type, but only when at least one part type exists.
    /// </summary>
    private void readDataUpdate(sbyte[] array)
    {
        DataInputStream dis = new DataInputStream(array);
        sbyte lengthPartPar = dis.readByte();
        Out.Log("----- TypePartUpdate size " + lengthPartPar);
        listTypePartUpdate = new short[lengthPartPar];
        for (int i = 0; i < lengthPartPar; i++)
        {
            listTypePartUpdate[i] = dis.readByte();
        }

        short SizeNguyenLieu = dis.readShort();
        Out.Log("sizeNguyenLieu " + SizeNguyenLieu);
        listDataUpdate = new MyVector();
        for (int i = 0; i < SizeNguyenLieu; i++)
        {
            materialUpdateInfo t = new materialUpdateInfo();
            t.ID = dis.readShort();
            t.name = dis.readUTF();
            t.info = dis.readUTF();
            t.idImg = dis.readShort();
            t.priceXu = dis.readInt();
            t.priceGem = dis.readInt();
            t.type = dis.readByte();
            if (lengthPartPar > 0)
            {
                if (t.type == 1 || t.type == 2)
                {
                    t.priceXuGhep = dis.readInt();
                    t.priceGemGhep = dis.readInt();
                    t.idParticle = new short[lengthPartPar];
                    for (int j = 0; j < lengthPartPar; j++)
                    {
                        t.idParticle[j] = dis.readShort();
                    }
                }
            }
            listDataUpdate.addElement(t);
        }


        listFormulaUpdataRock = new MyVector();
        short size2 = dis.readShort();
        Out.Log("sizeEfDa " + size2);
        for (int i = 0; i < size2; i++)
        {
            FormulaUpdateRockInfo t = new FormulaUpdateRockInfo();
            t.idRock = dis.readShort();
            t.priceXu = dis.readInt();
            t.priceGem = dis.readInt();
            t.perSuccess = dis.readInt();
            sbyte sizeMaterial = dis.readByte();
            t.idMaterial = new short[sizeMaterial];
            t.numberMarial = new short[sizeMaterial];
            for (int j = 0; j < sizeMaterial; j++)
            {
                t.idMaterial[j] = dis.readShort();
                t.numberMarial[j] = dis.readShort();
            }
            listFormulaUpdataRock.addElement(t);
        }


        listFormulaUpdateItem = new MyVector();
        short size3 = dis.readShort();
        Out.Log("sizeEffItem " + size3);
        for (int i = 0; i < size3; i++)
        {
            FormulaUpdateItemInfo t = new FormulaUpdateItemInfo();
            t.idItemEf = dis.readShort();
            t.idItemUse = dis.readShort();
            t.priceXu = dis.readInt();
            t.priceGem = dis.readInt();
            t.perSuccess = dis.readInt();
            sbyte sizea = dis.readByte();
            t.idMaterial = new short[sizea];
            t.numberMaterial = new short[sizea];
            for (int j = 0; j < sizea; j++)
            {
                t.idMaterial[j] = dis.readShort();
                t.numberMaterial[j] = dis.readShort();
            }
            listFormulaUpdateItem.addElement(t);
        }


        listParticleUpdate = new MyVector();
        short size4 = dis.readShort();
        Out.Log("sizeParUpdate " + size4);
        for (int i = 0; i < size4; i++)
        {
            ParticalInfo t = new ParticalInfo();
            t.ID = dis.readShort();
            t.typePar = dis.readByte();
            // Only particles with typePar 0 carry image fields.
            if (t.typePar == 0)
            {
                t.IDImg = dis.readShort();
                t.style = dis.readByte();
                t.color = dis.readByte();
                t.rotation = dis.readByte();
                t.size = dis.readByte();
                t.count = dis.readByte();
            }
            listParticleUpdate.addElement(t);
        }
    }

    /// <summary>
    /// Loads the version lists bundled in Resources for this device type, decoding them with
    /// decodeData. The file has six sections in type order: parts, house models, particles, clan
    /// icons, icon parts and house icons. The lists are emptied first, so a missing asset leaves
    /// them empty and getVersionInfo finds nothing.
    /// </summary>
    public static void loadVersionDataInclude()
    {
        Out.Log("----loadVersionDataInclude");
        TextAsset versionData = Resources.Load("AssetBundle/" + Canvas.TYPE_DIVICE + "/VersionData") as TextAsset;
        listVersionPart.removeAllElements();
        listVersionItemHouse.removeAllElements();
        listVersionParticle.removeAllElements();
        listVersionIconClan.removeAllElements();
        listVersionIconPart.removeAllElements();
        listVersionIconHouse.removeAllElements();

        if (versionData != null && versionData.bytes != null)
        {
            byte[] bytes = decodeData(versionData.bytes);
            DataInputStream dis = new DataInputStream(mSystem.convertToSbyte(bytes));
            int length = dis.readShort();
            for (int i = 0; i < length; i++)
            {
                addVersionInfo(1, dis.readShort(), dis.readShort());
            }

            int length2 = dis.readShort();
            for (int i = 0; i < length2; i++)
            {
                addVersionInfo(2, dis.readShort(), dis.readShort());
            }

            int length3 = dis.readShort();
            for (int i = 0; i < length3; i++)
            {
                addVersionInfo(3, dis.readShort(), dis.readShort());
            }

            int length4 = dis.readShort();
            for (int i = 0; i < length4; i++)
            {
                addVersionInfo(4, dis.readShort(), dis.readShort());
            }

            int length5 = dis.readShort();
            for (int i = 0; i < length5; i ++)
            {
                addVersionInfo(5, dis.readShort(), dis.readShort());
            }

            int length6 = dis.readShort();
            for (int i = 0; i < length6; i ++)
            {
                addVersionInfo(6, dis.readShort(), dis.readShort());
            }

            Out.Log("----loadVersionDataInclude " + length + " sizeItem " + length2 + " sizePC " + length3 + " sizeCL " + length4);
        }
    }

    /// <summary>
    /// Writes the six lists in the layout loadVersionDataInclude reads, but only when
    /// checkSaveVersionData is set. In the editor the file goes under Assets/Resources for the
    /// device type; elsewhere it goes to the data folder.
    /// </summary>
    public static void saveVersionDataInclude()
    {
        if(!checkSaveVersionData)
        {
            return;
        }
        Out.Log("----saveVersionDataInclude " + listVersionPart.size() + " " + listVersionItemHouse.size() + " " + listVersionParticle.size() 
            + " " + listVersionIconClan.size() + " " + listVersionIconPart.size() +" "+ listVersionIconHouse.size());
        DataOutputStream dos = new DataOutputStream();

        int length1 = listVersionPart.size();
        dos.writeShort((short)length1);
        for(int i = 0; i < length1; i ++)
        {
            VersionItem t = (VersionItem)listVersionPart.elementAt(i);
            dos.writeShort(t.ID);
            dos.writeShort(t.version);
        }

        int length2 = listVersionItemHouse.size();
        dos.writeShort((short)length2);
        for(int i = 0; i < length2; i ++)
        {
            VersionItem t = (VersionItem)listVersionItemHouse.elementAt(i);
            dos.writeShort(t.ID);
            dos.writeShort(t.version);
        }

        int length3 = listVersionParticle.size();
        dos.writeShort((short)length3);
        for(int i = 0; i < length3; i ++)
        {
            VersionItem t = (VersionItem)listVersionParticle.elementAt(i);
            dos.writeShort(t.ID);
            dos.writeShort(t.version);
        }

        int length4 = listVersionIconClan.size();
        dos.writeShort((short)length4);
        for(int i = 0; i < length4; i ++)
        {
            VersionItem t = (VersionItem)listVersionIconClan.elementAt(i);
            dos.writeShort(t.ID);
            dos.writeShort(t.version);
        }

        int length5 = listVersionIconPart.size();
        dos.writeShort((short)length5);
        for(int i = 0; i < length5; i ++)
        {
            VersionItem t = (VersionItem)listVersionIconPart.elementAt(i);
            dos.writeShort(t.ID);
            dos.writeShort(t.version);
        }

        int length6 = listVersionIconHouse.size();
        dos.writeShort((short)length6);
        for(int i = 0; i < length6; i ++)
        {
            VersionItem t = (VersionItem)listVersionIconHouse.elementAt(i);
            dos.writeShort(t.ID);
            dos.writeShort(t.version);
        }

        bool saveSucess = false;
        if(Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
        {
           saveSucess = writeFile("Assets/Resources/AssetBundle/" + Canvas.TYPE_DIVICE + "/versionData.bytes", mSystem.convetToByte(dos.getData()));
        }
        else
        {
            saveSucess = writeFile(Application.persistentDataPath + "/versionData.bytes", mSystem.convetToByte(dos.getData()));
        }

        if (saveSucess)
        {
            Out.Log("------saveVersionDataInclude complete!");
        }
    }

    /// <summary>
    /// IncludeData enables lookups in the bundled version lists. checkSaveVersionData makes the
    /// info handlers rebuild those lists from server replies and forces the affected categories to
    /// be refetched.
    /// </summary>
    public static bool IncludeData = false;
    public static bool checkSaveVersionData = false;
    public static MyVector listVersionPart = new MyVector();
    public static MyVector listVersionItemHouse = new MyVector();
    public static MyVector listVersionParticle = new MyVector();
    public static MyVector listVersionIconClan = new MyVector();
    public static MyVector listVersionIconPart = new MyVector();
    public static MyVector listVersionIconHouse = new MyVector();
    /// <summary>
    /// Part type codes from the update record. Their positions index each material's idParticle
    /// array.
    /// </summary>
    public static short[] listTypePartUpdate;

    /// <summary>
    /// Sets the version of ID in list type 1 to 6 (parts, house models, particles, clan icons, icon
    /// parts, house icons), adding an entry when the ID is new. Other types are ignored, and
    /// version is cast to short.
    /// </summary>
    public static void addVersionInfo(int type, short ID, int version)
    {
        if(type == 1)
        {
            for(int i = 0; i < listVersionPart.size(); i ++)
            {
                VersionItem t = (VersionItem)listVersionPart.elementAt(i);
                if(t.ID == ID)
                {
                    t.version = (short)version;
                    return;
                }
            }
            listVersionPart.addElement(new VersionItem(ID, (short)version));
        }
        else if(type == 2)
        {
            for(int i = 0; i < listVersionItemHouse.size(); i ++)
            {
                VersionItem t = (VersionItem)listVersionItemHouse.elementAt(i);
                if(t.ID == ID)
                {
                    t.version = (short)version;
                    return;
                }
            }
            listVersionItemHouse.addElement(new VersionItem(ID, (short)version));
        }
        else if(type == 3)
        {
            for(int i = 0; i < listVersionParticle.size(); i ++)
            {
                VersionItem t = (VersionItem)listVersionParticle.elementAt(i);
                if(t.ID == ID)
                {
                    t.version = (short)version;
                    return;
                }
            }
            listVersionParticle.addElement(new VersionItem(ID, (short)version));
        }
        else if(type == 4)
        {
            for(int i = 0; i < listVersionIconClan.size(); i ++)
            {
                VersionItem t = (VersionItem)listVersionIconClan.elementAt(i);
                if(t.ID == ID)
                {
                    t.version = (short)version;
                    return;
                }
            }
            listVersionIconClan.addElement(new VersionItem(ID, (short)version));
        }
        else if(type == 5)
        {
            for(int i = 0; i < listVersionIconPart.size(); i ++)
            {
                VersionItem t = (VersionItem)listVersionIconPart.elementAt(i);
                if(t.ID == ID)
                {
                    t.version = (short)version;
                    return;
                }
            }
            listVersionIconPart.addElement(new VersionItem(ID, (short)version));
        }
        else if(type == 6)
        {
            for(int i = 0; i < listVersionIconHouse.size(); i ++)
            {
                VersionItem t = (VersionItem)listVersionIconHouse.elementAt(i);
                if(t.ID == ID)
                {
                    t.version = (short)version;
                    return;
                }
            }
            listVersionIconHouse.addElement(new VersionItem(ID, (short)version));
        }
    }

    /// <summary>
    /// Returns the bundled version of ID in the list for type. It returns -1 when IncludeData is
    /// off, the type is unknown or the ID is absent, and callers treat -1 as not bundled.
    /// </summary>
    public static short getVersionInfo(int type, short ID)
    {
        if(!IncludeData)
        {
            return -1;
        }

        if(type == 1)
        {
            for(int i = 0; i < listVersionPart.size(); i ++)
            {
                VersionItem t = (VersionItem)listVersionPart.elementAt(i);
                if(t.ID == ID)
                {
                    return t.version;
                }
            }
        }
        else if(type == 2)
        {
            for(int i = 0; i < listVersionItemHouse.size(); i ++)
            {
                VersionItem t = (VersionItem)listVersionItemHouse.elementAt(i);
                if(t.ID == ID)
                {
                    return t.version;
                }
            }
        }
        else if(type == 3)
        {
            for(int i = 0; i < listVersionParticle.size(); i ++)
            {
                VersionItem t = (VersionItem)listVersionParticle.elementAt(i);
                if(t.ID == ID)
                {
                    return t.version;
                }
            }
        }
        else if(type == 4)
        {
            for(int i = 0; i < listVersionIconClan.size(); i ++)
            {
                VersionItem t = (VersionItem)listVersionIconClan.elementAt(i);
                if(t.ID == ID)
                {
                    return t.version;
                }
            }
        }
        else if(type == 5)
        {
            for(int i = 0; i < listVersionIconPart.size(); i ++)
            {
                VersionItem t = (VersionItem)listVersionIconPart.elementAt(i);
                if(t.ID == ID)
                {
                    return t.version;
                }
            }
        }
        else if(type == 6)
        {
            for(int i = 0; i < listVersionIconHouse.size(); i ++)
            {
                VersionItem t = (VersionItem)listVersionIconHouse.elementAt(i);
                if(t.ID == ID)
                {
                    return t.version;
                }
            }
        }

        return -1;
    }

    /// <summary>
    /// IAction whose perform requests music data for the stored action's icon ID, with argument 12.
    /// </summary>
    private class IActionCmdAction : IAction
    {
        private ActionInfo par;

        public IActionCmdAction(ActionInfo par)
        {
            this.par = par;
        }

        public void perform()
        {
            GlobalService.gI().getMusicData(12, par.IDIcon);
        }
    }
}
