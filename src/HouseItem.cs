/*
 * A placeable house decoration that holds its grid footprint, rotation and price data, loads its
 * icon and 3D model on demand, and places the model on the house map. While it is being placed,
 * setTempPosition moves it to a candidate cell. checkStateCurrentPos then asks HouseScr whether
 * the item fits there and sets state 1 (allowed) or -1 (blocked), and checkTempPosition commits
 * the candidate cell or falls back to the saved one. setState swaps the model's shaders to tint it
 * grey or red, using static materials shared by every item, and puts them back at state 0. paint
 * and updateKey draw and handle three round buttons (ok, rotate, cancel) around the model. For
 * wall and floor tabs, the room under the item previews its wall data until resetRoom restores it.
 */
using UnityEngine;
using System;

/**
 * Item trang tri nha
 * */
public class HouseItem
{
    /// <summary>
    /// Type codes. setTag and addChair compare them with TYPE, and TYPE_WALL and TYPE_INTERTRACT
    /// are also compared with TAB.
    /// </summary>
    public const int TYPE_WALL = 10;
    public const int TYPE_ACTION = 9;
    public const int TYPE_INTERTRACT = 11;
    public const int TYPE_GHE1 = 1;
    public const int TYPE_GHE2 = 2;
    public const int TYPE_GHE3 = 3;
    public const int TYPE_GHEBAR = 4;
    public const int TYPE_GIUONG1 = 5;
    public const int TYPE_GIUONG2 = 6;
    public const int TYPE_WC = 7;
    public const int TYPE_SHOWER1 = 8;
    public string name; // name 
    public short IDIcon = -1; // id hinh icon mua do
    public short ID; // id trong bngList
    /// <summary>
    /// -1 means no model. update loads a model only when this is above 0 or equal to -1000, and
    /// -1000 picks bundle entry 9999.
    /// </summary>
    public short IDModel = -1;
    public short IDInfo; // id trong bangItemInfo
    public int price; // gia tien
    public int price2; // gia2
    /// <summary>
    /// Chooses the object tag in setTag and the chair kind and action in addChair.
    /// </summary>
    public int TYPE;
    /// <summary>
    /// A TAB of 10 or 11 loads the shared model 9998 and drives the room preview. A TAB of 100 tags
    /// the object "stableItem" and hides the pet in destroy.
    /// </summary>
    public int TAB;
    public int idChair = -1;
    public GameObject obj;
    public Image img;
    /// <summary>
    /// Footprint in cells before rotation. dirW and dirH hold the footprint after setDirPosition
    /// has swapped it for direction 1 or 3.
    /// </summary>
    public short w = 1;
    public short h = 1;
    public short dirW = 1;
    public short dirH = 1;
    public int x; // vi tri hien tai
    public int y; // vi tri hien tai
    public int direction; // goc xoay hien tai
    public short actionInteract;
    public sbyte KindInOut; /* KIND_INSIDE/ KIND_OUTSIDE, trong nha/ngoai, trong setting thi duoc cau hinh (vd: chuong cho ngoai) */
    /// <summary>
    /// Shift that setDirPosition sets so that a rotated footprint still grows from x,y. setPosition
    /// and setTempPosition subtract it before converting a cell to a world position.
    /// </summary>
    public int offsetX;
    public int offsetY;
    public string defaultTag = "houseItem";
    public int defaultLayer = 13;

