/*
 * Loads and runs the 3D map scene: it builds the map root object from an asset bundle or a
 * resource path, places it, and scans its direct children to add colliders, register seats in
 * listChairs and put the local avatar at an entry point. Shared static lists hold the avatars,
 * dynamic objects and fixed display models of the current map; update drives them each frame,
 * along with delayed pathfinding rescans, the bus sequence and the tap marker. updateKey turns
 * pointer events into player, pet and menu picks, or into a tap that checkTouch and
 * getPosTouchOnMap route by collider tag to walking, joining, seating, item use or water and floor
 * changes. A loader clears players and assets first, then replaces mapObject, then runs
 * setColisionMap, and only then stores mapCurrent.
 */
using System;
using UnityEngine;

public class Load
{
    /// <summary>
    /// Avatars shown on the current map, the local avatar included, because setColisionMap adds
    /// Canvas.avatar when it is missing. Remote avatars leave through the static removePlayer,
    /// which refuses the local avatar, so the list is never emptied of it by this class.
    /// </summary>
    public static MyVector listPlayer = new MyVector();
    /// <summary>
    /// Dynamic map objects sent by the server. Entries of type 0 survive a new list when the same
    /// ID is sent again (clearListDynamicObjChangeArea); entries of any other type are destroyed
    /// and replaced each time.
    /// </summary>
    public static MyVector listDynamicObj = new MyVector();
    /// <summary>
    /// Indexed by map numbers below 100 in both setColisionMap overloads; the chosen entry becomes
    /// nameMap. Empty entries name no child, so the entrance search falls back to the root posJoin.
    /// Numbers 22 to 99 fall outside the array and make the lookup throw.
    /// </summary>
    public static string[] NAME_MAP = new string[]
    {
		string.Empty, 
		string.Empty, 
		string.Empty, 
		"petArena", 
		"outSide", 
		"mapHall", 
		"wedding1", 
		"wedding2", 
		"cafe", 
		"mainPark", 
		string.Empty, 
		string.Empty, 
		"waterPark", 
		"pathPark", 
		"lovePark", 
		string.Empty, 
		string.Empty, 
		"giaiTri", 
		string.Empty, 
		string.Empty, 
		"airPort", 
		"beach"
    };
    /// <summary>
    /// Written at the very end of setColisionMap, so during the next load it still holds the name
    /// of the map being left. The child loop looks for a child of the new map with that name to
    /// place the avatar at the entrance leading back, e.g. leaving index 9 ("mainPark") for another
    /// map places the avatar at the posJoin of that map's "mainPark" child.
    /// </summary>
    public static string nameMap = string.Empty;
    /// <summary>
    /// Index of the map now loaded; clearData sets it to -1 so the next load of any index is a full
    /// load. Below 100 the index selects NAME_MAP; values above 9000 or from 101 to 499 are treated
    /// as house maps by the area checks; 500 and above are used directly as bundle IDs by
    /// loadMapData.
    /// </summary>
    public static int mapCurrent = 0;
    public static MyVector listEffect = new MyVector();
    /// <summary>
    /// Seats of the current map. Loaders empty it before setColisionMap, whose counter starts at 0,
    /// and addChair uses the list size as the next ID, so a seat's ID equals its position as long
    /// as seats are only appended after a clear. getChairObj looks seats up by idObj, not by ID.
    /// </summary>
    public static MyVector listChairs = new MyVector();
    /// <summary>
    /// Names and tags compared with collider tags and object names in getPosTouchOnMap, doJoin and
    /// scanMap; doJoin switches on the collider's object name, so a map object must carry exactly
    /// one of these strings to get its approach point.
    /// </summary>
    public const string SHOP = "shop";
    public const string CHAIR_2 = "chair";
    public const string DANCE = "dance";
    public const string EXIT = "exit";
    public const string CAFE = "cafe";
    public const string BUS = "bus";
    public const string GIAI_TRI = "giaiTri";
    public const string WATER_PARK = "waterPark";
    public const string LOVE_PARK = "lovePark";
    public const string MAIN_PARK = "mainPark";
    public const string PATH_PARK = "pathPark";
    public const string POS_JOIN = "posJoin";
    /// <summary>
    /// The value "ChangHouse" must equal the object's name exactly, both for the doJoin switch and
    /// for the house scan in setColisionMap that records posChangHouse.
    /// </summary>
    public const string CHANGE_HOUSE = "ChangHouse";
    public const string MAP_HOUSE_0 = "MapHouse0";
    public const string MAP_HOUSE_1 = "MapHouse1";
    public const string MAP_HOUSE_2 = "MapHouse2";
    public const string MAP_HOUSE_3 = "MapHouse3";
    public const string MAP_HALL = "mapHall";
    public const string AIR_PORT = "airPort";
    public const string BEACH = "beach";
    public const string BACK_CAFE = "backCafe";
    public const string ARENA = "arena";
    public const string SHOP_CUSTOM = "shopCustom";
    public const string WEDDING = "wedding1";
    public const string WEDDING2 = "wedding2";
    public const string OUT_SIDE = "outSide";
    public const string PET_ARENA = "petArena";
    /// <summary>
    /// Set for indexes 11, 13 and 17 by loadMap, from the server flag by loadMapSV, and cleared by
    /// loadMapHouse.
    /// </summary>
    public static bool isBusMap = false;
    /// <summary>
    /// loadMap sets it for 20 and 21 and clears it only for 17; any other index keeps the previous
    /// value. While true, wait-room indexes get 100 added and map 18 uses the "B" model suffix,
    /// another position and a 45 degree turn.
    /// </summary>
    public static bool isBeachMap = false;
    /// <summary>
    /// Root GameObject of the current map. Loaders that replace it destroy the old root first;
    /// setColisionMap, scanMap and loadBus search only its direct children.
    /// </summary>
    public static GameObject mapObject = null;
    /// <summary>
    /// Last position the avatar was placed at on entry, from lastPos, an entrance, the root posJoin
    /// or the change-house point.
    /// </summary>
    public static Vector3 JOIN_POS_CUR = Vector3.zero;
    /// <summary>
    /// First direct child named "posJoinWater" (and, below, "posJoinFloor") in the last collision
    /// scan; both are reset to null at the start of each scan, and moveToWater and moveToFloor do
    /// nothing while theirs is null.
    /// </summary>
    public static GameObject OBJ_JOIN_WATER;
    public static GameObject OBJ_JOIN_FLOOR;
    /// <summary>
    /// Filled by saveLastPosMap. When setColisionMap loads the same map index again, not from the
    /// mini map, the avatar goes back to lastPos and both values are cleared; lastPos equal to
    /// Vector3.zero means nothing is saved.
    /// </summary>
    public static Vector3 lastPos = Vector3.zero;
    public static int LastMap = 0;
    /// <summary>
    /// Rolled at each setColisionMap(index): 1 on maps 4, 11, 13 and 17 when the roll is below 5 of
    /// 0 to 9, so half the time, and 0 otherwise or during the beginner help. With 1 the avatar
    /// enters at "posJoin1"; if that child is missing the value is reset to 0. updateBus also uses
    /// 1 to send the avatar left instead of right after the bus.
    /// </summary>
    public static int BUS_STATE = 0;
    /// <summary>
    /// setReScanMap sets the flag and zeroes the timer; update adds frame time and rescans once the
    /// timer passes 3 seconds. Each new request restarts the wait, so a burst of requests costs one
    /// scan.
    /// </summary>
    public static bool needRescanMap = false;
    private static float timeRescanMap = 0f;
    /// <summary>
    /// Zeroed at the start of every update call and compared against the caps in canLoadPlayer.
    /// </summary>
    public static int numPlayerLoad = 0;
    /// <summary>
    /// Recomputed by updateDynamicObj: true unless some entry reports isLoadModel false. Loaders
    /// set it to true before updating.
    /// </summary>
    public static bool isLoadAllDynamicObj = true;
    /// <summary>
    /// ID of the remote player pressed on, or -1. It is dropped to -1 when the pointer, still down,
    /// leaves that player's hip box, so the release selects nobody.
    /// </summary>
    private int IDDB = -1;
    private int IDvoice = -1;
    /// <summary>
    /// Seconds since the bus arrival clip "run 0" ended; after 2 seconds updateBus plays "run 1"
    /// and moves to state 2.
    /// </summary>
    private float timeJoinBus = 0f;
    private bool isTrans = false;
    private bool isActionMenu = false;
    private bool isClickChatVoice = false;
    /// <summary>
    /// Time in milliseconds of the last accepted tap; a tap less than 500 ms after it is ignored by
    /// updateKey.
    /// </summary>
    private long timeClickMove = 0L;
    private Base avaMenu;
    /// <summary>
    /// Height of every map placement; it is not assigned anywhere in this class, so maps sit at Y
    /// 0.
    /// </summary>
    private float offsetY = 0f;
    private Vector3 sizeA;
    public static GameObject bus = null;
    /// <summary>
    /// Bus sequence step used by updateBus: 0 waits for "run 0" to end, 1 means the avatar has been
    /// placed and the 2 second wait runs, 2 means "run 1" is playing.
    /// </summary>
    public static int stateBus = 0;
    /// <summary>
    /// True while a press that began on a shop, area change, ATM, ActionItem or Interact collider
    /// is held; it keeps updateKey from picking players or pets and from running menu actions for
    /// that press.
    /// </summary>
    private static bool isDoST = false;
    private static bool isClickPet = false;
    private Pet curFocusPet = null;
    /// <summary>
    /// Point where the avatar appears after a house change: the "posJoin2" child of the
    /// change-house object, or that object's own position, or doJoin's approach point.
    /// </summary>
    public static Vector3 posChangHouse;
    public static Vector3 posBusWait;
    /// <summary>
    /// The "diemdau_xebus" child of the bus model; updateBus moves or walks the avatar to its
    /// position.
    /// </summary>
    public static Transform transPos;
    public static bool isJoinBus = false;
    /// <summary>
    /// Tap marker, created lazily by update from a resource; shown at the tapped point and hidden
    /// when the avatar comes within 10 units or the wedding screen is current.
    /// </summary>
    public static GameObject arrowTarget = null;
    public static Avatar focusPlayer = null;
    private GameObject mousePlane = null;
    /// <summary>
    /// Starts true and is not changed in this class, so setMapDiving takes its first branch.
    /// </summary>
    private bool isDivingMap = true;
    /// <summary>
    /// Wall objects that checkObjhideChar has switched off; they are switched back on once the
    /// check's ray hits nothing.
    /// </summary>
    private static MyVector listHideObj = new MyVector();
    private static int hideWallLayer = 16;
    /// <summary>
    /// Time gathered since the last checkObjhideChar pass; the check runs at most once every 0.5
    /// seconds.
    /// </summary>
    private static float timeUpdate = 0f;
    /// <summary>
    /// Boxed int IDs of players who left a dance. Every loader calls ClearPlayerLeaveDance, which
    /// removes those avatars; checkPlayerReJoinDance drops an ID again.
    /// </summary>
    public static MyVector ListPlayerLeaveDance = new MyVector();
    private static bool isEnableLight = false;
    /// <summary>
    /// Kind of bus ride set by loadBus: 0 carries the local avatar into the map and leaves it near
    /// the stop, 1 carries it away and then asks GlobalService for a handler with exit set.
    /// </summary>
    private static int typeBus = -1;

    /// <summary>
    /// Logs every listed avatar from the last entry to the first.
    /// </summary>
    public static void printListPlayer()
    {
        Out.Log("----printListPlayer " + Load.listPlayer.size());
        for (int i = Load.listPlayer.size() - 1; i >= 0; i--)
        {
            Avatar avatar = (Avatar)Load.listPlayer.elementAt(i);
            Out.Log(string.Concat(new object[]
            {
                "Player ",
                avatar.ID,
                " ",
                avatar.name
            }));
        }
    }

    /// <summary>
    /// Full load of a map index. When the index equals mapCurrent the map is kept and only
    /// changeArea runs, for indexes below 100 or while a house change is being joined. Otherwise it
    /// tears down players and assets, loads and places the new root, scans it, and stores the
    /// index. updateDynamicObj runs before the teardown and again at the end.
    /// </summary>
    public void loadMap(int index)
    {
        Load.isLoadAllDynamicObj = true;
        Load.ClearPlayerLeaveDance();
        Canvas.avatar.isDone = false;
        if (Load.mapCurrent == index)
        {
            // For a house index of 100 or more, loading the same index again rebuilds the whole
            // map unless isJoinChangeHouse is set.
            if (index < 100 || HouseScr.gI().isJoinChangeHouse)
            {
                this.changeArea();
                return;
            }
        }
        Out.printLine("LOADMAP: " + index);
        this.updateDynamicObj();
        string type = "GAME SCREEN " + index;
        // Exactly 100 is still logged as a game screen, because the test is strictly greater.
        if (index > 100)
        {
            type = "HOUSE SCREEN " + index;
        }
        // Indexes 16 and 18 are never logged as screens here.
        if (index != 16 && index != 18)
        {
            GGAnalyticsManager.LogScreen(type);
        }
        Load.isBusMap = false;
        if (index == 11 || index == 13 || index == 17)
        {
            Load.isBusMap = true;
        }
        // Only 20, 21 and 17 touch isBeachMap, so e.g. going from 21 to 9 keeps the beach flag
        // set.
        if (index == 21 || index == 20)
        {
            Load.isBeachMap = true;
        }
        else if (index == 17)
        {
            Load.isBeachMap = false;
        }
        // removePlayer must come first: it drops remote avatars, display models, bundle assets and
        // pets of the old map. createBody then rebuilds the local avatar before setColisionMap
        // moves it to the entrance.
        this.removePlayer();
        Canvas.avatar.createBody();
        this.loadMapData(index);
        // Emptied right before the scan so seat IDs from setColisionMap start at 0 again.
        Load.listChairs.removeAllElements();
        this.setColisionMap(index);
        // Stored only after setColisionMap, so inside the scan mapCurrent still names the map
        // being left; the change-house check near the end of that method reads this older value.
        Load.mapCurrent = index;
        Main.myCamera.lockCamera = false;
        Main.myCamera.canRotateCamera = false;
        // Only these indexes, and every house index above 100, let the camera rotate; the others
        // keep it fixed.
        if (index == 5 || index == 6 || index == 7 || index == 9 || index == 12 || index == 14 || index == 21 || index > 100)
        {
            Main.myCamera.canRotateCamera = true;
        }
        if (Load.arrowTarget != null)
        {
            Load.arrowTarget.SetActive(false);
        }
        this.updateDynamicObj();
    }

    /// <summary>
    /// Loads a house map from bundle type -4, named by index. With graphics level above 3 and
    /// indexOut above 0 a second bundle object is parented under the house root, so it is destroyed
    /// with it. Only an equal index while joining a house change short-circuits to changeArea.
    /// </summary>
    public void loadMapHouse(int index, int indexOut)
    {
        Load.isLoadAllDynamicObj = true;
        Load.ClearPlayerLeaveDance();
        Canvas.avatar.isDone = false;
        if (Load.mapCurrent == index && HouseScr.gI().isJoinChangeHouse)
        {
            this.changeArea();
            return;
        }
        Out.printLine("LOADMAP HOUSE: " + index);
        this.updateDynamicObj();
        string type = "HOUSE SCREEN " + index;
        if (index != 16 && index != 18)
        {
            GGAnalyticsManager.LogScreen(type);
        }
        Load.isBusMap = false;
        this.removePlayer();
        Canvas.avatar.createBody();
        if (Load.mapObject != null)
        {
            UnityEngine.Object.Destroy(Load.mapObject);
        }
        Out.Log("TIME: " + mSystem.currentHour());
        Load.mapObject = LoadAssetFromBundle.main.getObjectBytesNOW(-4, index + string.Empty);
        Load.mapObject.name = "Map house " + index;
        // The extra object is loaded only when the graphics setting is above 3 and indexOut is
        // positive; otherwise the house root stands alone.
        if (SettingPopup.realLevelGraphics > 3 && indexOut > 0)
        {
            GameObject child = LoadAssetFromBundle.main.getObjectBytesNOW(-4, indexOut + string.Empty);
            child.transform.parent = Load.mapObject.transform;
        }
        // Same fixed spot that setPosMap gives house indexes above 100.
        Load.mapObject.transform.position = new Vector3(100f, this.offsetY, -400f);
        Load.listChairs.removeAllElements();
        this.setColisionMap(index);
        Load.mapCurrent = index;
        Main.myCamera.lockCamera = false;
        Main.myCamera.canRotateCamera = true;
        if (Load.arrowTarget != null)
        {
            Load.arrowTarget.SetActive(false);
        }
        this.updateDynamicObj();
    }

    /// <summary>
    /// Resets the area without reloading geometry: removes every avatar except the local one,
    /// places the avatar at the change-house point when due, frees seats, drops sub assets of kind
    /// 1, clears weather time and deletes pets. Loaders call it when the requested index is already
    /// loaded.
    /// </summary>
    public void changeArea()
    {
        Out.printLine("changeArea: " + Load.mapCurrent);
        MiniMapScr.isFromMiniMap = false;
        for (int i = Load.listPlayer.size() - 1; i >= 0; i--)
        {
            Base player = (Base)Load.listPlayer.elementAt(i);
            if (player.ID != Canvas.avatar.ID)
            {
                Load.removePlayer((Avatar)player);
            }
        }
        if (Load.arrowTarget != null)
        {
            Load.arrowTarget.SetActive(false);
        }
        // House maps are indexes above 9000 or from 101 to 499. In area 0, during a house change,
        // the avatar goes to posChangHouse and the flag is cleared so it happens once.
        if (Load.mapCurrent > 9000 || (Load.mapCurrent > 100 && Load.mapCurrent < 500))
        {
            if (HouseScr.gI().isJoinChangeHouse && HouseScr.gI().Area == 0)
            {
                Canvas.avatar.setPosition(Load.posChangHouse);
                Load.JOIN_POS_CUR = Load.posChangHouse;
                HouseScr.gI().isJoinChangeHouse = false;
            }
        }
        Load.resetAllChair();
        LoadAssetFromBundle.main.DeleteSubAsset(1, false);
        MyScreen.clearWeatherTime();
        PetManager.deleteAllPet(false);
    }

