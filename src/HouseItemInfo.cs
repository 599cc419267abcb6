using UnityEngine;

/**
 * class thong tin item trong bang house_iteminfo
 * */
public class HouseItemInfo
{
    public const sbyte KIND_INSIDE = 1;
    public const sbyte KIND_OUTSIDE = 2;

    public const int ALL = 0;
    public const int GHE = 1;
    public const int BAN = 2;
    public const int GIUONG = 3;
    public const int DEN = 4;
    public const int DO_DIEN = 5;
    public const int TU = 6;
    public const int TRANG_TRI = 7;
    public const int NHA_VESINH = 8;
    public const int NHA_BEP = 9;
    /// <summary>
    /// TUONG and GACH match HouseItem.TYPE_WALL and TYPE_INTERTRACT, which HouseItem compares
    /// against TAB. STABLE matches its TAB == 100 checks.
    /// </summary>
    public const int TUONG = 10; // quy dinh as3, 10 = tuong
    public const int GACH = 11;// quy dinh as3, 11 = gach
    public const int STABLE = 100;
    public const int STABLE_FOOD = 101;
    public const int STABLE_ITEM = 102;

    public bool isInfo = false; // chi tiet info
    public string info = ""; // Xem them
    public bool isChecked = false; // chi tiet info
    public bool isNew = true;
    public bool isUsed = false; // item dang dung
    public sbyte KindInOut; /* KIND_INSIDE/ KIND_OUTSIDE, trong nha/ngoai, trong setting thi duoc cau hinh */
    public sbyte w;
    public sbyte h;

    public string name; // ten item hallowen
    public short IDInfo; // id dac biet
    public short IDIcon; // id item mua do
    public short IDModel; // id model item mua do
    public int price; // gia mua tien vang
    public int price2; // gia mua tien xu
    public int priceSale;
    public Image img;
    public sbyte moneyType;
    public short action;

    /**
     * TYPE:
     * 0:all
     * (nha tam)8: nha ve sinh
     * (nha bep)9: nha bep
     * (trang tri)7: trang tri
     * tab:
     * 0: are do
     * 1: phong khach
     * 2: phong bep
     * 3: phong tam
     * 4: phong an
     * 5: phong lon
     * 6: phong ngu
     **/
    public sbyte TYPE;
    public sbyte TAB; // type: trang tri, phong tam ... chu y co the cung id, 2 TAB khac nhau
    public sbyte typeInfo;

    public HouseItemInfo()
    {
    }

    /// <summary>
    /// There is no IDIcon guard, unlike HouseItem.getImage. Missing bytes cache an empty Image so
    /// the lookup is not repeated, and the missing bundle is reported.
    /// </summary>
    public Image getImage()
    {
        if (img == null)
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
        return img;
    }

    /// <summary>
    /// The model is not cached, so every call goes back to the loader. IDModel -1000 maps to the
    /// same fixed entry as in HouseItem.
    /// </summary>
    public GameObject getModel()
    {
        if (IDModel == -1000)
        {
            return LoadAssetFromBundle.main.getObjectBytes(-4, 9999 + "", 9999 + "");
        }
        return LoadAssetFromBundle.main.getObjectBytes(-4, IDModel + "", IDModel + "");
    }

    /// <summary>
    /// Frees the cached icon so that the next getImage reloads it.
    /// </summary>
    public void DeleteData()
    {
        if (img != null)
        {
            Image.destroy(img);
            img = null;
        }
    }
}