    /// <summary>
    /// Candidate cell while the item is being dragged, or -1 when there is none. rotate fills it
    /// and checkTempPosition clears it.
    /// </summary>
    public int tempX = -1;
    public int tempY = -1;
    /// <summary>
    /// Index of the room that currently previews this wall or floor item, or -1 when there is none.
    /// </summary>
    public int curRoomSelect = -1;
    /// <summary>
    /// Added to a wall object's world position before it is projected in paint, so the buttons are
    /// centered higher on walls.
    /// </summary>
    private static Vector3 offsetWallObj = new Vector3(0, 35f, 0);
	/// <summary>
	/// 0 when not being placed, 1 when the current cell is allowed, -1 when it is blocked.
	/// </summary>
	public int curState;
	/// <summary>
	/// Loads the three button image arrays, two frames each (0 normal, 1 pressed), into static
	/// fields shared by all items. Every call reloads them, and the int constructor leaves them as
	/// they are.
	/// </summary>
	public HouseItem()
    {
        imgCancel = ResGame.CreateArrayImage(MyTT.getPath() + "menuIcon/cancel", 2);
        imgOk = ResGame.CreateArrayImage(MyTT.getPath() + "menuIcon/check", 2);
        imgRotate = ResGame.CreateArrayImage(MyTT.getPath() + "ResImg/Home/icn_Menu2", 2);
    }
    public HouseItem(int type)
    {
        TYPE = type;
    }
    /// <summary>
    /// Cached after the first call, and loaded only when IDIcon is above 0, so an item without an
    /// icon returns null. When the icon bytes are missing, an empty Image is cached and IDIcon is
    /// reported under group -5 through removeVersionMissingBundle.
    /// </summary>
    public Image getImage()
    {
        if (img == null)
        {
            if (IDIcon > 0)
            {
                byte[] b = Canvas.gamedata.getDataIconHouse(IDIcon);
                if (b != null)
                {
					img = Image.createImage(b);
                }
                else
                {
                    img = new Image();
                    Canvas.gamedata.removeVersionMissingBundle(-5, IDIcon + "");
                }
            }
        }
        return img;
    }
    /// <summary>
    /// Frees the cached icon so the next getImage builds it again.
    /// </summary>
    public void clearImage()
    {
        if (img != null)
        {
            Image.destroy(img);
            img = null;
        }
    }
    /// <summary>
    /// Picks the bundle key (group -4): entry 9999 for IDModel -1000, the shared entry 9998 for
    /// wall and floor tabs, and otherwise IDModel as both the bundle and the asset name. The result
    /// is cached in obj. On graphics levels below 3, particle components are destroyed on every
    /// call, even when the model is already cached.
    /// </summary>
    public GameObject getModel()
    {
        if (obj == null)
        {
            if (IDModel == -1000)
            {
                obj = LoadAssetFromBundle.main.getObjectBytes(-4, 9999 + "", 9999 + "");
            }
            else if (TAB == TYPE_WALL || TAB == TYPE_INTERTRACT)
            {
                obj = LoadAssetFromBundle.main.getObjectBytes(-4, 9998 + "", 9998 + "");
            }
            else
            {
                obj = LoadAssetFromBundle.main.getObjectBytes(-4, IDModel + "", IDModel + "");
            }
        }
        if (obj != null && SettingPopup.realLevelGraphics < 3)
        {
            ParticleSystem[] lstParticleSystem = obj.GetComponentsInChildren<ParticleSystem>();
            for (int i = 0; i < lstParticleSystem.Length; i++)
            {
                UnityEngine.Object.Destroy(lstParticleSystem[i]);
            }
            ParticleRenderer[] lstParticleRenderer = obj.GetComponentsInChildren<ParticleRenderer>();
            for (int i = 0; i < lstParticleRenderer.Length; i++)
            {
                UnityEngine.Object.Destroy(lstParticleRenderer[i]);
            }
        }
        return obj;
    }
    /// <summary>
    /// Sets all the fields first and then recomputes dirW, dirH and the offsets, because
    /// setDirPosition reads direction, w and h.
    /// </summary>
    public void setInfo(short ID1, short dir, short x1, short y1, short w1, short h1)
    {
        ID = ID1;
        direction = dir;
        x = x1;
        y = y1;
        w = w1;
        h = h1;
        setDirPosition();
    }