    /// <summary>
    /// Loads a waiting room from resource path "map/waitRoom/&lt;index&gt;/modelClone", or
    /// "modelCloneN" at night. On a beach map 100 is added first, e.g. 3 becomes 103. During a
    /// wedding the room is not replaced and mapCurrent is left as it was.
    /// </summary>
    public void loadMapWait(int index)
    {
        Out.Log("LOADMAPWAIT: " + index);
        Load.isLoadAllDynamicObj = true;
        this.updateDynamicObj();
        GGAnalyticsManager.LogScreen("WAITROOM SCREEN " + index);
        Load.ClearPlayerLeaveDance();
        if (Load.isBeachMap)
        {
            index += 100;
        }
        Canvas.avatar.isDone = false;
        this.removePlayer();
        Canvas.avatar.createBody();
        if (!WeddingScr.isOnWedding)
        {
            UnityEngine.Object.Destroy(Load.mapObject);
            // With isWaitMap true the night model is chosen only for 103 (and for indexes of 500
            // and above) between 19:00 and 05:59.
            if (this.checkNightMap(index, true))
            {
                Load.mapObject = Main.loadmap("map/waitRoom/" + index + "/modelCloneN");
            }
            else
            {
                Load.mapObject = Main.loadmap("map/waitRoom/" + index + "/modelClone");
            }
            // Room 103 sits 180 units further along Z; every other room sits at the origin.
            if (index == 103)
            {
                Load.mapObject.transform.position = new Vector3(0f, this.offsetY, 180f);
            }
            else
            {
                Load.mapObject.transform.position = new Vector3(0f, this.offsetY, 0f);
            }
            Load.mapObject.name = "Map wait " + index;
            Load.listChairs.removeAllElements();
            this.setColisionMap(index);
            Load.mapCurrent = index;
        }
        Main.myCamera.canRotateCamera = true;
        this.updateDynamicObj();
    }

    /// <summary>
    /// Reloads a waiting room without removePlayer or createBody: remote avatars stay, all bundle
    /// assets are dropped, weather reloads and dynamic object models are destroyed while the list
    /// is kept. It always takes the day model and scans with the overload that does not move the
    /// avatar.
    /// </summary>
    public void loadMapWaitFix(int index)
    {
        Out.Log("LOADMAPWAIT: " + index);
        Load.isLoadAllDynamicObj = true;
        GGAnalyticsManager.LogScreen("WAITROOM SCREEN " + index);
        Load.ClearPlayerLeaveDance();
        if (Load.isBeachMap)
        {
            index += 100;
        }
        LoadAssetFromBundle.main.DeleteAllAsset(false);
        MyScreen.reloadWeather();
        Load.reloadDynamicObj();
        Canvas.avatar.isDone = false;
        if (!WeddingScr.isOnWedding)
        {
            UnityEngine.Object.Destroy(Load.mapObject);
            Load.mapObject = Main.loadmap("map/waitRoom/" + index + "/modelClone");
            if (index == 103)
            {
                Load.mapObject.transform.position = new Vector3(0f, this.offsetY, 180f);
            }
            else
            {
                Load.mapObject.transform.position = new Vector3(0f, this.offsetY, 0f);
            }
            Load.mapObject.name = "Map wait " + index;
            Load.listChairs.removeAllElements();
            this.setColisionMap(index, false);
            Load.mapCurrent = index;
        }
        Main.myCamera.canRotateCamera = true;
    }

    /// <summary>
    /// Does not replace mapObject: it frees assets, empties seats and rescans the current root as
    /// index 7, so nameMap becomes NAME_MAP[7]. mapCurrent is left unchanged.
    /// </summary>
    public void loadMapWaitWedding(int index)
    {
        Out.Log("loadMapWaitWedding: " + index);
        Load.isLoadAllDynamicObj = true;
        GGAnalyticsManager.LogScreen("WAITROOM SCREEN " + index);
        Load.ClearPlayerLeaveDance();
        LoadAssetFromBundle.main.DeleteAllAsset(false);
        Load.listChairs.removeAllElements();
        this.setColisionMap(7, false);
        MyScreen.reloadWeather();
        Load.reloadDynamicObj();
        Canvas.avatar.isDone = false;
        Main.myCamera.canRotateCamera = true;
    }

    /// <summary>
    /// Builds the wedding scene from the dance bundles through updateLoadMapDance using the
    /// wedding's MapID, then scans it as index 7 while mapCurrent takes the wedding index.
    /// </summary>
    public void loadMapWedding(int index)
    {
        Out.Log("loadMapWedding: " + index);
        Load.isLoadAllDynamicObj = true;
        this.updateDynamicObj();
        GGAnalyticsManager.LogScreen("WEDDING SCREEN " + index);
        Load.ClearPlayerLeaveDance();
        Canvas.avatar.isDone = false;
        this.removePlayer();
        Canvas.avatar.createBody();
        UnityEngine.Object.Destroy(Load.mapObject);
        // updateLoadMapDance assigns mapObject but does not destroy the old root, which is why
        // Destroy comes right before it.
        this.updateLoadMapDance(WeddingScr.gI().MapID, false);
        Load.mapObject.name = "Map wedding " + index;
        Load.listChairs.removeAllElements();
        this.setColisionMap(7);
        Load.mapCurrent = index;
        Main.myCamera.canRotateCamera = true;
        this.updateDynamicObj();
    }

    /// <summary>
    /// Server-driven load: beach, bus and camera rotation come from the arguments. IDnightMap
    /// replaces the index for the model only; e.g. IDnightMap 612 at 20:00 passes checkNightMap
    /// (500 or more) and loads bundle 612, while at noon the index is loaded. The scan and
    /// mapCurrent still use index.
    /// </summary>
    public void loadMapSV(int index, bool isBeachMap1, bool isBusmap1, bool isRotateMap1, short IDnightMap)
    {
        Out.Log("loadMapSV: " + index);
        Load.isLoadAllDynamicObj = true;
        Load.ClearPlayerLeaveDance();
        Canvas.avatar.isDone = false;
        // Unlike loadMap, any equal index short-circuits here, house or not.
        if (Load.mapCurrent == index)
        {
            this.changeArea();
            return;
        }
        this.updateDynamicObj();
        Load.isBusMap = isBusmap1;
        Load.isBeachMap = isBeachMap1;
        this.removePlayer();
        Canvas.avatar.createBody();
        if (IDnightMap != 0 && this.checkNightMap(IDnightMap, false))
        {
            this.loadMapData(IDnightMap);
        }
        else
        {
            this.loadMapData(index);
        }
        Load.listChairs.removeAllElements();
        this.setColisionMap(index);
        Load.mapCurrent = index;
        Main.myCamera.lockCamera = false;
        Main.myCamera.canRotateCamera = isRotateMap1;
        if (Load.arrowTarget != null)
        {
            Load.arrowTarget.SetActive(false);
        }
        this.updateDynamicObj();
    }