    bool isSetDir = false;
    /// <summary>
    /// Swaps the width and height for directions 1 and 3 and moves the anchor so the footprint
    /// extends back from x,y. Example with w=2, h=3: direction 1 gives dirW=3, dirH=2, offsetX=-2,
    /// offsetY=0; direction 2 gives dirW=2, dirH=3, offsetX=-1, offsetY=-2. A direction outside
    /// 0..3 leaves the offsets as they were.
    /// </summary>
    public void setDirPosition()
    {
        isSetDir = true;
        dirW = w;
        dirH = h;
        if (direction == 0)
        {
            offsetX = 0;
            offsetY = 0;
        }
        else if (direction == 1)
        {
            dirW = h;
            dirH = w;
            offsetX = -(dirW - 1);
            offsetY = 0;
        }
        else if (direction == 2)
        {
            offsetX = -(dirW - 1);
            offsetY = -(dirH - 1);
        }
        else if (direction == 3)
        {
            dirW = h;
            dirH = w;
            offsetX = 0;
            offsetY = -(dirH - 1);
        }
    }
    /// <summary>
    /// The order matters here. setTag must run before addChair, which reads obj.tag. rotate must
    /// run before setPosition so the offsets match the direction. The action and interact types are
    /// put on layer 19 instead of defaultLayer.
    /// </summary>
    public virtual void loadObj()
    {
        getModel();
        if (obj == null)
        {
            return;
        }
        // The transform's instance id serves as the chair key passed to Load.addChair.
        idChair = obj.transform.GetInstanceID();
        obj.name = ID + "";
        setTag(false);

        addChair();
        obj.layer = defaultLayer;
        if (TYPE == TYPE_ACTION || TYPE == TYPE_INTERTRACT)
        {
            obj.layer = 19;
        }
        rotate(direction);
        setPosition(x, y);
        if (Canvas.currentScreen == HouseScr.gI())
        {
            Load.scanItem(obj);
        }
    }
    /// <summary>
    /// Edit mode, TYPE 0 and wall items all use "houseItem", and TAB 100 uses "stableItem".
    /// Otherwise the tag comes from TYPE, and a TYPE with no case keeps whatever tag the model had.
    /// </summary>
    public virtual void setTag(bool isEditMode)
    {
        if (obj == null)
        {
            return;
        }
        if (isEditMode || TYPE == 0 || TYPE == HouseItem.TYPE_WALL)
        {
            obj.tag = "houseItem";
        }
        else if (TAB == 100)
        {
            obj.tag = "stableItem";
        }
        else
        {
            switch (TYPE)
            {
                // ghe
                case HouseItem.TYPE_GHE1:
                    obj.tag = "ghe1";
                    break;
                case HouseItem.TYPE_GHE2:
                    obj.tag = "ghe2";
                    break;
                case HouseItem.TYPE_GHE3:
                    obj.tag = "ghe3";
                    break;
                case HouseItem.TYPE_GHEBAR:
                    obj.tag = "ghebar";
                    break;
                case HouseItem.TYPE_GIUONG1:
                    obj.tag = "giuong1";
                    break;
                case HouseItem.TYPE_GIUONG2:
                    obj.tag = "giuong2";
                    break;
                case HouseItem.TYPE_WC:
                    obj.tag = "wc";
                    break;
                case HouseItem.TYPE_SHOWER1:
                    obj.tag = "shower1";
                    break;
                case HouseItem.TYPE_ACTION:
                    obj.tag = "ActionItem";
                    break;
                case HouseItem.TYPE_INTERTRACT:
                    obj.tag = "Interact";
                    break;
            }
        }
    }

    /// <summary>
    /// Registers a seat, bed or interactive spot with Load. Toilets, showers, TYPE 0 and walls are
    /// skipped. The chair kind defaults to 1 and the action to SIT. For example, TYPE_GIUONG2 gives
    /// kind 2 with NAM_GIUONG, and TYPE_GHEBAR keeps kind 1 with GHE_CAO.
    /// </summary>
    public void addChair()
    {
        //nha ve sinh
        if (TYPE == HouseItem.TYPE_WC || TYPE == HouseItem.TYPE_SHOWER1)
        {
            return;
        }
        if (TYPE == 0 || TYPE == HouseItem.TYPE_WALL)
        {
            return;
        }
        // Chinh vi tri ban ghe
        int typeOfChair = 1;
        string type = obj.tag;
        short action = Base.SIT;
        switch (TYPE)
        {
            case HouseItem.TYPE_GHE2:
                typeOfChair = 2;
                break;
            case HouseItem.TYPE_GHE3:
                typeOfChair = 3;
                break;
            case HouseItem.TYPE_GHEBAR:
                action = Base.GHE_CAO;
                break;
            case HouseItem.TYPE_GIUONG1:
                action = Base.NAM_GIUONG;
                break;
            case HouseItem.TYPE_GIUONG2:
                typeOfChair = 2;
                action = Base.NAM_GIUONG;
                break;
            case HouseItem.TYPE_ACTION:
            case HouseItem.TYPE_INTERTRACT:
                typeOfChair = 1;
                action = Base.SIT;
                break;
        }
        // Action and interact types, and models that have a child "AnimObj/posS0", use the
        // overload that takes the object. Their animation is set to loop and stopped, and a
        // positive actionInteract replaces the chosen action.
        if (TYPE == HouseItem.TYPE_ACTION || TYPE == HouseItem.TYPE_INTERTRACT || obj.transform.Find("AnimObj/posS0") != null)
        {
            if (obj.animation != null)
            {
                obj.animation.wrapMode = WrapMode.Loop;
                obj.animation.Stop();
            }
            if (actionInteract > 0)
            {
                action = actionInteract;
            }
            Load.addChair(typeOfChair, type, action, idChair, w, obj, -1);
        }
        else
        {
            Load.addChair(typeOfChair, type, action, idChair, w);
        }
    }
    /// <summary>
    /// The vector packs the column, row and direction into x, y and z. Each is truncated by the int
    /// cast.
    /// </summary>
    public void setPosition(Vector3 pos)
    {
        int x = (int)pos.x;
        int y = (int)pos.y;
        int dir = (int)pos.z;
        setPosition(x, y, dir);
    }