    /// <summary>
    /// Applies per-room textures to a house map. Entry i of infoHouse is a Vector2 for room i+1: x
    /// is a wall texture ID, y a floor texture ID, and 0 or less leaves that surface alone. Rooms
    /// are children named "1", "2" and so on under "tuongObj" and "sanObj". E.g. entry 0 = (12, 0)
    /// gives wall room "1" texture 12 and leaves its floor.
    /// </summary>
    public void setDataMapHouse(MyVector infoHouse)
    {
        if (Load.mapObject == null || infoHouse == null || infoHouse.size() == 0)
        {
            return;
        }

        Transform floorObj = Load.mapObject.transform.FindChild("sanObj");
        Transform wallObj = Load.mapObject.transform.FindChild("tuongObj");

        // Either parent may be missing; each surface checks its own parent before use.
        if (floorObj != null || wallObj != null)
        {
            
            for (int i = 0; i < infoHouse.size(); i++)
            {
                Vector2 textureIds = (Vector2)infoHouse.elementAt(i);
                if (textureIds.x > 0f && wallObj != null)
                {
                    Transform wallRoom = wallObj.FindChild(i + 1 + string.Empty);
                    if (wallRoom != null)
                    {
                        Texture2D wallTexture = this.loadTextureHouse(textureIds.x);
                        if (wallTexture != null)
                        {
                            // GetComponentsInChildren includes the room node itself, so the room
                            // node and every transform below it get the wall texture.
                            Transform[] componentsInChildren = wallRoom.GetComponentsInChildren<Transform>();
							
                            for (int j = 0; j < componentsInChildren.Length; j++)
                            {
                                componentsInChildren[j].gameObject.renderer.material.mainTexture = wallTexture;
                            }
                        }
                    }
                }
                if (textureIds.y > 0f && floorObj != null)
                {
                    Transform floorRoom = floorObj.FindChild(i + 1 + string.Empty);
                    if (floorRoom != null)
                    {
                        // A new Texture2D is made for every room and surface, even when two rooms
                        // share one ID.
                        Texture2D floorTexture = this.loadTextureHouse(textureIds.y);
                        if (floorTexture != null)
                        {
                            floorRoom.gameObject.renderer.material.mainTexture = floorTexture;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Single-room form of setDataMapHouse. room is 0-based on entry and turned into the child
    /// name, e.g. room 2 addresses child "3"; a zero vector does nothing.
    /// </summary>
    public void setDataRoomMapHouse(int room, Vector2 infoH)
    {
        room++;
        if (Load.mapObject == null || infoH == Vector2.zero)
        {
            return;
        }
        Transform floorObj = Load.mapObject.transform.FindChild("sanObj");
        Transform wallObj = Load.mapObject.transform.FindChild("tuongObj");
        if (floorObj != null || wallObj != null)
        {

            if (infoH.x > 0f && wallObj != null)
            {
                Transform wallRoom = wallObj.FindChild(room + string.Empty);
                if (wallRoom != null)
                {
                    Texture2D wallTexture = this.loadTextureHouse(infoH.x);
                    if (wallTexture != null)
                    {
                        Transform[] componentsInChildren = wallRoom.GetComponentsInChildren<Transform>();
                        for (int j = 0; j < componentsInChildren.Length; j++)
                        {
                            componentsInChildren[j].gameObject.renderer.material.mainTexture = wallTexture;
                        }
                    }
                }
            }
            if (infoH.y > 0f && floorObj != null)
            {
                Transform floorRoom = floorObj.FindChild(room + string.Empty);
                if (floorRoom != null)
                {
                    Texture2D floorTexture = this.loadTextureHouse(infoH.y);
                    if (floorTexture != null)
                    {
                        floorRoom.gameObject.renderer.material.mainTexture = floorTexture;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Builds a texture from stored bytes for the ID, with the float truncated to int. With no data
    /// it tells gamedata the bundle entry (type -8, the ID as text) is missing and returns null.
    /// LoadImage resizes the 1x1 texture to the decoded image.
    /// </summary>
    public Texture2D loadTextureHouse(float IDImg)
    {
        byte[] dataTexturePar = Canvas.gamedata.getDataTexturePar((int)IDImg);
        if (dataTexturePar == null)
        {
            Canvas.gamedata.removeVersionMissingBundle(-8, IDImg + string.Empty);
            return null;
        }
        Texture2D texture2D = new Texture2D(1, 1);
        texture2D.LoadImage(dataTexturePar);
        return texture2D;
    }

    /// <summary>
    /// Forgets the current map: mapCurrent becomes -1 so any next load is full, and the root, every
    /// dynamic object, the display models and the bus are destroyed.
    /// </summary>
    public static void clearData()
    {
        Out.Log("Load clearData");
        Load.mapCurrent = -1;
        if (Load.mapObject != null)
        {
            UnityEngine.Object.Destroy(Load.mapObject);
        }
        Load.clearListDynamicObj();
        Load.clearModelList1ST(true);
        if (Load.bus != null)
        {
            UnityEngine.Object.Destroy(Load.bus);
        }
        Load.bus = null;
    }

    public static void hideAllObj()
    {
        if (Load.mapObject != null)
        {
            Load.mapObject.SetActive(false);
        }
    }

    public static void showAllObj()
    {
        if (Load.mapObject != null)
        {
            Load.mapObject.SetActive(true);
        }
    }

    /// <summary>
    /// Clears first, so when the avatar or its transform is missing no old position survives.
    /// </summary>
    public static void saveLastPosMap()
    {
        Load.clearLastPosMap();
        if (Canvas.avatar != null && Canvas.avatar.transform != null)
        {
            Load.LastMap = Load.mapCurrent;
            Load.lastPos = Canvas.avatar.transform.position;
        }
    }

    public static void clearLastPosMap()
    {
        Load.LastMap = 0;
        Load.lastPos = Vector3.zero;
    }

    /// <summary>
    /// Scans a freshly loaded root once. It picks this map's name, rolls BUS_STATE, then walks the
    /// direct children to add colliders, register seats, place the avatar, and find water, floor
    /// and change-house markers. After the loop it falls back to the root's posJoin, makes sure the
    /// local avatar is in listPlayer, and finally stores the name in nameMap.
    /// </summary>
    private void setColisionMap(int index)
    {
        int idChair = 0;
        string mapName = string.Empty;
        // Names: below 100 from NAME_MAP; from 100 to 499 and above 9000 from the house area, 0 to
        // 3 giving MAP_HOUSE_0 to MAP_HOUSE_3. Indexes 500 to 9000, or an area outside 0 to 3,
        // leave the name empty.
        if (index >= 500)
        {
            if (index > 9000)
            {
                int area = HouseScr.gI().Area;
                if (area != 0)
                {
                    if (area != 1)
                    {
                        if (area != 2)
                        {
                            if (area == 3)
                            {
                                mapName = Load.MAP_HOUSE_3;
                            }
                        }
                        else
                        {
                            mapName = Load.MAP_HOUSE_2;
                        }
                    }
                    else
                    {
                        mapName = Load.MAP_HOUSE_1;
                    }
                }
                else
                {
                    mapName = Load.MAP_HOUSE_0;
                }
            }
        }
        else if (index < 100)
        {
            mapName = Load.NAME_MAP[index];
        }
        else
        {
            int area = HouseScr.gI().Area;
            if (area != 0)
            {
                if (area != 1)
                {
                    if (area != 2)
                    {
                        if (area == 3)
                        {
                            mapName = Load.MAP_HOUSE_3;
                        }
                    }
                    else
                    {
                        mapName = Load.MAP_HOUSE_2;
                    }
                }
                else
                {
                    mapName = Load.MAP_HOUSE_1;
                }
            }
            else
            {
                mapName = Load.MAP_HOUSE_0;
            }
        }
        Out.printLine(string.Concat(new string[]
        {
            "setColisionMap:",
            mapName,
            ":",
            Load.nameMap,
            ":"
        }));
        bool isJoinPosSet = false;
        // Random.Range with int bounds excludes the upper one, so roll is 0 to 9 and values below
        // 5 give an even chance.
        int roll = UnityEngine.Random.Range(0, 10);
        if (roll < 5)
        {
            if (index == 4 || index == 11 || index == 13 || index == 17)
            {
                Load.BUS_STATE = 1;
            }
            else
            {
                Load.BUS_STATE = 0;
            }
        }
        else
        {
            Load.BUS_STATE = 0;
        }
        if (HelpScr.isHelpBegin)
        {
            Load.BUS_STATE = 0;
        }
        Load.OBJ_JOIN_WATER = null;
        Load.OBJ_JOIN_FLOOR = null;
        // Only direct children are examined; grandchildren are touched only as parts of "obj"
        // groups and seat groups.
        for (int i = 0; i < Load.mapObject.transform.childCount; i++)
        {
            Transform child = Load.mapObject.transform.GetChild(i);
            // A child named "obj" gets a MeshCollider on each of its direct children, or on itself
            // when it has none.
            if (child.name == "obj")
            {
                if (child.childCount > 0)
                {
                    for (int j = 0; j < child.childCount; j++)
                    {
                        Transform subObj = child.GetChild(j);
                        subObj.gameObject.AddComponent<MeshCollider>();
                    }
                }
                else
                {
                    child.gameObject.AddComponent<MeshCollider>();
                }
            }
            // Seats of a group tagged "sofa", or on the L_COLLISION layer, register only when the
            // group tag is "chair" or "sofa". Each seat gets a BoxCollider and a one-place
            // ChairObj; "chair" seats use GHE_CAO, "sofa" seats SIT.
            if (child.gameObject.tag == "sofa" || child.gameObject.layer == CollisionChar.L_COLLISION)
            {
                for (int k = 0; k < child.childCount; k++)
                {
                    Transform seat = child.GetChild(k);
                    if (child.gameObject.tag == Load.CHAIR_2 || child.gameObject.tag == "sofa")
                    {
                        seat.gameObject.AddComponent<BoxCollider>();
                        ChairObj chairObj = new ChairObj((sbyte)idChair, 1);
                        chairObj.name = child.gameObject.tag;
                        idChair++;
                        if (child.gameObject.tag == Load.CHAIR_2)
                        {
                            chairObj.action = Base.GHE_CAO;
                        }
                        else
                        {
                            chairObj.action = Base.SIT;
                        }
                        // The key is the seat Transform's instance ID; setSofa and setItemHouse
                        // search with gameObj.transform.GetInstanceID(), so both must stay on the
                        // Transform.
                        chairObj.idObj = seat.GetInstanceID();
                        Load.listChairs.addElement(chairObj);
                    }
                }
            }

            // Checked on the first child: a saved position on the same map, not from the mini map,
            // wins and is cleared at once, so later children cannot apply it again.
            if (!MiniMapScr.isFromMiniMap && Load.LastMap == index && Load.lastPos != Vector3.zero)
            {
                Canvas.avatar.transform.position = Load.lastPos;
                Load.JOIN_POS_CUR = Load.lastPos;
                isJoinPosSet = true;
                Load.clearLastPosMap();
            }
            else if (!isJoinPosSet && !MiniMapScr.isFromMiniMap && Load.nameMap != string.Empty && child.gameObject.name == Load.nameMap)
            {
                Transform posJoin = child.gameObject.transform.FindChild("posJoin1");
                if (Load.BUS_STATE == 0 || posJoin == null)
                {
                    posJoin = child.gameObject.transform.FindChild(Load.POS_JOIN);
                    Load.BUS_STATE = 0;
                }
                if(posJoin != null)
                {
                    Vector3 position = posJoin.position;
                    float x = UnityEngine.Random.Range(position.x - 10f, position.x + 10f);
                    position.x = x;
                    float z = UnityEngine.Random.Range(position.z - 10f, position.z + 10f);
                    position.z = z;
                    Canvas.avatar.transform.position = position;
                    Load.JOIN_POS_CUR = position;
                    isJoinPosSet = true;
                }
            }

            // "chairForward" seats get no collider here and take two places each, with the SIT
            // action.
            if (child.gameObject.tag == "chairForward")
            {
                for (int k = 0; k < child.childCount; k++)
                {
                    Transform seat = child.GetChild(k);
                    ChairObj chairObj = new ChairObj((sbyte)idChair, 2);
                    chairObj.name = child.gameObject.tag;
                    idChair++;
                    chairObj.action = Base.SIT;
                    chairObj.idObj = seat.GetInstanceID();
                    Load.listChairs.addElement(chairObj);
                }
            }
            // This overload registers "giuong1" groups only; the two-argument overload also
            // registers "giuong2".
            if (child.gameObject.tag == "giuong1")
            {
                for (int k = 0; k < child.childCount; k++)
                {
                    Transform seat = child.GetChild(k);
                    ChairObj chairObj = new ChairObj((sbyte)idChair, 1);
                    chairObj.name = child.gameObject.tag + " ID " + idChair;
                    idChair++;
                    chairObj.action = Base.NAM_GIUONG;
                    chairObj.idObj = seat.GetInstanceID();
                    Load.listChairs.addElement(chairObj);
                }
            }

            // Only the first child with each marker name is kept.
            if (Load.OBJ_JOIN_WATER == null && child.gameObject.name == "posJoinWater")
            {
                Load.OBJ_JOIN_WATER = child.gameObject;
            }
            if (Load.OBJ_JOIN_FLOOR == null && child.gameObject.name == "posJoinFloor")
            {
                Load.OBJ_JOIN_FLOOR = child.gameObject;
            }
            // On house maps in area 0 the change-house object's "posJoin2" child, or the object
            // itself, gives posChangHouse.
            if(index > 9000 || (index > 100 && index < 500))
            {
                if (HouseScr.gI().Area == 0 && child.gameObject.name == Load.CHANGE_HOUSE)
                {
                    Transform childTransform = child.gameObject.transform.FindChild("posJoin2");
                    if (childTransform != null) {
                        Load.posChangHouse = childTransform.position;
                    }
                    else
                    {
                        Load.posChangHouse = child.position;
                    }
                }
            }
        }
        // When no child placed the avatar, the root's own "posJoin1" or "posJoin" children are
        // tried with the same ±10 spread; if neither exists the avatar keeps its position.
        if (!isJoinPosSet)
        {
            Transform posJoin = Load.mapObject.transform.FindChild("posJoin1");
            if (Load.BUS_STATE == 0 || posJoin == null)
            {
                posJoin = Load.mapObject.transform.FindChild(Load.POS_JOIN);
                Load.BUS_STATE = 0;
            }
            if (posJoin != null)
            {
                Vector3 position = posJoin.gameObject.transform.position;
                float x = UnityEngine.Random.Range(position.x - 10f, position.x + 10f);
                position.x = x;
                float z = UnityEngine.Random.Range(position.z - 10f, position.z + 10f);
                position.z = z;
                Canvas.avatar.transform.position = position;
                Load.JOIN_POS_CUR = position;
            }
        }
        // The local avatar is appended to listPlayer once its model exists and it is not already
        // listed.
        if(Canvas.avatar != null)
        {
            if(Canvas.avatar.playerObj != null)
            {
                bool isHavePlayer = false;
                for (int i = Load.listPlayer.size() - 1; i >= 0; i--)
                {
                    Base player = (Base)Load.listPlayer.elementAt(i);
                    if (player.ID == Canvas.avatar.ID)
                    {
                        isHavePlayer = true;
                    }
                }
                if (!isHavePlayer)
                {
                    Load.listPlayer.addElement(Canvas.avatar);
                }
                // Runs with mapCurrent still holding the previous map, as loadMap stores the new
                // index only after this scan returns.
                if (HouseScr.gI().isJoinChangeHouse)
                {
                    if(Load.mapCurrent > 9000 || (Load.mapCurrent > 100 && Load.mapCurrent < 500)){
                        if (HouseScr.gI().Area == 0)
                        {
                            Canvas.avatar.setPosition(Load.posChangHouse);
                            Load.JOIN_POS_CUR = Load.posChangHouse;
                            HouseScr.gI().isJoinChangeHouse = false;
                        }
                    }
                }
            }
        }
        Load.nameMap = mapName;
    }

    /// <summary>
    /// Lighter scan for rooms and wedding scenes: it does not roll BUS_STATE, move the avatar,
    /// touch listPlayer or the change-house point. Indexes of 100 and more get the name
    /// "MAP_HOUSE", and "giuong2" groups are registered with two places.
    /// </summary>
    private void setColisionMap(int index, bool isCreateChar)
    {
        int idChair = 0;
        string mapName = string.Empty;
        if (index < 100)
        {
            mapName = Load.NAME_MAP[index];
        }
        else
        {
            mapName = "MAP_HOUSE";
        }
        Load.OBJ_JOIN_WATER = null;
        Load.OBJ_JOIN_FLOOR = null;
        Out.printLine(string.Concat(new string[]
        {
            "setColisionMap:",
            mapName,
            ":",
            Load.nameMap,
            ":"
        }));
        for (int i = 0; i < Load.mapObject.transform.childCount; i++)
        {
            Transform child = Load.mapObject.transform.GetChild(i);
            if (child.name == "obj")
            {
                if (child.childCount > 0)
                {
                    for (int j = 0; j < child.childCount; j++)
                    {
                        Transform subObj = child.GetChild(j);
                        subObj.gameObject.AddComponent<MeshCollider>();
                    }
                }
                else
                {
                    child.gameObject.AddComponent<MeshCollider>();
                }
            }
            if (child.gameObject.tag == "sofa" || child.gameObject.layer == CollisionChar.L_COLLISION)
            {
                for (int k = 0; k < child.childCount; k++)
                {
                    Transform seat = child.GetChild(k);
                    if (child.gameObject.tag == Load.CHAIR_2 || child.gameObject.tag == "sofa")
                    {
                        seat.gameObject.AddComponent<BoxCollider>();
                        ChairObj chairObj = new ChairObj((sbyte)idChair, 1);
                        chairObj.name = child.gameObject.tag;
                        idChair++;
                        if (child.gameObject.tag == Load.CHAIR_2)
                        {
                            chairObj.action = Base.GHE_CAO;
                        }
                        else
                        {
                            chairObj.action = Base.SIT;
                        }
                        chairObj.idObj = seat.GetInstanceID();
                        Load.listChairs.addElement(chairObj);
                    }
                }
            }
            
            if (child.gameObject.tag == "chairForward")
            {
                for (int k = 0; k < child.childCount; k++)
                {
                    Transform seat = child.GetChild(k);
                    ChairObj chairObj = new ChairObj((sbyte)idChair, 2);
                    chairObj.name = child.gameObject.tag;
                    idChair++;
                    chairObj.action = Base.SIT;
                    chairObj.idObj = seat.GetInstanceID();
                    Load.listChairs.addElement(chairObj);
                }
            }
            if (child.gameObject.tag == "giuong1")
            {
                Out.Log("ADD GIUONG 1 MAP !!");
                for (int k = 0; k < child.childCount; k++)
                {
                    Transform seat = child.GetChild(k);
                    ChairObj chairObj = new ChairObj((sbyte)idChair, 1);
                    chairObj.name = child.gameObject.tag + " ID " + idChair;
                    idChair++;
                    chairObj.action = Base.NAM_GIUONG;
                    chairObj.idObj = seat.GetInstanceID();
                    Out.Log("ADD GIUONG 2 MAP " + chairObj.idObj);
                    Load.listChairs.addElement(chairObj);
                }
            }
            if (child.gameObject.tag == "giuong2")
            {
                Out.Log("ADD GIUONG 2 MAP !!");
                for (int k = 0; k < child.childCount; k++)
                {
                    Transform seat = child.GetChild(k);
                    ChairObj chairObj = new ChairObj((sbyte)idChair, 2);
                    chairObj.name = child.gameObject.tag + " ID " + idChair;
                    idChair++;
                    chairObj.action = Base.NAM_GIUONG;
                    chairObj.idObj = seat.GetInstanceID();
                    Out.Log("ADD GIUONG 2 MAP " + chairObj.idObj);
                    Load.listChairs.addElement(chairObj);
                }
            }

            if (Load.OBJ_JOIN_WATER == null && child.gameObject.name == "posJoinWater")
            {
                Load.OBJ_JOIN_WATER = child.gameObject;
                Out.Log("JOIN_POS_WATER " + Load.OBJ_JOIN_WATER.transform.position);
            }
            if (Load.OBJ_JOIN_FLOOR == null && child.gameObject.name == "posJoinFloor")
            {
                Load.OBJ_JOIN_FLOOR = child.gameObject;
                Out.Log("JOIN_POS_FLOOR " + Load.OBJ_JOIN_FLOOR.transform.position);
            }
        }

        Load.nameMap = mapName;
    }

    /// <summary>
    /// Same as the longer form with no object and idDynamic -1; the returned ID is dropped.
    /// </summary>
    public static void addChair(int places, string name, short action, int idObj, int w)
    {
        Load.addChair(places, name, action, idObj, w, null, -1);
    }

    /// <summary>
    /// The ID is the list size before adding, cast to sbyte, so after a clear IDs run 0, 1, 2; a
    /// list of 128 entries gives the next seat -128.
    /// </summary>
    public static sbyte addChair(int places, string name, short action, int idObj, int w, GameObject gameObj, int idDynamic)
    {
        sbyte idChair = (sbyte)Load.listChairs.size();
        ChairObj chairObj = new ChairObj(idChair, places, w, gameObj);
        chairObj.name = name;
        chairObj.action = action;
        chairObj.idObj = idObj;
        chairObj.idDynamic = idDynamic;
        Load.listChairs.addElement(chairObj);
        return idChair;
    }

    /// <summary>
    /// Linear search returning the first seat whose idObj matches, or null. Callers pass Transform
    /// instance IDs or the idChair stored on house items and dynamic objects, all compared with
    /// idObj.
    /// </summary>
    public static ChairObj getChairObj(int idObj)
    {
        for (int i = 0; i < Load.listChairs.size(); i++)
        {
            ChairObj chairObj = (ChairObj)Load.listChairs.elementAt(i);
            if (chairObj.idObj == idObj)
            {
                return chairObj;
            }
        }
        return null;
    }

    public static void resetAllChair()
    {
        Out.Log("resetAllChair");
        for (int i = 0; i < Load.listChairs.size(); i++)
        {
            ChairObj chairObj = (ChairObj)Load.listChairs.elementAt(i);
            chairObj.reset();
        }
    }

    /// <summary>
    /// When isloadBus is set and the root has a direct child named "bus", loadBus(0) is tried,
    /// outside reconnects; loadBus itself proceeds only when coming from the mini map. The
    /// pathfinding scan then runs at once rather than after the delay.
    /// </summary>
    public static void scanMap(bool isloadBus)
    {
        Out.Log("SCANMAP!!!");
        if (Load.mapObject != null)
        {
            Out.Log("SCANMAP 2222");
            for (int i = 0; i < Load.mapObject.transform.childCount; i++)
            {
                Transform child = Load.mapObject.transform.GetChild(i);
                if (isloadBus && child.name == Load.BUS && !ReconnectInfo.isJoinReconnect)
                {
                    Load.loadBus(0);
                }
            }
        }
        Load.ReScanMap();
        if (Canvas.avatar != null)
        {
            Canvas.avatar.isRayCast = false;
        }
        ReconnectInfo.isJoinReconnect = false;
    }

    /// <summary>
    /// Rebuilds the pathfinding graphs through AstarPath.active.Scan() except when mapCurrent is 0
    /// or below, or 15, 16 or 18; the pending request and timer are cleared in every case.
    /// </summary>
    public static void ReScanMap()
    {
        if (Load.mapCurrent > 0 && Load.mapCurrent != 15 && Load.mapCurrent != 16 && Load.mapCurrent != 18)
        {
            Out.Log("RESCANMAP!!! " + Load.mapCurrent);
            AstarPath.active.Scan();
        }
        Load.needRescanMap = false;
        Load.timeRescanMap = 0f;
    }

    /// <summary>
    /// A non-null item only schedules the delayed rescan; nothing is scanned here.
    /// </summary>
    public static void scanItem(GameObject item)
    {
        if (item == null)
        {
            return;
        }
        Load.setReScanMap();
    }

    /// <summary>
    /// Teardown done before a new map: remote avatars are removed with their particle effects, the
    /// local avatar's moves and dance or wait-room circles are reset, display models are cleared,
    /// all bundle assets dropped, weather reloaded, dynamic object models destroyed with their list
    /// kept, and pets and video cleared.
    /// </summary>
    public void removePlayer()
    {
        Out.Log("----removePlayer");
        for (int i = Load.listPlayer.size() - 1; i >= 0; i--)
        {
            Base player = (Base)Load.listPlayer.elementAt(i);
            if (player.ID != Canvas.avatar.ID)
            {
                ((Avatar)player).deleteParticleAction();
                Load.removePlayer((Avatar)player);
            }
        }
        if (Canvas.avatar != null)
        {
            Canvas.avatar.deleteParticleAction();
            Canvas.avatar.resetMove();
            Canvas.avatar.desTroyCircleDance();
            Canvas.avatar.desTroyCircleWaitRoom();
        }
        Load.clearModelList1ST(true);
        LoadAssetFromBundle.main.DeleteAllAsset(false);
        MyScreen.reloadWeather();
        Load.reloadDynamicObj();
        PetManager.deleteAllPet(false);
        VideoManager.ClearData();
    }

    public static void resetActionPlayer()
    {
        Out.Log("----resetActionPlayer");
        for (int i = Load.listPlayer.size() - 1; i >= 0; i--)
        {
            Base player = (Base)Load.listPlayer.elementAt(i);
            if (player.ID != Canvas.avatar.ID)
            {
                ((Avatar)player).resetAction();
            }
        }
        if (Canvas.avatar != null)
        {
            Canvas.avatar.resetAction();
        }
    }

    /// <summary>
    /// With reloadMainChair true each avatar's model is rebuilt in place: position and Y heading
    /// are read first, the model removed and recreated, then position and currentY restored. Remote
    /// avatars go first, the local one last; with false nothing changes.
    /// </summary>
    public static void reloadModelAllPlayer(bool reloadMainChair)
    {
        Out.Log("Load reloadModelAllPlayer " + reloadMainChair);
        for (int i = 0; i < Load.listPlayer.size(); i++)
        {
            Avatar avatar = (Avatar)Load.listPlayer.elementAt(i);
            if (reloadMainChair && avatar.ID != Canvas.avatar.ID && avatar.transform != null)
            {
                Vector3 position = avatar.transform.position;
                avatar.FirstDirection = (int)avatar.lookRotation.eulerAngles.y;
                avatar.removeModel();
                avatar.createBody();
                avatar.transform.position = position;
                avatar.playerObj.transform.position = position;
                avatar.currentY = position.y;
            }
        }
        if (reloadMainChair && Canvas.avatar != null && Canvas.avatar.transform != null)
        {
            Vector3 position = Canvas.avatar.transform.position;
            Canvas.avatar.FirstDirection = (int)Canvas.avatar.lookRotation.eulerAngles.y;
            Canvas.avatar.removeModel();
            Canvas.avatar.createBody();
            Canvas.avatar.transform.position = position;
            Canvas.avatar.playerObj.transform.position = position;
            Canvas.avatar.currentY = position.y;
        }
    }

    public static void showHideNamePlayer(bool isShow)
    {
        for (int i = 0; i < Load.listPlayer.size(); i++)
        {
            Avatar avatar = (Avatar)Load.listPlayer.elementAt(i);
            avatar.showHideName(isShow);
        }
    }

    /// <summary>
    /// Picks the map root. Indexes of 500 and more are bundle IDs; below 100 HouseInfo maps the
    /// index to one; 2 and 3 become 502 and 503, or 600 plus the index when checkNightMap agrees.
    /// Bundle type -3 is tried first; below 500 a missing bundle falls back to a resource path.
    /// </summary>
    public void loadMapData(int index)
    {
        Out.Log("loadMapData " + index);
        if (Load.mapObject != null)
        {
            UnityEngine.Object.Destroy(Load.mapObject);
        }
        Load.mapObject = null;
        int idBundle = 0;
        if (index >= 500)
        {
            idBundle = index;
        }
        else if (index < 100)
        {
            idBundle = HouseInfo.getMapInfo(index);
        }
        if (index == 2 || index == 3)
        {
            idBundle = 500 + index;
            if (this.checkNightMap(index, false))
            {
                idBundle = 600 + index;
            }
        }
        if (idBundle > 0)
        {
            Load.mapObject = LoadAssetFromBundle.main.getObjectBytesNOW(-3, idBundle + string.Empty);
            if (Load.mapObject != null)
            {
                Load.mapObject.name = "MapDynamic " + index;
            }
        }
        // Indexes from 100 to 499 reach here with idBundle 0, so they always use resource paths.
        if (index < 500 && Load.mapObject == null)
        {
            string modelSuffix = "/modelClone";
            if (this.checkNightMap(index, false))
            {
                modelSuffix = "/modelCloneN";
            }
            // Map 18 on a beach takes "B" after the suffix, giving "modelCloneB" or
            // "modelCloneNB".
            if (Load.isBeachMap && index == 18)
            {
                modelSuffix += "B";
            }
            if (index > 100)
            {
                Load.mapObject = Main.loadmap("map/house/" + (index - 100) + modelSuffix);
                Load.mapObject.name = "Map house " + (index - 100);
                // The exterior is loaded from the first house of its group of ten. E.g. index 123:
                // house path "map/house/23", and 123 % 10 = 3 gives 123 - 100 - 3 + 1 = 21, so
                // "map/house/21/modelCloneOut", or "modelCloneOutN" when the hour is after 18 or
                // before 6.
                if (SettingPopup.realLevelGraphics > 3 && index % 10 > 1)
                {
                    string exteriorSuffix = "/modelCloneOut";
                    if (mSystem.currentHour() > 18 || mSystem.currentHour() < 6)
                    {
                        exteriorSuffix = "/modelCloneOutN";
                    }
                    GameObject exterior = Main.loadmap(string.Concat(new object[]
                    {
						"map/house/",
						index - 100 - index % 10 + 1,
						exteriorSuffix
                    }));
                    exterior.transform.parent = Load.mapObject.transform;
                }
            }
            else
            {
                Load.mapObject = Main.loadmap("map/" + index + modelSuffix);
                Load.mapObject.name = "Map " + index;
            }
        }
        // Bundle IDs of 500 and more keep the position stored in the bundle object.
        if (index < 500)
        {
            this.setPosMap(index);
        }
    }

    /// <summary>
    /// Hours 6 to 18 are always day. At night, IDs of 500 and more use night models; waiting rooms
    /// only 103; other maps only those listed or houses above 100 whose index ends in 1, e.g. 121.
    /// E.g. map 4 at 05:00 gives true and at 06:00 false.
    /// </summary>
    public bool checkNightMap(int map, bool isWaitMap)
    {
        if (mSystem.currentHour() < 19 && mSystem.currentHour() > 5)
        {
            return false;
        }
        if (map >= 500)
        {
            return true;
        }
        if (isWaitMap)
        {
            if (map == 103)
            {
                return true;
            }
            return false;
        }
        else
        {
            if (map == 4 || map == 6 || map == 9 || map == 11 || map == 12 || map == 13 || map == 14 || map == 15 || map == 17 || map == 20 || map == 21 || (map > 100 && map % 10 == 1))
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Fixed world offsets per map index so neighbouring maps do not overlap; beach map 18 is also
    /// turned 45 degrees, and every index above 100 is finally moved to (100, offsetY, -400)
    /// whatever the switch chose.
    /// </summary>
    private void setPosMap(int index)
    {
        switch (index)
        {
            case 4:
                Load.mapObject.transform.position = new Vector3(160f, this.offsetY, 0f);
                break;
            case 7:
                Load.mapObject.transform.position = new Vector3(0f, this.offsetY, 200f);
                break;
            case 9:
                Load.mapObject.transform.position = new Vector3(167.7153f, this.offsetY, -486.2221f);
                break;
            case 11:
                Load.mapObject.transform.position = new Vector3(285.2831f, this.offsetY, -300.2388f);
                break;
            case 12:
                Load.mapObject.transform.position = new Vector3(166.3956f, this.offsetY, -406.2333f);
                break;
            case 13:
                Load.mapObject.transform.position = new Vector3(301.7059f, this.offsetY, -106.1642f);
                break;
            case 14:
                Load.mapObject.transform.position = new Vector3(268f, this.offsetY, -392f);
                break;
            case 17:
                Load.mapObject.transform.position = new Vector3(201.4594f, this.offsetY, 0f);
                break;
            case 18:
                if (Load.isBeachMap)
                {
                    Load.mapObject.transform.position = new Vector3(50f, this.offsetY, -80f);
                    Load.mapObject.transform.eulerAngles = new Vector3(0f, 45f, 0f);
                    break;
                }
                Load.mapObject.transform.position = new Vector3(90f, this.offsetY, -80f);
                break;
            default:
                if (index == 20)
                {
                    Load.mapObject.transform.position = new Vector3(-100f, this.offsetY, 0f);
                }
                else if (index == 21)
                {
                    Load.mapObject.transform.position = new Vector3(0f, this.offsetY, -280f);
                }
                else
                {
                    Load.mapObject.transform.position = new Vector3(0f, this.offsetY, 0f);
                }
                break;
        }
        if (index > 100)
        {
            Load.mapObject.transform.position = new Vector3(100f, this.offsetY, -400f);
        }
    }

    /// <summary>
    /// Replaces the root with a resource under "map/dance/" plus path.
    /// </summary>
    public void loadMapData(string path)
    {
        if (Load.mapObject != null)
        {
            UnityEngine.Object.Destroy(Load.mapObject);
        }
        Load.mapObject = Main.loadmap("map/dance/" + path);
    }

    /// <summary>
    /// Loads a dance or wedding scene from bundle type -3. IDs below 300 get 100 added, and another
    /// 100 on a beach: 5 becomes 105, or 205. After 18:00 the ID plus 50 is used if that part
    /// exists, e.g. 105 becomes 155. Returns true with AR active without loading, and false when no
    /// object came back.
    /// </summary>
    public bool updateLoadMapDance(int map, bool isBeachMap)
    {
        if (ARManager.isLoadAR)
        {
            return true;
        }
        Out.Log(string.Concat(new object[]
        {
            "updateLoadMapDance ",
            map,
            " ",
            isBeachMap
        }));
        if (map < 300)
        {
            map += 100;
            if (isBeachMap)
            {
                map += 100;
            }
        }
        if (mSystem.currentHour() > 18 && Canvas.gamedata.checkPartData(map + 50 + string.Empty, -3))
        {
            map += 50;
        }
        Load.mapObject = LoadAssetFromBundle.main.getObjectBytesNOW(-3, map + string.Empty);
        if (Load.mapObject != null)
        {
            // IDs still below 300 after the shift are logged as screens; others are moved to the
            // world origin.
            if (map < 300)
            {
                GGAnalyticsManager.LogScreen("DANCE SCREEN " + map);
            }
            else
            {
                Load.mapObject.transform.position = Vector3.zero;
            }
            // Clip speeds follow the dance's bpmMusic divided by 100.
            if (Load.mapObject.animation != null)
            {
                if (Load.mapObject.animation.GetClip("thuong"))
                {
                    Load.mapObject.animation["thuong"].speed = (float)(DanceScr.gI().bpmMusic / 100);
                }
                if (Load.mapObject.animation.GetClip("showtime"))
                {
                    Load.mapObject.animation["showtime"].speed = (float)(DanceScr.gI().bpmMusic / 100);
                }
            }
            DarkScreen darkScreen = Load.mapObject.AddComponent<DarkScreen>();
            darkScreen.TimeChangeColor = 0.5f;
            return true;
        }
        return false;
    }

    /// <summary>
    /// First prunes the current list against the new one, then adds the new entries. A type 0 entry
    /// is added only when an entry of type 0 with its ID remains, so a kept object keeps its model.
    /// E.g. kept type-0 IDs {5, 7} and new {7, 9 of type 0; 3 of type 1}: 5 is destroyed, 7 stays,
    /// 9 and 3 are appended.
    /// </summary>
    public static void setListDynamicObj(MyVector list)
    {
        Out.Log("setListDynamicObj " + list.size());
        Load.clearListDynamicObjChangeArea(list);
        for (int i = 0; i < list.size(); i++)
        {
            DynamicObject dynamicObject = (DynamicObject)list.elementAt(i);
            if (dynamicObject.type == 0)
            {
                bool isListed = false;
                for (int j = 0; j < Load.listDynamicObj.size(); j++)
                {
                    DynamicObject listed = (DynamicObject)Load.listDynamicObj.elementAt(j);
                    if (listed.type == 0 && dynamicObject.ID == listed.ID)
                    {
                        Out.Log("Have same item map " + dynamicObject.ID);
                        isListed = true;
                        break;
                    }
                }
                if (!isListed)
                {
                    Load.addDynamicObj(dynamicObject);
                }
            }
            else
            {
                Load.addDynamicObj(dynamicObject);
            }
        }
    }

    /// <summary>
    /// Appends without any duplicate check.
    /// </summary>
    public static void addDynamicObj(DynamicObject obj)
    {
        Load.listDynamicObj.addElement(obj);
    }

    /// <summary>
    /// A positive IDObj removes that object first. The player then gets the money change, and the
    /// action plays only when the player is standing.
    /// </summary>
    public static void onInteractDynamicObj(int IDplayer, short action, int IDObj, sbyte moneyType, int moneyChange)
    {
        if (IDObj > 0)
        {
            Load.removeDynamicObj(IDObj);
        }
        Avatar avatar = Load.getAvatar(IDplayer);
        if (avatar != null)
        {
            if (moneyChange != 0)
            {
                avatar.AddMoney(moneyType, moneyChange);
            }
            if (action > 0 && avatar.action == avatar.STAND_ACTION_CURRENT)
            {
                GameScr.gI().onAction(IDplayer, action, -1);
            }
        }
    }

    public static void moveDynamicObj(int IDObj, Vector3 posmove)
    {
        for (int i = 0; i < Load.listDynamicObj.size(); i++)
        {
            DynamicObject dynamicObject = (DynamicObject)Load.listDynamicObj.elementAt(i);
            if (dynamicObject.ID == IDObj)
            {
                dynamicObject.move(posmove);
                break;
            }
        }
    }

    /// <summary>
    /// Calls destroy on every entry but keeps them all listed.
    /// </summary>
    public static void reloadDynamicObj()
    {
        Out.Log("reloadDynamicObj");
        if (Load.listDynamicObj != null)
        {
            for (int i = 0; i < Load.listDynamicObj.size(); i++)
            {
                DynamicObject dynamicObject = (DynamicObject)Load.listDynamicObj.elementAt(i);
                dynamicObject.destroy();
            }
        }
    }

    /// <summary>
    /// type 1 plays and type 2 stops the first object with the ID; other types do nothing.
    /// </summary>
    public static void playStopAnimDynamicObj(int IDObj, sbyte type, bool loopEnd)
    {
        for (int i = 0; i < Load.listDynamicObj.size(); i++)
        {
            DynamicObject dynamicObject = (DynamicObject)Load.listDynamicObj.elementAt(i);
            if (dynamicObject.ID == IDObj)
            {
                if (type == 1)
                {
                    dynamicObject.playAnim();
                }
                else if (type == 2)
                {
                    dynamicObject.stopAnim();
                }
                break;
            }
        }
    }

    public static DynamicObject getDynamicObj(int IDObj)
    {
        for (int i = 0; i < Load.listDynamicObj.size(); i++)
        {
            DynamicObject dynamicObject = (DynamicObject)Load.listDynamicObj.elementAt(i);
            if (dynamicObject.ID == IDObj)
            {
                return dynamicObject;
            }
        }
        return null;
    }

    /// <summary>
    /// Destroys and removes only the first entry with the ID.
    /// </summary>
    public static void removeDynamicObj(int IDObj)
    {
        for (int i = 0; i < Load.listDynamicObj.size(); i++)
        {
            DynamicObject dynamicObject = (DynamicObject)Load.listDynamicObj.elementAt(i);
            if (dynamicObject.ID == IDObj)
            {
                dynamicObject.destroy();
                Load.listDynamicObj.removeElementAt(i);
                break;
            }
        }
    }

    public static void clearListDynamicObj()
    {
        Out.Log("clearListDynamicObj");
        if (Load.listDynamicObj != null)
        {
            for (int i = 0; i < Load.listDynamicObj.size(); i++)
            {
                DynamicObject dynamicObject = (DynamicObject)Load.listDynamicObj.elementAt(i);
                dynamicObject.destroy();
            }
            Load.listDynamicObj.removeAllElements();
        }
        else
        {
            Load.listDynamicObj = new MyVector();
        }
    }

    /// <summary>
    /// Destroys every entry not of type 0, and every type 0 entry whose ID is absent from the new
    /// list. After each removal i steps back so the entry that slid into the freed slot is not
    /// skipped. A null list field is replaced with an empty one.
    /// </summary>
    public static void clearListDynamicObjChangeArea(MyVector list)
    {
        if (Load.listDynamicObj != null)
        {
            for (int i = 0; i < Load.listDynamicObj.size(); i++)
            {
                DynamicObject dynamicObject = (DynamicObject)Load.listDynamicObj.elementAt(i);
                if (dynamicObject.type != 0)
                {
                    dynamicObject.destroy();
                    Load.listDynamicObj.removeElementAt(i);
                    i--;
                }
                else
                {
                    bool isInNewList = false;
                    for (int j = 0; j < list.size(); j++)
                    {
                        DynamicObject incoming = (DynamicObject)list.elementAt(j);
                        if (incoming.type == 0 && dynamicObject.ID == incoming.ID)
                        {
                            isInNewList = true;
                            break;
                        }
                    }
                    if (!isInNewList)
                    {
                        dynamicObject.destroy();
                        Load.listDynamicObj.removeElementAt(i);
                        i--;
                    }
                }
            }
        }
        else
        {
            Load.listDynamicObj = new MyVector();
        }
    }

    public static void setReScanMap()
    {
        Load.needRescanMap = true;
        Load.timeRescanMap = 0f;
    }

    /// <summary>
    /// Always true on stronger devices (power above 1) or graphics above 2. Otherwise the cap is
    /// 13, or 10 below graphics level 2, minus 2 on WP. E.g. graphics 2 on WP: true while
    /// numPlayerLoad is below 11.
    /// </summary>
    public static bool canLoadPlayer()
    {
        if (SettingPopup.DevicePower > 1 || SettingPopup.realLevelGraphics > 2)
        {
            return true;
        }
        int capReduction = 0;
        if (Main.isWP)
        {
            capReduction = 2;
        }
        if (Load.numPlayerLoad < 13 - capReduction && SettingPopup.realLevelGraphics >= 2)
        {
            return true;
        }
        if (Load.numPlayerLoad < 10 - capReduction)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Per-frame step in this order: dynamic objects, display models, player count reset, avatars
    /// and pets, the delayed rescan, the bus, the tap marker and TopIdolManager. During a wedding
    /// the avatars and pets are skipped until the wedding animations have loaded.
    /// </summary>
    public void update()
    {
        this.updateDynamicObj();
        this.updateLoad1ST();
        Load.numPlayerLoad = 0;
        if (!WeddingScr.isOnWedding || Canvas.gamedata.isLoadWeddingAnim)
        {
            if (Canvas.avatar != null)
            {
                Canvas.avatar.update();
            }
            // Two passes give avatars flagged needLoadAva their update before the rest each frame;
            // the local avatar is updated once, first.
            for (int i = 0; i < Load.listPlayer.size(); i++)
            {
                Avatar avatar = (Avatar)Load.listPlayer.elementAt(i);
                if (avatar.ID != Canvas.avatar.ID && avatar.needLoadAva)
                {
                    avatar.update();
                }
            }
            for (int i = 0; i < Load.listPlayer.size(); i++)
            {
                Avatar avatar = (Avatar)Load.listPlayer.elementAt(i);
                if (avatar.ID != Canvas.avatar.ID && !avatar.needLoadAva)
                {
                    avatar.update();
                }
            }
            PetManager.updatePet();
        }
        if (Load.needRescanMap)
        {
            Load.timeRescanMap += Time.deltaTime;
            if (Load.timeRescanMap > 3f)
            {
                Load.ReScanMap();
            }
        }
        this.updateBus();
        if (Load.arrowTarget == null)
        {
            Load.arrowTarget = (UnityEngine.Object.Instantiate(Resources.Load("map/icon/icon/iconBlue")) as GameObject);
        }
        else if (Load.arrowTarget.activeSelf)
        {
            // The marker hides once the avatar is within 10 units of it.
            if (Canvas.avatar.transform != null && Vector3.Distance(Canvas.avatar.transform.position, Load.arrowTarget.transform.position) < 10f)
            {
                Load.arrowTarget.SetActive(false);
            }
            if (Canvas.currentScreen == WeddingScr.me)
            {
                Load.arrowTarget.SetActive(false);
            }
        }
        TopIdolManager.update();
    }

    /// <summary>
    /// Updates every dynamic object and clears isLoadAllDynamicObj when one has no model yet. With
    /// HIDE_ITEMMAP set it returns at once with the flag left true.
    /// </summary>
    public void updateDynamicObj()
    {
        Load.isLoadAllDynamicObj = true;
        if (Main.HIDE_ITEMMAP)
        {
            return;
        }
        if (Load.listDynamicObj != null)
        {
            for (int i = 0; i < Load.listDynamicObj.size(); i++)
            {
                DynamicObject dynamicObject = (DynamicObject)Load.listDynamicObj.elementAt(i);
                dynamicObject.update();
                if (!dynamicObject.isLoadModel)
                {
                    Load.isLoadAllDynamicObj = false;
                }
            }
        }
    }

    /// <summary>
    /// Runs the bus ride after loadBus. Once "run 0" ends (state 0), a leaving ride walks the
    /// avatar to transPos while an arriving ride puts it there and sends it aside; after 2 seconds
    /// "run 1" plays (state 2). When that clip ends, a leaving ride starts the exit, and an
    /// arriving ride steps the avatar forward and resets the camera.
    /// </summary>
    private void updateBus()
    {
        if (Load.isJoinBus)
        {
            if (Load.stateBus < 2 && !Load.bus.animation.IsPlaying("run 0"))
            {
                if (Load.stateBus == 0)
                {
                    if (Load.typeBus == 1)
                    {
                        Canvas.avatar.setPosTo(Load.transPos.position.x, Load.transPos.position.z);
                        ParkService.gI().doMove(new Vector3(Load.transPos.position.x, 0f, Load.transPos.position.z));
                        if (HelpScr.isHelpBegin)
                        {
                            HelpScr.gI().moveHelper(Load.transPos.position);
                        }
                    }
                    else
                    {
                        Canvas.avatar.transform.position = Load.transPos.position;
                        // X is 50 to 70 to the right, or -70 to -50 when BUS_STATE is 1, and Z 45
                        // to 55 back. E.g. transPos (100, 0, 200), x 60 and y 50 send the avatar
                        // to (160, 150).
                        float x = UnityEngine.Random.Range(50f, 70f);
                        float y = UnityEngine.Random.Range(45f, 55f);
                        if (Load.BUS_STATE == 1)
                        {
                            x = UnityEngine.Random.Range(-70f, -50f);
                        }
                        Canvas.avatar.setPosToNotFind(Canvas.avatar.transform.position.x + x, Canvas.avatar.transform.position.z - y);
                        ParkService.gI().doMove(new Vector3(Canvas.avatar.transform.position.x + x, 0f, Canvas.avatar.transform.position.z - y));
                        Main.myCamera.changeCameraView(new Vector3(Canvas.avatar.transform.position.x, Canvas.avatar.transform.position.y + 110f, Canvas.avatar.transform.position.z + 170f), new Vector3(30f, 180f, 0f));
                        PetManager.resetPosAllPet();
                    }
                    Load.stateBus = 1;
                }
                this.timeJoinBus += Time.deltaTime;
                if (this.timeJoinBus > 2f)
                {
                    Out.printLine("Bus run");
                    Load.bus.animation.Play("run 1");
                    this.timeJoinBus = 0f;
                    Load.stateBus = 2;
                }
            }
            if (Load.stateBus == 2)
            {
                if (Load.typeBus == 1)
                {
                    // A leaving avatar is held at the world origin every frame while the departure
                    // clip plays.
                    Canvas.avatar.transform.position = new Vector3(0f, 0f, 0f);
                    if (HelpScr.isHelpBegin)
                    {
                        HelpScr.gI().setPositionHelperGoBus();
                    }
                }
                if (!Load.bus.animation.IsPlaying("run 1"))
                {
                    Out.printLine("Bus End");
                    Load.isJoinBus = false;
                    Load.stateBus = 0;
                    Load.bus.SetActive(false);
                    if (Load.typeBus == 1)
                    {
                        MsgPopup.startWaiting();
                        GameScr.gI().isExit = true;
                        GlobalService.gI().doGetHandler(0);
                    }
                    else
                    {
                        Canvas.avatar.setPosToNotFind(Canvas.avatar.transform.position.x, Canvas.avatar.transform.position.z + 5f);
                        if (HelpScr.isHelpBegin)
                        {
                            HelpScr.gI().moveHelper(Canvas.avatar.transform.position);
                        }
                        Main.myCamera.initCamera(Canvas.avatar.transform);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Handles pointer input in a fixed order. A press first checks for interactive colliders
    /// (isDoST), then picks a remote player's sub menu action, voice bubble or body, then a pet.
    /// Releases then run the menu action, play voice, open the pet menu or select the player. A
    /// plain tap goes to checkTouch, which moves the avatar.
    /// </summary>
    public void updateKey()
    {
        if (!Load.isDoST && Canvas.isPointerClick)
        {
            Load.isDoST = Load.getPosTouchOnMapFirst(Input.mousePosition);
        }
        if (!Load.isDoST && Canvas.isPointerClick)
        {
            // Hit boxes: voice bubble 80 by 80 starting 40 left of and 100 above the head point;
            // player body 50 by 180 around the hip point; pet 50 by 100. The first matching player
            // ends the search.
            for (int i = 0; i < Load.listPlayer.size(); i++)
            {
                Base player = (Base)Load.listPlayer.elementAt(i);
                if (player.subMenu != null && player.subMenu.curAction != null)
                {
                    if (player.subMenu.isPoint(player.xTop, player.yTop))
                    {
                        this.avaMenu = player;
                        // && binds tighter than ||, so any action of a non-zero type is taken,
                        // while type 0 needs the local avatar's sub menu to have isFoodSer.
                        if (Canvas.avatar.subMenu != null && Canvas.avatar.subMenu.isFoodSer && this.avaMenu.subMenu.curAction.type == 0 || this.avaMenu.subMenu.curAction.type != 0)
                        {
                            this.avaMenu.subMenu.curAction.indexAction = 1;
                            this.isActionMenu = true;
                            Canvas.isPointerClick = false;
                            Load.isClickPet = false;
                            this.curFocusPet = null;
                            break;
                        }
                    }
                }
                else
                {
                    if (!Canvas.isPointerMove && player.chat != null && player.chat.isChatvoice && Canvas.isPoint(player.xTop - 40, player.yTop - 100, 80, 80))
                    {
                        this.isClickChatVoice = true;
                        Canvas.isPointerClick = false;
                        this.IDvoice = player.chat.IDchatVoice;
                        Load.isClickPet = false;
                        this.curFocusPet = null;
                        break;
                    }
                    if (player.ID != Canvas.avatar.ID && Canvas.isPoint(player.xHip - 25, player.yHip - 100, 50, 180))
                    {
                        this.isTrans = true;
                        this.IDDB = player.ID;
                        Canvas.isPointerClick = false;
                        Load.isClickPet = false;
                        this.curFocusPet = null;
                        break;
                    }
                }
            }
            if (!Load.isClickPet && !PetManager.stopUpdatePet)
            {
                // No break here, so when pets overlap the last matching one is focused.
                for (int j = 0; j < PetManager.listPet.size(); j++)
                {
                    Pet pet = (Pet)PetManager.listPet.elementAt(j);
                    if (Canvas.isPoint(pet.xHip - 25, pet.yHip - 80, 50, 100))
                    {
                        Load.isClickPet = true;
                        this.curFocusPet = pet;
                    }
                }
            }
        }
        if (!Load.isDoST && this.isActionMenu)
        {
            // Dragging off the menu resets indexAction to 0, so the release does not run the
            // action.
            if (Canvas.isPointerDrag && this.avaMenu != null && this.avaMenu.subMenu.curAction != null && !this.avaMenu.subMenu.isPoint(this.avaMenu.xTop, this.avaMenu.yTop))
            {
                this.avaMenu.subMenu.curAction.indexAction = 0;
            }
            if (Canvas.isPointerRelease)
            {
                Canvas.isPointerRelease = false;
                this.isActionMenu = false;
                if (this.avaMenu != null && this.avaMenu.subMenu.curAction != null && this.avaMenu.subMenu.curAction.indexAction == 1)
                {
                    this.avaMenu.subMenu.curAction.indexAction = 0;
                    this.avaMenu.subMenu.doAction();
                    this.avaMenu = null;
                }
            }
        }
        if (this.isClickChatVoice && Canvas.isPointerRelease)
        {
            this.isClickChatVoice = false;
            Canvas.isPointerRelease = false;
            if (!Canvas.isPointerMove)
            {
                VoiceRecordManager.playVoiceRecord(this.IDvoice);
            }
            this.IDvoice = -1;
        }
        if (Load.isClickPet && Canvas.isPointerRelease)
        {
            if (this.curFocusPet != null && !Canvas.isPointerMove)
            {
                MenuChar.gI().startAt(this.curFocusPet);
                Canvas.isPointerClick = false;
                Canvas.isPointerRelease = false;
            }
            Load.isClickPet = false;
        }
        if (!Load.isDoST && this.isTrans)
        {
            if (Canvas.isPointerDown && this.IDDB != -1)
            {
                Avatar avatar = Load.getAvatar(this.IDDB);
                if (avatar != null && !Canvas.isPoint(avatar.xHip - 25, avatar.yHip - 100, 50, 180))
                {
                    this.IDDB = -1;
                }
            }
            if (Canvas.isPointerRelease)
            {
                Canvas.isPointerRelease = false;
                this.isTrans = false;
                if (this.IDDB != -1)
                {
                    Avatar avatar = Load.getAvatar(this.IDDB);
                    if (avatar != null)
                    {
                        Out.Log("doSelectedPlayer!!!");
                        GameScr.gI().doSelectedPlayer(avatar);
                    }
                }
                this.IDDB = -1;
            }
        }
        // A tap moves only when the avatar is not on the bus, the pointer did not move and no
        // message popup is open. The first tap only stores its time; any later tap less than 500
        // ms after the last stored time is dropped. A gamepad screen point, when not zero,
        // replaces the mouse position.
        if (!Load.isJoinBus && Canvas.isPointerRelease && !Canvas.isPointerMove && MsgPopup.gI() != Canvas.currentPopup)
        {
            Canvas.isPointerRelease = false;
            Load.isDoST = false;
            if (this.timeClickMove == 0L)
            {
                this.timeClickMove = mSystem.currentTimeMillis();
            }
            else if (mSystem.currentTimeMillis() - this.timeClickMove < 500L)
            {
                Out.Log("########");
                return;
            }
            if (!Canvas.avatar.isWaitChair)
            {
                Vector3 posScreenGamepad = Main.getPosScreenGamepad();
                if (posScreenGamepad != Vector3.zero)
                {
                    this.checkTouch(posScreenGamepad);
                }
                else
                {
                    this.checkTouch(Input.mousePosition);
                }
            }
        }
        if (Load.isDoST && Canvas.isPointerRelease)
        {
            Canvas.isPointerRelease = false;
            Load.isDoST = false;
        }
    }

    /// <summary>
    /// Leaving a seat on a dynamic object: when the object is gone or has no askInfo text, the
    /// stand-up request goes out at once and the avatar waits; otherwise, or when IDObjInteract is
    /// -1, a yes/no popup asks first and "yes" sends the same request.
    /// </summary>
    public void askStopInteract()
    {
        if (Canvas.avatar.isOnDynamicObj && Canvas.avatar.IDChair != -1)
        {
            if (Canvas.avatar.IDObjInteract != -1)
            {
                DynamicObject dynamicObj = Load.getDynamicObj(Canvas.avatar.IDObjInteract);
                if (dynamicObj == null || dynamicObj.askInfo == string.Empty)
                {
                    ParkService.gI().setAction(Canvas.avatar.IDChair, Canvas.avatar.indexChair, -1f, new Vector2(Canvas.avatar.xToWait, Canvas.avatar.yToWait));
                    Canvas.avatar.isWaitChair = true;
                    return;
                }
            }
            InfoPopup.gI().start(MyTT.BanMuonDungHoatDongHienTai, new Command(MyTT.yes, new Load.IActionAccept2()), new Command(MyTT.no, new Load.IActionEnd2()));
        }
    }

    /// <summary>
    /// Runs a confirmed tap. It does nothing on the wedding screen, asks to stand up while seated
    /// on a dynamic object, and otherwise resolves the tap through getPosTouchOnMap. A zero result
    /// means no walk; a real point first cancels a pending interaction if any, else moves the
    /// avatar and shows the marker.
    /// </summary>
    public void checkTouch(Vector3 pos)
    {
        if (Load.arrowTarget != null)
        {
            Load.arrowTarget.SetActive(false);
        }
        if (Canvas.currentScreen == WeddingScr.me)
        {
            return;
        }
        if (Canvas.avatar.isOnDynamicObj)
        {
            this.askStopInteract();
            return;
        }
        this.timeClickMove = mSystem.currentTimeMillis();
        Vector3 posTouchOnMap = Load.getPosTouchOnMap(pos);
        if (posTouchOnMap != Vector3.zero)
        {
            // A tap while interacting with someone only cancels that interaction and frees both
            // avatars; the avatar does not move on this tap.
            if (Canvas.avatar.IDInteract != -1 && (!Canvas.avatar.isFollow || Canvas.avatar.isFollowSomeOne))
            {
                ParkService.gI().clearInteract(Canvas.avatar.IDInteract);
                Avatar avatar = Load.getAvatar(Canvas.avatar.IDInteract);
                if (avatar != null && avatar.isWaitForAction)
                {
                    avatar.isControlByAction = false;
                    avatar.isWaitForAction = false;
                    avatar.action = avatar.STAND_ACTION_CURRENT;
                }
                Canvas.avatar.isPlayer2 = false;
                Canvas.avatar.isControlByAction = false;
                Canvas.avatar.isWaitForAction = false;
                Canvas.avatar.IDInteract = -1;
                return;
            }
            // On map 21, points below Z -10 use setPosToNotFind and are sent to the server
            // regardless of its result; elsewhere the move is sent only when setPosTo returns
            // true.
            if (Load.mapCurrent == 21 && posTouchOnMap.z < -10f)
            {
                Canvas.avatar.setPosToNotFind(posTouchOnMap.x, posTouchOnMap.z);
                if (Canvas.avatar.transform != null)
                {
                    ParkService.gI().doMove(new Vector3(posTouchOnMap.x, Canvas.avatar.transform.position.y, posTouchOnMap.z));
                }
                if (Load.arrowTarget != null)
                {
                    Load.arrowTarget.SetActive(true);
                    Load.arrowTarget.transform.position = posTouchOnMap + new Vector3(0f, 0.2f, 0f);
                }
            }
            else if (Canvas.avatar.setPosTo(posTouchOnMap.x, posTouchOnMap.z))
            {
                Vector3 movePos = new Vector3(posTouchOnMap.x, Canvas.avatar.transform.position.y, posTouchOnMap.z);
                if (Canvas.avatar.transform != null)
                {
                    ParkService.gI().doMove(movePos);
                }
                if (Load.arrowTarget != null)
                {
                    Load.arrowTarget.SetActive(true);
                    Load.arrowTarget.transform.position = posTouchOnMap + new Vector3(0f, 0.2f, 0f);
                }
            }
            if (HelpScr.isHelpBegin && HelpScr.gI().currentStep == 7)
            {
                HelpScr.gI().doNextStepHelpBegin();
            }
        }
        if (Main.HIDE_GUI && Load.arrowTarget != null)
        {
            Load.arrowTarget.SetActive(false);
        }
    }

    /// <summary>
    /// Casts a ray up to 1000 units through the screen point. Only a floor or water hit off the
    /// L_COLLISION layer returns a point to walk to; other tags start their action and return zero,
    /// except that an Interact hit with a "posJ" child returns that child's position. Zero also
    /// comes back while the avatar is controlled by an action.
    /// </summary>
    public static Vector3 getPosTouchOnMap(Vector3 pos)
    {
        if (Canvas.avatar.isControlByAction)
        {
            return Vector3.zero;
        }
        Ray ray = Camera.main.ScreenPointToRay(pos);
        RaycastHit raycastHit;
        if (Physics.Raycast(ray, out raycastHit, 1000f))
        {
            // On map 5 with paintMainChar off the floor and water branch is passed over and the
            // hit falls through to the tag checks below.
            if (Load.mapCurrent == 5 && !TopIdolManager.paintMainChar)
            {
            }
            else if (raycastHit.collider.gameObject.layer != CollisionChar.L_COLLISION && (raycastHit.collider.tag == "floor" || raycastHit.collider.tag == "water"))
            {
                // Tapping water while walking, or floor while swimming, sends the avatar to the
                // matching jump or climb marker instead of the tapped point.
                if (raycastHit.collider.tag == "water" && !Canvas.avatar.isSwimming() && !Canvas.avatar.isSitOnSomeThing())
                {
                    Load.moveToWater();
                    return Vector3.zero;
                }
                if (Canvas.avatar.isSwimming() && raycastHit.collider.tag == "floor" && !Canvas.avatar.isSitOnSomeThing())
                {
                    Load.moveToFloor();
                    return Vector3.zero;
                }
                return raycastHit.point;
            }
            // During the beginner help, steps below 14 block every tap that is not on floor or
            // water.
            if (HelpScr.isHelpBegin && HelpScr.gI().currentStep < 14)
            {
                return Vector3.zero;
            }
            if (raycastHit.collider.tag == "sofa" || raycastHit.collider.tag == Load.CHAIR_2 || raycastHit.collider.tag == "chairForward")
            {
                if (Canvas.avatar.isFoodService())
                {
                    return Vector3.zero;
                }
                if (HelpScr.isHelpBegin)
                {
                    return Vector3.zero;
                }
                if (Canvas.avatar.isSwimming())
                {
                    Load.moveToFloor();
                    return Vector3.zero;
                }
                Load.setSofa(raycastHit.collider.gameObject, raycastHit.collider.tag);
            }
            else if (Load.checkHitItemHouse(raycastHit.collider.tag))
            {
                if (Canvas.avatar.isFoodService())
                {
                    return Vector3.zero;
                }
                if (HelpScr.isHelpBegin)
                {
                    return Vector3.zero;
                }
                if (Canvas.avatar.isSwimming())
                {
                    Load.moveToFloor();
                    return Vector3.zero;
                }
                Load.setItemHouse(raycastHit.collider.gameObject, raycastHit.collider.tag);
            }
            else if (raycastHit.collider.tag == Load.SHOP)
            {
                if (Canvas.avatar.isSwimming())
                {
                    Load.moveToFloor();
                    return Vector3.zero;
                }
                TypeLayer typeLayer = raycastHit.collider.gameObject.GetComponent<TypeLayer>();
                if (typeLayer != null)
                {
                    ShopScr.setTypeShop(typeLayer.typeDetail);
                    Load.doJoin(raycastHit.collider, raycastHit.point);
                }
                else
                {
                    ShopScr.setTypeShop(raycastHit.collider.gameObject.layer);
                    Load.doJoin(raycastHit.collider, raycastHit.point);
                }
            }
            else if (raycastHit.collider.tag == "changeArea")
            {
                if (HelpScr.isHelpBegin)
                {
                    HelpScr.gI().showIntro("changeArea");
                    return Vector3.zero;
                }
                if (Canvas.avatar.isSwimming())
                {
                    Load.moveToFloor();
                    return Vector3.zero;
                }
                ParkService.gI().changeArea(GameScr.gI().roomID);
            }
            else if (raycastHit.collider.tag == "ATM")
            {
                if (HelpScr.isHelpBegin)
                {
                    HelpScr.gI().showIntro("atm");
                    return Vector3.zero;
                }
                MoneyScr.getListMoney();
            }
            else if (raycastHit.collider.tag == "ActionItem")
            {
                if (HelpScr.isHelpBegin)
                {
                    return Vector3.zero;
                }
                if (Canvas.avatar.isSwimming())
                {
                    Load.moveToFloor();
                    return Vector3.zero;
                }
                try
                {
                    Out.Log("Hit DynamicObjBBB " + raycastHit.collider.gameObject.name);
                    string name = raycastHit.collider.gameObject.name;
                    // On layer 19 the object name is parsed as a house item ID; elsewhere as a
                    // dynamic object ID. A name that is not a number, or out of range, throws
                    // inside the try and yields zero.
                    if(raycastHit.collider.gameObject.layer == 19)
                    {
                        short IDItemHouse = short.Parse(name);
                        HouseItem houseItem = HouseScr.gI().getHouseItem(IDItemHouse);
                        if (houseItem == null)
                        {
                            return Vector3.zero;
                        }
                        ChairObj chairObj = Load.getChairObj(houseItem.idChair);
                        if (chairObj == null)
                        {
                            return Vector3.zero;
                        }
                        int indexAbleItemHouse = chairObj.getIndexAbleItemHouse();
                        // A result of 100 from getIndexAbleItemHouse stops the interaction.
                        if (indexAbleItemHouse == 100)
                        {
                            return Vector3.zero;
                        }
                        if (chairObj.isActionItem)
                        {
                            Load.setActionItem(chairObj, raycastHit.collider.gameObject, true, houseItem.idChair, -1, indexAbleItemHouse);
                        }
                    }
                    else
                    {
                        int idDynamic = int.Parse(raycastHit.collider.gameObject.name);
                        DynamicObject dynamicObject = Load.getDynamicObj(idDynamic);
                        // A dynamic object can be used when it is not animating, or when its
                        // model's animation loops.
                        if (dynamicObject != null && (!dynamicObject.isPlayAnim() || (dynamicObject.modelObj != null && dynamicObject.modelObj.animation != null && dynamicObject.modelObj.animation.wrapMode == WrapMode.Loop)))
                        {
                            ChairObj dynChair = Load.getChairObj(dynamicObject.idChair);
                            if (dynChair == null)
                            {
                                return Vector3.zero;
                            }
                            int dynIndexAble = dynChair.getIndexAbleItemHouse();
                            if (dynIndexAble == 100)
                            {
                                return Vector3.zero;
                            }
                            if (dynChair.isActionItem)
                            {
                                Load.setActionItem(dynChair, raycastHit.collider.gameObject, true, idDynamic, -1, dynIndexAble);
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    return Vector3.zero;
                }
            }
            else if (raycastHit.collider.tag == "Interact")
            {
                Out.Log("Hit Interact ");
                if (HelpScr.isHelpBegin)
                {
                    return Vector3.zero;
                }
                if (Canvas.avatar.isSwimming())
                {
                    Load.moveToFloor();
                    return Vector3.zero;
                }
                try
                {
                    string name = raycastHit.collider.gameObject.name;
                    if (raycastHit.collider.gameObject.layer == 19)
                    {
                        short IDItemHouse = short.Parse(name);
                        HouseItem houseItem = HouseScr.gI().getHouseItem(IDItemHouse);
                        if(houseItem == null)
                        {
                            return Vector3.zero;
                        }
                        MenuNPC.gI().startInteractHouseItem(houseItem, raycastHit.collider.gameObject);
                        Transform posJ = raycastHit.collider.gameObject.transform.FindChild("posJ");
                        if (posJ != null)
                        {
                            return posJ.position;
                        }
                    }
                    else
                    {
                        int idObj = int.Parse(raycastHit.collider.gameObject.name);
                        // Only names parsing to 1000000000 or more open the object menu; smaller
                        // numbers do nothing.
                        if (idObj >= 1000000000)
                        {
                            MenuNPC.gI().startInteractObj(idObj, raycastHit.collider.gameObject);
                            Transform posJ = raycastHit.collider.gameObject.transform.FindChild("posJ");
                            if (posJ != null)
                            {
                                return posJ.position;
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    return Vector3.zero;
                }
            }
        }
        return Vector3.zero;
    }

    /// <summary>
    /// Reports whether the press lands first on a shop, area change, ATM, ActionItem or Interact
    /// collider; seats and floor give false.
    /// </summary>
    public static bool getPosTouchOnMapFirst(Vector3 pos)
    {
        bool result = false;
        Ray ray = Camera.main.ScreenPointToRay(pos);
        RaycastHit raycastHit;
        if (Physics.Raycast(ray, out raycastHit, 1000f))
        {
            if (raycastHit.collider.tag == Load.SHOP)
            {
                result = true;
            }
            else if (raycastHit.collider.tag == "changeArea")
            {
                result = true;
            }
            else if (raycastHit.collider.tag == "ATM")
            {
                result = true;
            }
            else if (raycastHit.collider.tag == "ActionItem")
            {
                result = true;
            }
            else if (raycastHit.collider.tag == "Interact")
            {
                result = true;
            }
        }
        return result;
    }

    /// <summary>
    /// Projects the world point to the screen and casts back through it. True only when the first
    /// hit is floor off the L_COLLISION layer, so anything in front of the point makes it false.
    /// </summary>
    public static bool checkCanMove(Vector3 Pos)
    {
        Vector3 screenPos = Camera.main.WorldToScreenPoint(Pos);
        screenPos.z = 0f;
        Ray ray = Camera.main.ScreenPointToRay(screenPos);
        RaycastHit raycastHit;
        return Physics.Raycast(ray, out raycastHit, 1000f) && raycastHit.collider.gameObject.layer != CollisionChar.L_COLLISION && raycastHit.collider.tag == "floor";
    }

    public static bool checkHitItemHouse(string hitTag)
    {
        if (hitTag == "ghe1")
        {
            return true;
        }
        if (hitTag == "ghe2")
        {
            return true;
        }
        if (hitTag == "ghe3")
        {
            return true;
        }
        if (hitTag == "ghebar")
        {
            return true;
        }
        if (hitTag == "giuong1")
        {
            return true;
        }
        if (hitTag == "giuong2")
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Every 0.5 seconds a ray goes from the camera through a point 10 units above the avatar. A
    /// first hit on the hideWallLayer layer switches that object off and records it; any hit ends
    /// the pass. Only when the ray hits nothing are recorded objects switched back on.
    /// </summary>
    public static void checkObjhideChar()
    {
        Load.timeUpdate += Time.deltaTime;
        if (Load.timeUpdate < 0.5f)
        {
            return;
        }
        Load.timeUpdate = 0f;
        Debug.Log("checkObjhideChar");
        if (Canvas.avatar.transform == null)
        {
            return;
        }
        Ray ray = Camera.main.ScreenPointToRay(Camera.main.WorldToScreenPoint(Canvas.avatar.transform.position + new Vector3(0f, 10f, 0f)));
        RaycastHit raycastHit;
        if (Physics.Raycast(ray, out raycastHit, 1000f))
        {
            Debug.Log(string.Concat(new object[]
            {
                "Hit ",
                raycastHit.collider.tag,
                " layer ",
                raycastHit.collider.gameObject.layer
            }));
            if (raycastHit.collider.gameObject.layer == Load.hideWallLayer)
            {
                raycastHit.collider.gameObject.SetActive(false);
                Load.listHideObj.addElement(raycastHit.collider.gameObject);
            }
            return;
        }
        for (int i = 0; i < Load.listHideObj.size(); i++)
        {
            ((GameObject)Load.listHideObj.elementAt(i)).SetActive(true);
            Load.listHideObj.removeElementAt(i);
        }
    }

    /// <summary>
    /// Walks the avatar to an entrance. The approach point is the collider's X and Z at the
    /// avatar's height, moved along the object's forward or right axis by half the unscaled
    /// BoxCollider size plus a margin. E.g. a "shop" with size.z 20 gives a point 15 units in
    /// front. A "posJoin" child, when present, overrides the point.
    /// </summary>
    public static void doJoin(Collider collition, Vector3 point)
    {
        Out.printLine("doJoin: " + collition.name);
        Vector3 size = Vector3.zero;
        Vector3 eulerAngles = Vector3.zero;
        Vector3 posCur = Vector3.zero;
        Vector3 posCur2 = Vector3.zero;
        Vector3 posThrough = Vector3.zero;
        size = collition.gameObject.GetComponent<BoxCollider>().size;
        eulerAngles = collition.gameObject.transform.eulerAngles + new Vector3(0f, 0f, 0f);
        string name = collition.name;
        switch (name)
        {
            case Load.SHOP:
                posCur2 = collition.gameObject.transform.forward * (size.z / 2f + 5f);
                posCur = new Vector3(collition.gameObject.transform.position.x, Canvas.avatar.transform.position.y, collition.gameObject.transform.position.z);
                posCur += posCur2;
                if (HelpScr.isHelpBegin)
                {
                    HelpScr.gI().showIntro(Load.SHOP);
                    return;
                }
                break;
            // Dance, arena and hall entrances add 70 units to the object's right (cafe and back
            // cafe 40), so the avatar stops beside the door.
            case Load.DANCE:
                posCur2 = collition.gameObject.transform.forward * (size.z / 2f + 5f);
                posThrough = collition.gameObject.transform.right * 70f;
                posCur = new Vector3(collition.gameObject.transform.position.x, Canvas.avatar.transform.position.y, collition.gameObject.transform.position.z);
                posCur += posCur2;
                posCur += posThrough;
                if (HelpScr.isHelpBegin && HelpScr.gI().currentStep == 31)
                {
                    HelpScr.gI().doNextStepHelpBegin();
                }
                break;
            case Load.ARENA:
                posCur2 = collition.gameObject.transform.forward * (size.z / 2f + 5f);
                posThrough = collition.gameObject.transform.right * 70f;
                posCur = new Vector3(collition.gameObject.transform.position.x, Canvas.avatar.transform.position.y, collition.gameObject.transform.position.z);
                posCur += posCur2;
                posCur += posThrough;
                if (HelpScr.isHelpBegin)
                {
                    HelpScr.gI().showIntro(Load.ARENA);
                    return;
                }
                break;
            case Load.MAP_HALL:
                posCur2 = collition.gameObject.transform.forward * (size.z / 2f + 5f);
                posThrough = collition.gameObject.transform.right * 70f;
                posCur = new Vector3(collition.gameObject.transform.position.x, Canvas.avatar.transform.position.y, collition.gameObject.transform.position.z);
                posCur += posCur2;
                posCur += posThrough;
                if (HelpScr.isHelpBegin)
                {
                    HelpScr.gI().showIntro("hall");
                    return;
                }
                break;
            // Exit, bus, path park and house entrances use the back side; the bus adds 10 instead
            // of 5.
            case Load.EXIT:
                posCur2 = -collition.gameObject.transform.forward * (size.z / 2f + 5f);
                posCur = new Vector3(collition.gameObject.transform.position.x, Canvas.avatar.transform.position.y, collition.gameObject.transform.position.z);
                posCur += posCur2;
                break;
            case Load.CAFE:
                posCur2 = collition.gameObject.transform.forward * (size.z / 2f + 5f);
                posThrough = collition.gameObject.transform.right * 40f;
                posCur = new Vector3(collition.gameObject.transform.position.x, Canvas.avatar.transform.position.y, collition.gameObject.transform.position.z);
                posCur += posCur2;
                posCur += posThrough;
                if (HelpScr.isHelpBegin)
                {
                    HelpScr.gI().showIntro(Load.CAFE);
                    return;
                }
                break;
            case Load.BACK_CAFE:
                posCur2 = collition.gameObject.transform.forward * (size.z / 2f + 5f);
                posThrough = collition.gameObject.transform.right * 40f;
                posCur = new Vector3(collition.gameObject.transform.position.x, Canvas.avatar.transform.position.y, collition.gameObject.transform.position.z);
                posCur += posCur2;
                posCur += posThrough;
                break;
            case Load.BUS:
                posCur2 = -collition.gameObject.transform.forward * (size.z / 2f + 10f);
                posCur = new Vector3(collition.gameObject.transform.position.x, Canvas.avatar.transform.position.y, collition.gameObject.transform.position.z);
                posCur += posCur2;
                if (HelpScr.isHelpBegin)
                {
                    if (HelpScr.gI().currentStep == 19)
                    {
                        HelpScr.gI().doNextStepHelpBegin();
                        HelpScr.gI().moveHelper(posCur);
                    }
                    else
                    {
                        return;
                    }
                }
                break;
            case Load.WATER_PARK:
                posThrough = -collition.gameObject.transform.right * (size.x / 2f + 5f);
                posCur = new Vector3(collition.gameObject.transform.position.x, Canvas.avatar.transform.position.y, collition.gameObject.transform.position.z);
                posCur += posThrough;
                break;
            case Load.LOVE_PARK:
                posThrough = collition.gameObject.transform.right * (size.x / 2f + 5f);
                posCur = new Vector3(collition.gameObject.transform.position.x, Canvas.avatar.transform.position.y, collition.gameObject.transform.position.z);
                posCur += posThrough;
                break;
            case Load.MAIN_PARK:
                posCur2 = collition.gameObject.transform.forward * (size.z / 2f + 5f);
                posCur = new Vector3(collition.gameObject.transform.position.x, Canvas.avatar.transform.position.y, collition.gameObject.transform.position.z);
                posCur += posCur2;
                break;
            case Load.PATH_PARK:
                posCur2 = -collition.gameObject.transform.forward * (size.z / 2f + 5f);
                posCur = new Vector3(collition.gameObject.transform.position.x, Canvas.avatar.transform.position.y, collition.gameObject.transform.position.z);
                posCur += posCur2;
                break;
            case Load.AIR_PORT:
                posCur2 = collition.gameObject.transform.forward * (size.z / 2f + 5f);
                posCur = new Vector3(collition.gameObject.transform.position.x, Canvas.avatar.transform.position.y, collition.gameObject.transform.position.z);
                posCur += posCur2;
                break;
            case Load.MAP_HOUSE_0:
            case Load.MAP_HOUSE_1:
            case Load.MAP_HOUSE_2:
            case Load.MAP_HOUSE_3:
            case Load.CHANGE_HOUSE:
                posCur2 = -collition.gameObject.transform.forward * (size.z / 2f + 5f);
                posCur = new Vector3(collition.gameObject.transform.position.x, Canvas.avatar.transform.position.y, collition.gameObject.transform.position.z);
                posCur += posCur2;
                if (HelpScr.isHelpBegin)
                {
                    if (collition.name == Load.MAP_HOUSE_0 && HelpScr.gI().currentStep == 14)
                    {
                        HelpScr.gI().doNextStepHelpBegin();
                    }
                    else
                    {
                        return;
                    }
                }
                break;
        }
        // The owner tapping the change-house object gets the house friend popup and posChangHouse
        // instead of walking.
        if (collition.name == Load.CHANGE_HOUSE && HouseScr.gI().HouseOnwer == Canvas.avatar.ID)
        {
            HouseFriendPopup.gI().start();
            Transform transform = collition.gameObject.transform.FindChild("posJoin2");
            if (transform != null)
            {
                Load.posChangHouse = transform.position;
            }
            else
            {
                Load.posChangHouse = posCur;
            }
            return;
        }
        // On map 5 with paintMainChar off the join goes straight to GameScr with the object name,
        // without walking.
        if (Load.mapCurrent == 5 && !TopIdolManager.paintMainChar)
        {
            GameScr.gI().doJoin(collition.name);
        }
        else
        {
            Transform posJoin = collition.gameObject.transform.FindChild(Load.POS_JOIN);
            if (posJoin == null)
            {
                Canvas.avatar.setPosTo(posCur.x, posCur.z);
                ParkService.gI().doMove(new Vector3(posCur.x, Canvas.avatar.transform.position.y, posCur.z));
            }
            else
            {
                Canvas.avatar.setPosTo(posJoin.position.x, posJoin.position.z);
                ParkService.gI().doMove(new Vector3(posJoin.position.x, Canvas.avatar.transform.position.y, posJoin.position.z));
            }
        }
        // sJoin stores the entrance name on the move target.
        if (Canvas.avatar.posTo != null && collition != null)
        {
            Canvas.avatar.posTo.sJoin = collition.name;
        }
    }

    /// <summary>
    /// Seats the avatar on a map seat. If already seated it sends the stand-up request instead.
    /// Otherwise the seat is found by its Transform instance ID, a full seat (100) or an action
    /// item is handed off, and the walk and sit points are set from the seat's scaled collider
    /// size.
    /// </summary>
    public static void setSofa(GameObject gameObj, string tag)
    {
        Out.printLine("setSofa: " + Canvas.avatar.action);
        Vector3 size = gameObj.GetComponent<BoxCollider>().size;
        size = new Vector3(size.x * gameObj.transform.localScale.x, size.y * gameObj.transform.localScale.y, size.z * gameObj.transform.localScale.z);
        Vector3 facing = Vector3.zero;
        Quaternion quaternion = default(Quaternion);
        Vector3 walkOffset = Vector3.zero;
        Vector3 sitOffset = Vector3.zero;
        Vector3 walkExtra = Vector3.zero;
        Vector3 sitExtra = Vector3.zero;
        if (Canvas.avatar.isSitOnSomeThing())
        {
            ParkService.gI().setAction(Canvas.avatar.IDChair, Canvas.avatar.indexChair, -1f, new Vector2(Canvas.avatar.xToWait, Canvas.avatar.yToWait));
            Canvas.avatar.isWaitChair = true;
            return;
        }
        int instanceID = gameObj.transform.GetInstanceID();
        ChairObj chairObj = Load.getChairObj(instanceID);
        if (chairObj == null)
        {
            return;
        }
        // 100 from getIndexAble stops the attempt, as in the other seat handlers.
        int indexAble = chairObj.getIndexAble();
        if (indexAble == 100)
        {
            return;
        }
        if (chairObj.isActionItem)
        {
            Load.setActionItem(chairObj, gameObj, false, -1, -1, indexAble);
            return;
        }
        // A sofa is approached from its right side at half its scaled width plus 6, facing turned
        // 90 degrees; a "chair" from 4 units in front.
        if (tag == "sofa")
        {
            Canvas.avatar.IDChair = chairObj.ID;
            Canvas.avatar.indexChair = (sbyte)indexAble;
            facing = gameObj.transform.eulerAngles + new Vector3(0f, 90f, 0f);
            quaternion = gameObj.transform.rotation;
            quaternion.eulerAngles += new Vector3(0f, 90f, 0f);
            walkOffset = gameObj.transform.right * (size.x / 2f + 6f);
            sitOffset = gameObj.transform.right * (size.x / 2f + 6f);
            walkExtra = (sitExtra = Vector3.zero);
        }
        else if (tag == Load.CHAIR_2)
        {
            Canvas.avatar.IDChair = chairObj.ID;
            Canvas.avatar.indexChair = (sbyte)indexAble;
            facing = gameObj.transform.eulerAngles + new Vector3(0f, 360f, 0f);
            quaternion = gameObj.transform.rotation;
            walkOffset = gameObj.transform.forward * 4f;
            sitOffset = gameObj.transform.forward * 4f;
        }
        else if (tag == "chairForward")
        {
            Canvas.avatar.IDChair = chairObj.ID;
            Canvas.avatar.indexChair = (sbyte)indexAble;
            facing = gameObj.transform.eulerAngles + new Vector3(0f, 360f, 0f);
            quaternion = gameObj.transform.rotation;
            // A "chairForward" row is approached half its depth plus 6 (8 on the bus) in front,
            // shifted right 6 units per place. E.g. depth 10 and place 2 give 11 forward and 12
            // right.
            int frontGap = 6;
            if (gameObj.name == Load.BUS)
            {
                frontGap = 8;
            }
            walkOffset = gameObj.transform.forward * (size.z / 2f + frontGap);
            sitOffset = gameObj.transform.forward * (size.z / 2f + frontGap);
            walkExtra = (sitExtra = gameObj.transform.right * (indexAble * 6));
        }
        // The walk point and sit point get the same offsets here; posExactly and posCur hold the
        // walk point and posSub the sit point.
        Vector3 walkPos = new Vector3(gameObj.transform.position.x, Canvas.avatar.transform.position.y, gameObj.transform.position.z);
        walkPos += walkOffset;
        walkPos += walkExtra;
        ParkService.gI().doMove(new Vector3(walkPos.x, Canvas.avatar.transform.position.y, walkPos.z), 1);
        Canvas.avatar.setPosToItemHouse(walkPos.x, walkPos.z, quaternion);
        Canvas.avatar.posTo.action = chairObj.action;
        Canvas.avatar.posTo.posExactly = new Vector2(walkPos.x, walkPos.z);
        Vector3 sitPos = new Vector3(gameObj.transform.position.x, Canvas.avatar.transform.position.y, gameObj.transform.position.z);
        sitPos += sitOffset;
        sitPos += sitExtra;
        Canvas.avatar.posTo.posSub = new Vector2(sitPos.x, sitPos.z);
        Canvas.avatar.posTo.posCur = new Vector2(walkPos.x, walkPos.z);
    }

    /// <summary>
    /// Seats the avatar on a house item. It finds the chair by Transform instance ID, stops when
    /// full (100) or hands action items off, then offsets the walk and sit points by item kind and
    /// free slot. The shift from getOffsetW follows the item's Y rotation in quarters.
    /// </summary>
    public static void setItemHouse(GameObject gameObj, string tag)
    {
        Out.printLine("setItemHouse: " + tag);
        Vector3 size = gameObj.GetComponent<BoxCollider>().size;
        size = new Vector3(size.x * gameObj.transform.localScale.x, size.y * gameObj.transform.localScale.y, size.z * gameObj.transform.localScale.z);
        Vector3 facing = Vector3.zero;
        Quaternion quaternion = default(Quaternion);
        Vector3 walkOffset = Vector3.zero;
        Vector3 sitOffset = Vector3.zero;
        Vector3 walkExtra = Vector3.zero;
        Vector3 sitExtra = Vector3.zero;
        if (Canvas.avatar.isSitOnSomeThing())
        {
            ParkService.gI().setAction(Canvas.avatar.IDChair, Canvas.avatar.indexChair, -1f, new Vector2(Canvas.avatar.xToWait, Canvas.avatar.yToWait));
            Canvas.avatar.isWaitChair = true;
            return;
        }
        int instanceID = gameObj.transform.GetInstanceID();
        Debug.Log("getChairObj " + instanceID);
        ChairObj chairObj = Load.getChairObj(instanceID);
        if (chairObj == null)
        {
            return;
        }
        int indexAbleItemHouse = chairObj.getIndexAbleItemHouse();
        if (indexAbleItemHouse == 100)
        {
            return;
        }
        if (chairObj.isActionItem)
        {
            Load.setActionItem(chairObj, gameObj, false, -1, -1, indexAbleItemHouse);
            return;
        }
        facing = gameObj.transform.eulerAngles;
        quaternion = gameObj.transform.rotation;
        float offsetW = chairObj.getOffsetW();
        Vector3 offsetWShift = new Vector3(-offsetW, 0f, 0f);
        // (int)y / 90 picks the quarter: 0 shifts -X, 1 +Z, 2 +X, 3 -Z. E.g. a 180 degree item
        // gives 2 and moves the points by +offsetW on X.
        if ((int)facing.y / 90 == 1)
        {
            offsetWShift = new Vector3(0f, 0f, offsetW);
        }
        else if ((int)facing.y / 90 == 2)
        {
            offsetWShift = new Vector3(offsetW, 0f, 0f);
        }
        else if ((int)facing.y / 90 == 3)
        {
            offsetWShift = new Vector3(0f, 0f, -offsetW);
        }
        Out.printLine(string.Concat(new object[]
        {
			"tag: ",
			chairObj.name,
			"    ",
			indexAbleItemHouse,
			"    ",
			chairObj.isAble.Length
        }));
        // "ghe1" is approached 9 units in front, plus the quarter shift.
        if (tag == "ghe1")
        {
            Canvas.avatar.IDChair = chairObj.ID;
            Canvas.avatar.indexChair = (sbyte)indexAbleItemHouse;
            Vector3 forwardOffset = gameObj.transform.forward * 9f;
            walkExtra = (sitExtra = forwardOffset);
            walkOffset = (sitOffset = offsetWShift);
        }
        else if (tag == "ghe2")
        {
            Canvas.avatar.IDChair = chairObj.ID;
            Canvas.avatar.indexChair = (sbyte)indexAbleItemHouse;
            Vector3 forwardOffset = gameObj.transform.forward * 9f;
            walkExtra = (sitExtra = forwardOffset);
            Vector3 sideOffset = gameObj.transform.right * -2f;
            walkOffset = (sitOffset = sideOffset + offsetWShift);
            if (indexAbleItemHouse == 1)
            {
                sideOffset = gameObj.transform.right * -14f;
                walkOffset = (sitOffset = sideOffset + offsetWShift);
            }
        }
        else if (tag == "ghe3")
        {
            Canvas.avatar.IDChair = chairObj.ID;
            Canvas.avatar.indexChair = (sbyte)indexAbleItemHouse;
            Vector3 forwardOffset = gameObj.transform.forward * 9f;
            walkExtra = (sitExtra = forwardOffset);
            Vector3 sideOffset = gameObj.transform.right * -2f;
            walkOffset = (sitOffset = sideOffset);
            if (indexAbleItemHouse == 1)
            {
                sideOffset = gameObj.transform.right * -14f;
                walkOffset = (sitOffset = sideOffset);
            }
            else if (indexAbleItemHouse == 2)
            {
                sideOffset = gameObj.transform.right * -28f;
                walkOffset = (sitOffset = sideOffset);
            }
        }
        else if (tag == "ghebar")
        {
            // "ghebar" gets no offsets, so the avatar walks to the item's own position.
            Canvas.avatar.IDChair = chairObj.ID;
            Canvas.avatar.indexChair = (sbyte)indexAbleItemHouse;
        }
        else
        {
            // Both giuong tags turn the facing by -90 degrees and use 16 units left; slot 1 also
            // moves 16 units forward.
            if (tag == "giuong1" || tag == "giuong2")
            {
                Canvas.avatar.IDChair = chairObj.ID;
                Canvas.avatar.indexChair = (sbyte)indexAbleItemHouse;
                quaternion.eulerAngles += new Vector3(0f, -90f, 0f);
                Vector3 sideOffset = gameObj.transform.right * -16f;
                walkOffset = (sitOffset = sideOffset);
                if (indexAbleItemHouse == 1)
                {
                    Vector3 forwardOffset = gameObj.transform.forward * 16f;
                    walkExtra = (sitExtra = forwardOffset);
                }
            }
        }
        Vector3 walkPos = new Vector3(gameObj.transform.position.x, Canvas.avatar.transform.position.y, gameObj.transform.position.z);
        Vector3 sitPos = new Vector3(gameObj.transform.position.x, Canvas.avatar.transform.position.y, gameObj.transform.position.z);
        walkPos += walkOffset;
        walkPos += walkExtra;
        ParkService.gI().doMove(new Vector3(walkPos.x, Canvas.avatar.transform.position.y, walkPos.z), 1);
        // The giuong tags move with setPosTo, other items with setPosToItemHouse; either way the
        // target fields below are then filled.
        if (tag == "giuong1" || tag == "giuong2")
        {
            Canvas.avatar.setPosTo(walkPos.x, walkPos.z, quaternion);
        }
        else
        {
            Canvas.avatar.setPosToItemHouse(walkPos.x, walkPos.z, quaternion);
        }
        Canvas.avatar.posTo.action = chairObj.action;
        Canvas.avatar.posTo.posExactly = new Vector2(walkPos.x, walkPos.z);
        sitPos += sitOffset;
        sitPos += sitExtra;
        Canvas.avatar.posTo.posSub = new Vector2(sitPos.x, sitPos.z);
        Canvas.avatar.posTo.posCur = new Vector2(walkPos.x, walkPos.z);
    }

    /// <summary>
    /// Sends the avatar to an action item using the chair's own walk and sit points for the slot.
    /// All avatar fields are set only when setPosTo accepts the walk point; a null object does
    /// nothing.
    /// </summary>
    public static void setActionItem(ChairObj chair, GameObject gameObj, bool isActionInteract, int IDinteract, int IDInvite, int indexChair)
    {
        Out.Log(string.Concat(new object[]
        {
			"setActionItem ",
			chair.ID,
			" ",
			indexChair,
			" ",
			chair.action,
			" ",
			isActionInteract
        }));
        if (gameObj == null)
        {
            return;
        }
        Vector3 posTo = chair.getPosTo(indexChair);
        Vector3 posSit = chair.getPosSit(indexChair);
        if (Canvas.avatar.setPosTo(posTo.x, posTo.z))
        {
            ParkService.gI().doMove(new Vector3(posTo.x, Canvas.avatar.transform.position.y, posTo.z), 1);
            Canvas.avatar.posTo.action = chair.action;
            Canvas.avatar.posTo.posExactly = new Vector2(posTo.x, posTo.z);
            Canvas.avatar.posTo.posSub = new Vector2(posSit.x, posSit.z);
            Canvas.avatar.posTo.posCur = new Vector2(posTo.x, posTo.z);
            Canvas.avatar.IDChair = chair.ID;
            Canvas.avatar.indexChair = (short)indexChair;
            Canvas.avatar.isWaitActionInteract = isActionInteract;
            Canvas.avatar.IDObjInteract = IDinteract;
            Canvas.avatar.IDInvite = IDInvite;
        }
    }

    public void paint(MyGraphics g)
    {
        for (int i = 0; i < Load.listPlayer.size(); i++)
        {
            Base player = (Base)Load.listPlayer.elementAt(i);
            player.paint(g);
        }
    }

    /// <summary>
    /// Orders the list in place by ascending Z and returns the same list. Each entry with a
    /// transform is compared with every later one, and a smaller Z is swapped forward. E.g. Z
    /// values [5, 3, 4] become [3, 5, 4] and then [3, 4, 5]; entries without a transform are
    /// skipped.
    /// </summary>
    public static MyVector orderVector(MyVector list)
    {
        if (list == null || list.size() <= 0)
        {
            return list;
        }
        int count = list.size();
        for (int i = 0; i < count - 1; i++)
        {
            Base current = (Base)list.elementAt(i);
            if (current.transform != null)
            {
                for (int j = i + 1; j < count; j++)
                {
                    Base candidate = (Base)list.elementAt(j);
                    if (candidate.transform != null)
                    {
                        if (current.transform.position.z > candidate.transform.position.z)
                        {
                            list.setElementAt(current, j);
                            list.setElementAt(candidate, i);
                            current = candidate;
                        }
                    }
                }
            }
        }
        return list;
    }

    /// <summary>
    /// Removes every copy of the ID, stepping back after each removal so the next entry is not
    /// skipped.
    /// </summary>
    public static void checkPlayerReJoinDance(int IDplayer)
    {
        for (int i = 0; i < Load.ListPlayerLeaveDance.size(); i++)
        {
            int IDleft = (int)Load.ListPlayerLeaveDance.elementAt(i);
            if (IDleft == IDplayer)
            {
                Load.ListPlayerLeaveDance.removeElementAt(i);
                i--;
            }
        }
    }

    /// <summary>
    /// Removes each listed player still on the map, then empties the list; every loader calls it
    /// first.
    /// </summary>
    public static void ClearPlayerLeaveDance()
    {
        Out.Log("ClearPlayerLeaveDance " + Load.ListPlayerLeaveDance.size());
        for (int i = 0; i < Load.ListPlayerLeaveDance.size(); i++)
        {
            int iD = (int)Load.ListPlayerLeaveDance.elementAt(i);
            Avatar avatar = Load.getAvatar(iD);
            if (avatar != null)
            {
                Load.removePlayer(avatar);
            }
        }
        Load.ListPlayerLeaveDance.removeAllElements();
    }

    /// <summary>
    /// The local avatar is refused. removePlayer is called on the passed object, then on each
    /// listed entry with the same ID before that entry is dropped from listPlayer.
    /// </summary>
    public static void removePlayer(Avatar ava)
    {
        if (ava.ID == Canvas.avatar.ID)
        {
            return;
        }
        ava.removePlayer();
        for (int i = 0; i < Load.listPlayer.size(); i++)
        {
            Avatar avatar = (Avatar)Load.listPlayer.elementAt(i);
            if (avatar.ID == ava.ID)
            {
                Out.Log("removePlayer " + avatar.name);
                avatar.removePlayer();
                Load.listPlayer.removeElementAt(i);
            }
        }
    }

    /// <summary>
    /// First avatar with the ID, or null.
    /// </summary>
    public static Avatar getAvatar(int id)
    {
        for (int i = 0; i < Load.listPlayer.size(); i++)
        {
            Avatar avatar = (Avatar)Load.listPlayer.elementAt(i);
            if (avatar.ID == id)
            {
                return avatar;
            }
        }
        return null;
    }

    public static void reLoadAllPartModel()
    {
        Out.printLine("reLoadAllPartModel");
        for (int i = 0; i < Load.listPlayer.size(); i++)
        {
            Avatar avatar = (Avatar)Load.listPlayer.elementAt(i);
            avatar.removeModelPartAll();
        }
    }

    /// <summary>
    /// Fixed display models with posed avatars (oneSTinfo); only those whose IDmap equals
    /// mapCurrent are built, lazily by updateLoad1ST.
    /// </summary>
    public static MyVector list1STinfo = new MyVector();

    /// <summary>
    /// Removes current display models, then adopts the list object passed in as the new list; with
    /// null the old list stays but is emptied.
    /// </summary>
    public static void setList1STinfo(MyVector list)
    {
        Load.clearModelList1ST(true);
        Load.list1STinfo.removeAllElements();
        if (list != null)
        {
            Load.list1STinfo = list;
        }
    }

    /// <summary>
    /// Runs only on the house or game screen. For each entry on the current map it turns on the
    /// camera light once, loads the bundle model (retried while missing), then builds a posed
    /// avatar parented to "AnimObj". Each call it advances that avatar's loading and, once loaded
    /// and standing, applies texture and action. Entries of other maps are torn down.
    /// </summary>
    public void updateLoad1ST()
    {
        if (Load.list1STinfo == null)
        {
            return;
        }
        if (Canvas.currentScreen != HouseScr.me && Canvas.currentScreen != GameScr.me)
        {
            return;
        }
        for (int i = 0; i < Load.list1STinfo.size(); i++)
        {
            Load.oneSTinfo oneSTinfo = (Load.oneSTinfo)Load.list1STinfo.elementAt(i);
            if (oneSTinfo.IDmap == Load.mapCurrent)
            {
                if (!Load.isEnableLight)
                {
                    Camera.main.light.enabled = true;
                    Load.isEnableLight = true;
                }
                if (oneSTinfo.modelObj == null)
                {
                    // Bundle type -4, named by IDmodel; a new model is placed, turned, given the
                    // info script, and triggers a delayed pathfinding rescan.
                    oneSTinfo.modelObj = LoadAssetFromBundle.main.getObjectBytes(-4, oneSTinfo.IDmodel + string.Empty, oneSTinfo.IDmodel + string.Empty);
                    if (oneSTinfo.modelObj != null)
                    {
                        oneSTinfo.modelObj.transform.position = oneSTinfo.position;
                        oneSTinfo.modelObj.transform.eulerAngles = new Vector3(0f, oneSTinfo.angle, 0f);
                        oSTScript oSTScript = oneSTinfo.modelObj.AddComponent<oSTScript>();
                        if (oSTScript != null)
                        {
                            oSTScript.newInfo = oneSTinfo.info;
                        }
                        Load.scanItem(oneSTinfo.modelObj);
                    }
                }
                if (oneSTinfo.modelObj != null && oneSTinfo.ava == null)
                {
                    Avatar avatar = new Avatar();
                    avatar.needLoadAva = true;
                    for (int j = 0; j < oneSTinfo.listPart.Length; j++)
                    {
                        SeriPart seriPart = new SeriPart(oneSTinfo.listPart[j]);
                        seriPart.sub_Cmd = 1;
                        avatar.addSeri(seriPart);
                    }
                    avatar.position = oneSTinfo.position;
                    avatar.gender = oneSTinfo.gender;
                    avatar.createBody();
                    avatar.transform.position = avatar.position;
                    avatar.RayCastToCollision();
                    avatar.setRotateAngle(oneSTinfo.angle);
                    avatar.isBeingControl = true;
                    avatar.action = avatar.STAND_ACTION_CURRENT;
                    avatar.clearShadow();
                    Transform transform = oneSTinfo.modelObj.transform.Find("AnimObj");
                    if (transform != null)
                    {
                        avatar.playerObj.transform.parent = transform;
                    }
                    oneSTinfo.ava = avatar;
                    if (oneSTinfo.modelObj.animation != null)
                    {
                        oneSTinfo.modelObj.animation.Play();
                    }
                    Out.Log("Create AVA 1ST");
                }
                if (oneSTinfo.ava != null)
                {
                    if (oneSTinfo.IDTexture > 0)
                    {
                        oneSTinfo.ava.updateLoadObject(false);
                    }
                    else
                    {
                        oneSTinfo.ava.updateLoadObject();
                    }
                    if (oneSTinfo.ava.isLoadAllPart && oneSTinfo.ava.isBeginAnim && oneSTinfo.ava.action == oneSTinfo.ava.STAND_ACTION_CURRENT)
                    {
                        if (oneSTinfo.IDTexture > 0)
                        {
                            oneSTinfo.ava.changeTexture(oneSTinfo.IDTexture);
                        }
                        // A type 1 entry plays its action once. The return leaves updateLoad1ST
                        // entirely, so later entries are not handled on this call.
                        if (oneSTinfo.type == 1)
                        {
                            if (oneSTinfo.action > 0)
                            {
                                oneSTinfo.ava.action = oneSTinfo.action;
                                ActionInfo actionInfo = GameData.getActionInfo(oneSTinfo.action);
                                if (!oneSTinfo.ava.playerObj.animation.GetClip(actionInfo.IDAnim))
                                {
                                    Canvas.gamedata.getAnimForAvatar(oneSTinfo.ava.playerObj, actionInfo.IDAnim, oneSTinfo.gender);
                                }
                                if (oneSTinfo.ava.playerObj.animation.GetClip(actionInfo.IDAnim))
                                {
                                    oneSTinfo.ava.playerObj.animation.Play(actionInfo.IDAnim);
                                }
                                oneSTinfo.ava.playFaceAni(actionInfo.IDTextureBefore);
                            }
                            oneSTinfo.ava.playerObj.animation.wrapMode = WrapMode.Once;
                            return;
                        }
                        if (oneSTinfo.action == 0)
                        {
                            oneSTinfo.ava.playerObj.animation.wrapMode = WrapMode.Once;
                            return;
                        }
                        oneSTinfo.ava.action = oneSTinfo.action;
                        ActionInfo actionInfo2 = GameData.getActionInfo(oneSTinfo.action);
                        if (!oneSTinfo.ava.playerObj.animation.GetClip(actionInfo2.IDAnim))
                        {
                            Canvas.gamedata.getAnimForAvatar(oneSTinfo.ava.playerObj, actionInfo2.IDAnim, oneSTinfo.gender);
                        }
                        if (oneSTinfo.ava.playerObj.animation.GetClip(actionInfo2.IDAnim))
                        {
                            oneSTinfo.ava.playerObj.animation.CrossFade(actionInfo2.IDAnim);
                        }
                        oneSTinfo.ava.playFaceAni(actionInfo2.IDTextureBefore);
                    }
                    // Only type 0 entries with a non-zero action reach this point; the avatar is
                    // set back into its action whenever it stands, and updated every call.
                    if (oneSTinfo.type != 0 || oneSTinfo.action == 0)
                    {
                        return;
                    }
                    if (oneSTinfo.ava.action == oneSTinfo.ava.STAND_ACTION_CURRENT)
                    {
                        oneSTinfo.ava.currentAction = -1;
                        oneSTinfo.ava.action = oneSTinfo.action;
                    }
                    oneSTinfo.ava.update();
                }
            }
            else
            {
                if (oneSTinfo.modelObj != null)
                {
                    UnityEngine.Object.Destroy(oneSTinfo.modelObj);
                    oneSTinfo.modelObj = null;
                }
                if (oneSTinfo.ava != null)
                {
                    oneSTinfo.ava.removePlayer();
                    oneSTinfo.ava = null;
                }
            }
        }
    }

    /// <summary>
    /// With clearAll false the models stay and only the posed avatars are removed. The camera light
    /// is switched off in every case.
    /// </summary>
    public static void clearModelList1ST(bool clearAll)
    {
        for (int i = 0; i < Load.list1STinfo.size(); i++)
        {
            Load.oneSTinfo oneSTinfo = (Load.oneSTinfo)Load.list1STinfo.elementAt(i);
            if (clearAll && oneSTinfo.modelObj != null)
            {
                UnityEngine.Object.Destroy(oneSTinfo.modelObj);
                oneSTinfo.modelObj = null;
            }
            if (oneSTinfo.ava != null)
            {
                oneSTinfo.ava.removePlayer();
            }
            oneSTinfo.ava = null;
        }
        Load.isEnableLight = false;
        Camera.main.light.enabled = false;
    }

    /// <summary>
    /// Matches cmdID written as "type,id": "-4,&lt;IDmodel&gt;" for a model, or "1,&lt;idData&gt;"
    /// or "1,&lt;idDataComponent&gt;" for a part of an entry whose avatar exists. E.g. IDmodel 37
    /// matches "-4,37".
    /// </summary>
    public static bool checkPartModelList1ST(string cmdID)
    {
        for (int i = 0; i < Load.list1STinfo.size(); i++)
        {
            Load.oneSTinfo oneSTinfo = (Load.oneSTinfo)Load.list1STinfo.elementAt(i);
            if (cmdID == (sbyte)(-4) + "," + oneSTinfo.IDmodel)
            {
                return true;
            }
            if (oneSTinfo.ava != null && oneSTinfo.listPart != null)
            {
                for (int j = 0; j < oneSTinfo.listPart.Length; j++)
                {
                    ItemPart part = GameData.getPart(oneSTinfo.listPart[j]);
                    if (part != null)
                    {
                        if (cmdID == (sbyte)1 + "," + part.idData || cmdID == (sbyte)1 + "," + part.idDataComponent)
                        {
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Sets density and both fog distances; the fog mode is not changed here, and Unity uses the
    /// distances only in linear mode and the density only in the exponential modes.
    /// </summary>
    public static void setFog(int start, int end)
    {
        RenderSettings.fogDensity = 0.01f;
        RenderSettings.fogStartDistance = start;
        RenderSettings.fogEndDistance = end;
        RenderSettings.haloStrength = 0.9f;
        RenderSettings.flareStrength = 1f;
        RenderSettings.flareFadeSpeed = 3f;
    }

    /// <summary>
    /// Starts a bus ride. State 0 goes ahead only when coming from the mini map, and nothing
    /// happens while a ride is running. The bus comes from bundle entry 2090 or a resource, is
    /// placed at the avatar's X and the Z of the map's "posBus" child, plays "run 0", and the
    /// camera moves overhead. On state 0 the avatar is lifted to Y 1000 until updateBus places it.
    /// </summary>
    public static void loadBus(int state)
    {
        Out.printLine(string.Concat(new object[]
        {
			"Load Bus: ",
			state,
			" x:",
			Canvas.avatar.transform.position.x,
			" z: ",
			Canvas.avatar.transform.position.z
        }));
        if (state == 0 && !MiniMapScr.isFromMiniMap)
        {
            return;
        }
        if (Load.isJoinBus)
        {
            return;
        }
        if (Canvas.currentScreen == HouseScr.me)
        {
            HouseScr.gI().resetEditHouse();
        }
        MiniMapScr.isFromMiniMap = false;
        Load.isJoinBus = true;
        Load.typeBus = state;
        if (Load.bus == null)
        {
            Load.bus = LoadAssetFromBundle.main.getObjectBytesNOW(-4, 2090 + string.Empty);
        }
        if (Load.bus == null)
        {
            Load.bus = Main.loadmap("map/bus/modelClone");
        }
        Load.bus.name = "BUS_model";
        Load.bus.SetActive(true);
        Transform posBus = Load.mapObject.transform.FindChild("posBus");
        Vector3 waitPos = new Vector3(Canvas.avatar.transform.position.x, 0f, posBus.position.z);
        Load.posBusWait = waitPos;
        Load.bus.transform.position = Load.posBusWait;
        Transform busStart = Load.bus.transform.FindChild("diemdau_xebus");
        Load.transPos = busStart;
        Load.bus.animation.Play("run 0");
        Main.myCamera.changeCameraView(new Vector3(waitPos.x, waitPos.y + 190f, waitPos.z + 80f), new Vector3(60f, 180f, 0f));
        if (Load.typeBus == 0)
        {
            Canvas.avatar.transform.position = new Vector3(Canvas.avatar.transform.position.x, 1000f, Canvas.avatar.transform.position.z);
        }
    }

    /// <summary>
    /// Walks the avatar to the posJoinWater marker with fixed IDChair 100 and indexChair 80 and the
    /// jump action. The end point lies 30 to 44 units along the marker's forward axis, as
    /// Random.Range with int bounds excludes 45; e.g. 40 from a marker at the origin facing +Z
    /// gives (0, 40).
    /// </summary>
    public static void moveToWater()
    {
        if (Load.OBJ_JOIN_WATER == null)
        {
            return;
        }
        Vector3 position = Load.OBJ_JOIN_WATER.transform.position;
        Out.Log("moveToWater!!!");
        ParkService.gI().doMove(new Vector3(position.x, Canvas.avatar.transform.position.y, position.z), 1);
        Canvas.avatar.setPosToItemHouse(position.x, position.z, Load.OBJ_JOIN_WATER.transform.rotation);
        Canvas.avatar.IDChair = 100;
        Canvas.avatar.indexChair = 80;
        Canvas.avatar.posTo.action = Base.ACTION_JUMP;
        float distance = UnityEngine.Random.Range(30, 45);
        Vector3 endPos = position + Load.OBJ_JOIN_WATER.transform.forward * distance;
        Canvas.avatar.posTo.posExactly = new Vector2(endPos.x, endPos.z);
        if (Load.arrowTarget != null && !Main.HIDE_GUI)
        {
            Load.arrowTarget.SetActive(true);
            Load.arrowTarget.transform.position = position + new Vector3(0f, 0.2f, 0f);
        }
    }

    /// <summary>
    /// Counterpart for leaving water: the posJoinFloor marker, IDChair 101, indexChair 87, the
    /// climb action and an end point 20 units forward.
    /// </summary>
    public static void moveToFloor()
    {
        if (Load.OBJ_JOIN_FLOOR == null)
        {
            return;
        }
        Vector3 position = Load.OBJ_JOIN_FLOOR.transform.position;
        Out.Log("moveToWater!!!");
        ParkService.gI().doMove(new Vector3(position.x, Canvas.avatar.transform.position.y, position.z), 1);
        Canvas.avatar.setPosToItemHouse(position.x, position.z, Load.OBJ_JOIN_FLOOR.transform.rotation);
        Canvas.avatar.IDChair = 101;
        Canvas.avatar.indexChair = 87;
        Canvas.avatar.posTo.action = Base.ACTION_CLIMB;
        Vector3 endPos = position + Load.OBJ_JOIN_FLOOR.transform.forward * 20f;
        Canvas.avatar.posTo.posExactly = new Vector2(endPos.x, endPos.z);
        if (Load.arrowTarget != null && !Main.HIDE_GUI)
        {
            Load.arrowTarget.SetActive(true);
            Load.arrowTarget.transform.position = position + new Vector3(0f, 0.2f, 0f);
        }
    }

    /// <summary>
    /// Casts down from 50 units above pos for 60 units, so floors from 50 above to 10 below count,
    /// on layer mask 2048 only. A floor hit replaces Y; otherwise pos is returned unchanged. E.g.
    /// pos Y 5 over a floor at Y 2 returns Y 2.
    /// </summary>
    public static Vector3 RayCastToY(Vector3 pos)
    {
        Vector3 result = pos;
        Ray ray = new Ray(pos + Vector3.up * 50f, -Vector3.up);
        RaycastHit raycastHit;
        int layerMask = 2048;
        if (Physics.Raycast(ray, out raycastHit, 60f, layerMask) && raycastHit.collider.gameObject.transform.tag == "floor")
        {
            result.y = raycastHit.point.y;
        }
        return result;
    }

    public static void showHideArrowTarget(bool show)
    {
        if (Load.arrowTarget != null)
        {
            Load.arrowTarget.SetActive(show);
        }
    }

    /// <summary>
    /// Turns the mouse plane and the grid graph between two fixed orientations by isDivingMap, then
    /// rescans at once; the maps skipped by ReScanMap keep their old graph.
    /// </summary>
    public void setMapDiving()
    {
        Out.Log("setMapDiving " + this.isDivingMap);
        if (this.mousePlane == null)
        {
            this.mousePlane = GameObject.Find("mousePlane");
        }
        if (this.isDivingMap)
        {
            if (this.mousePlane != null)
            {
                this.mousePlane.transform.eulerAngles = new Vector3(0f, 0f, 0f);
            }
            AstarPath.active.astarData.gridGraph.rotation = new Vector3(90f, 0f, 0f);
        }
        else
        {
            if (this.mousePlane != null)
            {
                this.mousePlane.transform.eulerAngles = new Vector3(90f, 0f, 0f);
            }
            AstarPath.active.astarData.gridGraph.rotation = new Vector3(0f, 0f, 0f);
        }
        Load.ReScanMap();
    }

    /// <summary>
    /// "Yes" in the stand-up popup: sends the same request as the direct path in askStopInteract
    /// and closes the popup.
    /// </summary>
    private class IActionAccept2 : IAction
    {
        public void perform()
        {
            ParkService.gI().setAction(Canvas.avatar.IDChair, Canvas.avatar.indexChair, -1f, new Vector2(Canvas.avatar.xToWait, Canvas.avatar.yToWait));
            Canvas.avatar.isWaitChair = true;
            InfoPopup.end();
        }
    }

    private class IActionEnd2 : IAction
    {
        public void perform()
        {
            InfoPopup.end();
        }
    }

    /// <summary>
    /// One display model entry. IDmap is compared with mapCurrent, IDmodel names the bundle object,
    /// angle is the Y rotation in degrees, and an IDTexture above 0 is applied once loaded. type 1
    /// plays action once; other types repeat it. listPart holds part IDs; ava and modelObj are
    /// filled at run time.
    /// </summary>
    public class oneSTinfo
    {
        public Avatar ava;
        public GameObject modelObj;
        public short action;
        public short IDmap;
        public short IDmodel;
        public short angle;
        public short IDTexture;
        public string info;
        public sbyte gender;
        public sbyte type;
        public Vector3 position;
        public short[] listPart;
    }
}