    /// <summary>
    /// Rotates first so the offsets used by setPosition belong to the new direction.
    /// </summary>
    public void setPosition(int x1, int y1, int dir)
    {
        rotate(dir);
        setPosition(x1, y1);
    }
    /// <summary>
    /// Stores the logical cell without the offset, then converts the shifted cell to world space,
    /// where X falls as the column grows. Example: xMap=10, wCell=2, x1=3 gives 10 - 6 - 1 = 3. The
    /// cast binds before the division, so (int)wCell/2 is an integer half cell. With no model, only
    /// x and y change.
    /// </summary>
    public void setPosition(int x1, int y1)
    {
        this.x = x1;
        this.y = y1;
        x1 = x1 - offsetX;
        y1 = y1 - offsetY;
        if (obj == null)
        {
            return;
        }
        Vector3 pos = new Vector3(HouseScr.gI().xMap - x1 * HouseScr.gI().wCell - ((int)HouseScr.gI().wCell / 2),
                                                 0.1f, (y1 * HouseScr.gI().hCell )+ HouseScr.gI().yMap +(int)HouseScr.gI().hCell / 2);
        obj.transform.position = Load.RayCastToY(pos);
    }
    /// <summary>
    /// Returns early when the cell has not changed, so the room preview and the placement check run
    /// only when the item actually moves. For wall and floor tabs, the previous room gets its own
    /// wall data back. The new room then previews IDModel in the x component (wall) or the y
    /// component (floor).
    /// </summary>
    public void setTempPosition(int x1, int y1)
    {
        if (this.tempX == x1 && this.tempY == y1)
        {
			return;
        }
		this.tempX = x1;
        this.tempY = y1;
        x1 = x1 - offsetX;
        y1 = y1 - offsetY;
		if (TAB == TYPE_WALL || TAB == TYPE_INTERTRACT)
        {
            int tem = HouseScr.gI().checkCurrentRoomSelect(this.tempX, this.tempY);
            if (tem != this.curRoomSelect)
            {
                if (this.curRoomSelect >= 0)
                {
                    Canvas.load.setDataRoomMapHouse(this.curRoomSelect, HouseScr.gI().getInfoWallRoom(this.curRoomSelect));
                }
                this.curRoomSelect = -1;
                if (tem >= 0)
                {
                    this.curRoomSelect = tem;
                    Vector2 rt = HouseScr.gI().getInfoWallRoom(this.curRoomSelect);
                    if (TAB == TYPE_INTERTRACT)
                    {
                        rt.y = IDModel;
                    }
                    if (TAB == TYPE_WALL)
                    {
                        rt.x = IDModel;
                    }
                    Canvas.load.setDataRoomMapHouse(this.curRoomSelect, rt);
                }
            }
        }
        if (this.obj == null)
        {
            return;
        }
        // Updates the allowed or blocked state before the model moves to the candidate cell.
        checkStateCurrentPos();
		Vector3 pos = new Vector3(HouseScr.gI().xMap - x1 * HouseScr.gI().wCell - ((int)HouseScr.gI().wCell / 2),
                                                 0.1f, y1 * HouseScr.gI().hCell + HouseScr.gI().yMap + (int)HouseScr.gI().hCell / 2);
        this.obj.transform.position = Load.RayCastToY(pos);
    }

    /// <summary>
    /// Does nothing outside placement (state 0). A cell that fits saves the position and sets state
    /// 1. For a blocked wall item, up to four rotations are tried. rotate wraps 4 back to 0, so
    /// after four failures the direction is back where it started, and the item stays at -1.
    /// </summary>
    public void checkStateCurrentPos()
    {
        if (this.obj == null || this.curState == 0)
        {
            return;
        }
        if (HouseScr.gI().checkCanPutItem(this, tempX, tempY))
        {
            savePosition();
            this.setState(1);
        }
        else
        {
            this.setState(-1);
            if (TAB == TYPE_WALL)//ban dc quay 
            {
                bool check = false;
                for (int i = 0; i < 4; i++)
                {
                    this.rotate(this.direction + 1);
                    if (HouseScr.gI().checkCanPutItem(this, tempX, tempY))
                    {
                        check = true;
                        break;
                    }
                }
                if (check)
                {
                    this.setState(1);
                }
                else
                {
                    setState(-1);
                }
            }
            else
            {
                this.setState(-1);
            }
        }
    }

    /// <summary>
    /// Last accepted x, y and direction in x, y and z. Vector3NotFound means nothing has been
    /// saved.
    /// </summary>
    private Vector3 savePos = HouseScr.Vector3NotFound;

    public void savePosition()
    {
        savePos.x = x;
        savePos.y = y;
        savePos.z = direction;
    }
    /// <summary>
    /// Commits placement. When a candidate cell exists, or the saved direction differs from the
    /// current one, the candidate cell (or the current x,y) is used if HouseScr accepts it.
    /// Otherwise the item reverts to the saved position, which also restores the saved direction,
    /// or to x,y. The candidate and saved values are cleared on every path.
    /// </summary>
    public void checkTempPosition()
    {
        if ((tempX != -1 && tempY != -1) ||
            (savePos != HouseScr.Vector3NotFound && savePos.z != direction))
        {
            bool hasTemp = tempX != -1 && tempY != -1;
            int cx = hasTemp ? tempX : x;
            int cy = hasTemp ? tempY : y;
            if (HouseScr.gI().checkCanPutItem(this, cx, cy))
            {
                setPosition(cx, cy);
            }
            else
            {
                if (savePos != HouseScr.Vector3NotFound)
                {
                    setPosition(savePos);
                }
                else
                {
                    setPosition(x, y);
                }
            }
        }
        else
        {
            if (savePos != HouseScr.Vector3NotFound)
            {
                setPosition(savePos);
            }
            else
            {
                setPosition(x, y);
            }
        }
        tempX = -1;
        tempY = -1;
        savePos = HouseScr.Vector3NotFound;
    }
    /// <summary>
    /// Negative directions are ignored. The first rotation of a placement records the saved
    /// position and makes the current cell the candidate, so checkTempPosition has something to
    /// check. Any value above 3 becomes 0, and the model turns 90 degrees per step around Y.
    /// </summary>
    public void rotate(int dir)
    {
        if (dir < 0)
        {
            return;
        }
        if (savePos == HouseScr.Vector3NotFound)
        {
            savePosition();
            tempX = x;
            tempY = y;
        }
        direction = dir;
        if (direction > 3 || direction < 0)
        {
            direction = 0;
        }
        Vector3 a = new Vector3(0, 90 * direction, 0);
        setDirPosition();
        if (obj == null)
        {
            return;
        }
        obj.transform.localEulerAngles = a;
    }
    /// <summary>
    /// Lists the covered cells row by row from x,y using the rotated size, without the offset. For
    /// example, dirW=2, dirH=1 at (4,5) gives (4,5),(5,5).
    /// </summary>
    public MyVector getListPosItem()
    {
        if (!isSetDir)
        {
            setDirPosition();
        }
        MyVector a = new MyVector();
        for (int i = 0; i < dirH; i++)
        {
            for (int j = 0; j < dirW; j++)
            {
                a.addElement(new Vector2(x + j, y + i));
            }
        }
        return a;
    }

    /// <summary>
    /// Same as the version above, but starts from the given cell instead of x,y.
    /// </summary>
    public MyVector getListPosItem(int x1, int y1)
    {
        if (!isSetDir)
        {
            setDirPosition();
        }
        MyVector a = new MyVector();
        for (int i = 0; i < dirH; i++)
        {
            for (int j = 0; j < dirW; j++)
            {
                a.addElement(new Vector2(x1 + j, y1 + i));
            }
        }
        return a;
    }

    /// <summary>
    /// Footprint for a direction to be tested, without changing any state. Values above 3 count as
    /// 0, and only 1 and 3 swap the size. For example, w=2, h=1 with dir 1 gives (x,y),(x,y+1).
    /// </summary>
    public MyVector getListPosRotate(int dir)
    {
        if (!isSetDir)
        {
            setDirPosition();
        }
        int w1 = w;
        int h1 = h;
        if (dir > 3)
        {
            dir = 0;
        }
        if (dir == 1 || dir == 3)
        {
            w1 = h;
            h1 = w;
        }
        MyVector a = new MyVector();
        for (int i = 0; i < h1; i++)
        {
            for (int j = 0; j < w1; j++)
            {
                a.addElement(new Vector2(x + j, y + i));
            }
        }
        return a;
    }

    
    /// <summary>
    /// Created once on the first setState and shared by every item. The shader fields keep their
    /// shaders so names can be compared.
    /// </summary>
    public static UnityEngine.Material defaultMat;
    public static UnityEngine.Material selectMat;
    public static UnityEngine.Material defaultMatTree;
    public static UnityEngine.Shader defaultShar;
    public static UnityEngine.Shader selectShar;
    public static UnityEngine.Shader defaultSharTree;
    /// <summary>
    /// Which default shader to restore: 0 for the default, 1 for the tree shader, -1 before any
    /// swap. The last material matched sets it for the whole object.
    /// </summary>
    private int myShader = -1;

    /// <summary>
    /// Nothing happens without a model or when the state is unchanged. Going to 0 commits placement
    /// through checkTempPosition, and going to 1 saves the position. Both run before curState is
    /// updated.
    /// </summary>
    public virtual void setState(int state)
    {
        if (this.obj == null)
        {
            return;
        }
        if (this.curState == state)
        {
            return;
        }
        if (state == 0)
        {
            checkTempPosition();
        }
        else if (state == 1)
        {
            savePosition();
        }

        if (defaultMat == null)
        {
            defaultMat = new UnityEngine.Material(UnityEngine.Shader.Find("Avatar/DefaultNoLight"));
            defaultShar = HouseItem.defaultMat.shader;
        }

        if (selectMat == null)
        {
            selectMat = new UnityEngine.Material(UnityEngine.Shader.Find("Avatar/EffectLight"));
            selectMat.color = new UnityEngine.Color(0, 0.3f, 0, 0.5f);
            selectShar = HouseItem.selectMat.shader;
        }
        if (defaultMatTree == null)
        {
            defaultMatTree = new UnityEngine.Material(UnityEngine.Shader.Find("Avatar/AvatarTreeNoLight"));
            defaultSharTree = HouseItem.defaultMatTree.shader;
        }

        this.curState = state;
        // Materials using the default or tree shader are switched to the select shader and tinted
        // grey. Materials already using the select shader are only retinted.
        if (this.curState == 1) // vi tri cho phep dat
        {
            foreach (UnityEngine.Renderer d in this.obj.GetComponentsInChildren<UnityEngine.Renderer>())
            {
                foreach (UnityEngine.Material m in d.materials)
                {
					if (m.shader.name == defaultShar.name)
                    {
                        myShader = 0;
                        m.shader = selectShar;
                        m.SetColor("_Color", new UnityEngine.Color(0.5f, 0.5f, 0.5f, 0.8f));
                    }
                    else if (m.shader.name == defaultSharTree.name)
                    {
                        myShader = 1;
                        m.shader = selectShar;
                        m.SetColor("_Color", new UnityEngine.Color(0.5f, 0.5f, 0.5f, 0.8f));
                    }
                    else if (m.shader.name == selectShar.name)
                    {
                        m.SetColor("_Color", new UnityEngine.Color(0.5f, 0.5f, 0.5f, 0.8f));
                    }
                }
            }
        }
        else if (this.curState == -1) // vi tri khong cho phep 
        {
            foreach (UnityEngine.Renderer d in this.obj.GetComponentsInChildren<UnityEngine.Renderer>())
            {
                foreach (UnityEngine.Material m in d.materials)
                {
                    if (m.shader.name == defaultShar.name)
                    {
                        myShader = 0;
                        m.shader = selectShar;
                        m.SetColor("_Color", new UnityEngine.Color(1f, 0, 0, 0.8f));
                    }
                    else if (m.shader.name == defaultSharTree.name)
                    {
                        myShader = 1;
                        m.shader = selectShar;
                        m.SetColor("_Color", new UnityEngine.Color(1f, 0, 0, 0.8f));
                    }
                    else if (m.shader.name == selectShar.name)
                    {
                        m.SetColor("_Color", new UnityEngine.Color(1f, 0, 0, 0.8f));
                    }
                }
            }
        }
        else
        {
            foreach (UnityEngine.Renderer d in this.obj.GetComponentsInChildren<UnityEngine.Renderer>())
            {
                foreach (UnityEngine.Material m in d.materials)
                {
                    if (m.shader.name == selectShar.name)
                    {
                        if (myShader == 1)
                        {
                            m.shader = defaultSharTree;
                        }
                        else
                        {
                            m.shader = defaultShar;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Screen position in GUI units, computed in paint and reused by updateKey for hit tests, so
    /// the buttons respond where they were last drawn.
    /// </summary>
    private int xObj;
    private int yObj;
    private Vector2 convert2d;

	

	/// <summary>
	/// Draws only while placing and when not on HouseScr. Unity's screen Y grows upward, so it is
	/// flipped against Canvas.h. A fan image is drawn around the point, and each button sits on a
	/// circle of radius 125 at a fixed angle, with a bubble drawn 3 pixels off and a frame index
	/// choosing the pressed image.
	/// </summary>
	public virtual void paint(MyGraphics g)
    {
        if (curState != 0 && Canvas.currentScreen != HouseScr.gI())
        {
            if (this.obj == null)
            {
                return;
            }
            if (TYPE == TYPE_WALL)
            {
                convert2d = Camera.main.WorldToScreenPoint(this.obj.transform.position + offsetWallObj);
            }
            else
            {
                convert2d = Camera.main.WorldToScreenPoint(this.obj.transform.position);
            }
            xObj = (int)(convert2d.x / ScaleGUI.scaleH);
            yObj = (int)(Canvas.h - convert2d.y / ScaleGUI.scaleH);
            g.drawImage(ResGame.imgFan, xObj - 134, yObj - 134);
            float X = Mathf.Sin(4.7298427f) * 125;
            float Y = Mathf.Cos(4.7298427f) * 125;
            g.drawImage(ResGame.imgBuble, xObj + X + 3, yObj + Y + 3, 3);
            g.drawImage(imgOk[indexOk], xObj + X, yObj + Y, 3);

            X = Mathf.Sin(4.0142574f) * 125;
            Y = Mathf.Cos(4.0142574f) * 125;
            g.drawImage(ResGame.imgBuble, xObj + X + 3, yObj + Y + 3, 3);
            g.drawImage(imgRotate[indexRotate], xObj + X, yObj + Y, 3);

            X = Mathf.Sin(3.2986724f) * 125;
            Y = Mathf.Cos(3.2986724f) * 125;
            g.drawImage(ResGame.imgBuble, xObj + X + 3, yObj + Y + 3, 3);
            g.drawImage(imgCancel[indexCancel], xObj + X, yObj + Y, 3);
        }
    }

    public static Image[] imgRotate;
    public static Image[] imgOk;
    public static Image[] imgCancel;
    private int indexRotate;
    private int indexOk;
    private int indexCancel;
    /// <summary>
    /// Loads the model on demand once IDModel is valid, then advances the blink.
    /// </summary>
    public virtual void update()
    {
        if ( IDModel == -1000 ||  IDModel > 0)
        {
            if (this.obj == null)
            {
                loadObj();
            }
        }
        updateSelectShadow();
    }

    private int timeChangeShadow;
    bool isChose;
    /// <summary>
    /// Blinks an allowed item. The counter climbs to 41 and then wraps to 0, so the tint is applied
    /// at 0 and removed at 20 in every cycle of 41 updates. Only each renderer's first material is
    /// touched here.
    /// </summary>
    public void updateSelectShadow()
    {
        if (curState != 1)
        {
            return;
        }
        timeChangeShadow++;
        if (timeChangeShadow > 40)
        {
            timeChangeShadow = 0;
        }
        if (timeChangeShadow == 0)
        {
            if (curState == 1) // vi tri cho phep dat
            {
                foreach (UnityEngine.Renderer d in this.obj.GetComponentsInChildren<UnityEngine.Renderer>())
                {
                    if (d.material.shader.name == defaultShar.name)
                    {
                        myShader = 0;
                        d.material.shader = selectShar;
                        d.material.SetColor("_Color", new UnityEngine.Color(0.5f, 0.5f, 0.5f, 0.8f));
                    }
                    else if (d.material.shader.name == defaultSharTree.name)
                    {
                        myShader = 1;
                        d.material.shader = selectShar;
                        d.material.SetColor("_Color", new UnityEngine.Color(0.5f, 0.5f, 0.5f, 0.8f));
                    }
                    else if (d.material.shader.name == selectShar.name)
                    {
                        d.material.SetColor("_Color", new UnityEngine.Color(0.5f, 0.5f, 0.5f, 0.8f));
                    }
                }
            }
        }
        else if (timeChangeShadow == 20)
        {
            foreach (UnityEngine.Renderer d in this.obj.GetComponentsInChildren<UnityEngine.Renderer>())
            {
                if (d.material.shader.name == selectShar.name)
                {
                    if (myShader == 1)
                    {
                        d.material.shader = defaultSharTree;
                    }
                    else
                    {
                        d.material.shader = defaultShar;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Restores the room preview before destroying the model. A stable item (TAB 100) also hides
    /// its pet by ID.
    /// </summary>
    public virtual void destroy()
    {
        resetRoom();
        if (this.obj != null)
        {
            GameObject.Destroy(this.obj);
        }

        if (TAB == 100)
        {
            StableManager.hideModelPet(ID);
        }
    }
    /// <summary>
    /// A click that lands on a button shows its pressed frame, consumes the click and starts
    /// tracking. While the pointer is held, sliding off a button resets its frame. On release,
    /// whichever button is still pressed acts. Each hit box is the bubble's size, centered where
    /// the bubble is drawn.
    /// </summary>
    public void updateKey()
    {
        if (Canvas.isPointerClick)
        {
            float X = Mathf.Sin(4.7298427f) * 125;
            float Y = Mathf.Cos(4.7298427f) * 125;
            if (Canvas.isPoint(xObj + (int)X + 3 - ResGame.imgBuble.w / 2, yObj + (int)Y + 3 - ResGame.imgBuble.h / 2, ResGame.imgBuble.w, ResGame.imgBuble.h))
            {
                isChose = true;
                Canvas.isPointerClick = false;
                indexOk = 1;
                return;
            }
            X = Mathf.Sin(4.0142574f) * 125;
            Y = Mathf.Cos(4.0142574f) * 125;
			if (Canvas.isPoint(xObj + (int)X + 3 - ResGame.imgBuble.w / 2, yObj + (int)Y + 3 - ResGame.imgBuble.h / 2, ResGame.imgBuble.w, ResGame.imgBuble.h))
            {
                isChose = true;
                Canvas.isPointerClick = false;
                indexRotate = 1;
                return;
            }
            X = Mathf.Sin(3.2986724f) * 125;
            Y = Mathf.Cos(3.2986724f) * 125;
			if (Canvas.isPoint(xObj + (int)X + 3 - ResGame.imgBuble.w / 2, yObj + (int)Y + 3 - ResGame.imgBuble.h / 2, ResGame.imgBuble.w, ResGame.imgBuble.h))
            {
                isChose = true;
                Canvas.isPointerClick = false;
                indexCancel = 1;
                return;
            }
        }
        if (isChose)
        {
            if (Canvas.isPointerDown)
            {
                float X = Mathf.Sin(4.7298427f) * 125;
                float Y = Mathf.Cos(4.7298427f) * 125;
                if (!Canvas.isPoint(xObj + (int)X + 3 - ResGame.imgBuble.w / 2, yObj + (int)Y + 3 - ResGame.imgBuble.h / 2, ResGame.imgBuble.w, ResGame.imgBuble.h))
                {
                    indexOk = 0;
                }
                X = Mathf.Sin(4.0142574f) * 125;
                Y = Mathf.Cos(4.0142574f) * 125;
				if (!Canvas.isPoint(xObj + (int)X + 3 - ResGame.imgBuble.w / 2, yObj + (int)Y + 3 - ResGame.imgBuble.h / 2, ResGame.imgBuble.w, ResGame.imgBuble.h))
                {
                    indexRotate = 0;
                }
                X = Mathf.Sin(3.2986724f) * 125;
                Y = Mathf.Cos(3.2986724f) * 125;
				if (!Canvas.isPoint(xObj + (int)X + 3 - ResGame.imgBuble.w / 2, yObj + (int)Y + 3 - ResGame.imgBuble.h / 2, ResGame.imgBuble.w, ResGame.imgBuble.h))
                {
                    indexCancel = 0;
                }
            }
            if (Canvas.isPointerRelease)
            {
                isChose = false;
                Canvas.isPointerRelease = false;
                if (indexOk == 1) // dong y
                {
                    indexOk = 0;
                    Debug.Log("OK");

					// Wall and floor items also need an allowed cell and a room under them before
					// they can be confirmed.
					if (TAB == TYPE_WALL || TAB == TYPE_INTERTRACT)
                    {
                        if (curState != 1 || curRoomSelect == -1)
                        {

                        	 InfoPopup.gI().start(MyTT.DiChuyenDenPhongMuonSOnHoacLatGach, new Command(MyTT.OK, new InfoPopup.IActionEnd()));

							return;
                        }
                    }
                    if (curState != 1)
                    {
						 InfoPopup.gI().start(MyTT.koTheDatOViTriHienTai, new Command(MyTT.OK, new InfoPopup.IActionEnd()));

                         return;
                    }
                    // Commits the position before the shop screen buys or takes the item.
                    checkTempPosition();
                    if (Canvas.currentScreen == HouseShopScr.gI())
                    {
                        HouseShopScr.gI().askBuyItem();
                    }
                    else if (Canvas.currentScreen == FarmShopScr.gI())
                    {
                        FarmShopScr.gI().getItem();
                    }
                }
                else if (indexRotate == 1) // quay
                {
                    indexRotate = 0;
                    Debug.Log("rotate");
                    // Advances the rotation by one step and checks the new footprint again.
                    rotate(direction + 1);
                    checkStateCurrentPos();
                }
                else if (indexCancel == 1) // huy
                {
                    indexCancel = 0;
                    Debug.Log("cancel");

                    // Cancelling clears the selection on whichever shop screen is showing.
                    if (Canvas.currentScreen == HouseShopScr.gI())
                    {
                        Canvas.currentPopup = null;
                        HouseShopScr.gI().isCloseStoreShop = false;
                        HouseShopScr.gI().clearSelectItem();
                    }
                    else if (Canvas.currentScreen == FarmShopScr.gI())
                    {
                        FarmShopScr.gI().isCloseBuyFarmItem = false;
                        FarmShopScr.gI().clearSelectItem();
                    }
                }
            }
        }
    }
    /// <summary>
    /// Puts the previewed room's own wall data back and forgets the room. Only wall and floor tabs
    /// have one.
    /// </summary>
    public void resetRoom()
    {
		if (TAB == TYPE_WALL || TAB == TYPE_INTERTRACT)
        {
            if (this.curRoomSelect >= 0)
            {
                Canvas.load.setDataRoomMapHouse(this.curRoomSelect, HouseScr.gI().getInfoWallRoom(this.curRoomSelect));
            }
            this.curRoomSelect = -1;
        }
    }
}
