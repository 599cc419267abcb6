/// <summary>
/// An action of the catalogue (GameData.readActionInfo): its clips, face textures (blend shape
/// indexes), particle, icon and price. type says how it is played (the Type_ constants).
/// </summary>
public class ActionInfo
{
	public const sbyte Type_Face_SV = 1;
	public const sbyte Type_Anim_SV = 2;
	public const sbyte Type_Face = 3;
	public const sbyte Type_Anim = 4;
	public const sbyte Type_TT_Stand = 5;
	public const sbyte Type_TT_Ghe1 = 6;
	public const sbyte Type_TT_Ghe2 = 7;
	public const sbyte Type_TT_Giuong1 = 8;
	public const sbyte Type_TT_Giuong2 = 9;
	public const sbyte Type_Follow = 10;
	public const sbyte Type_Follow_Normal = 11;
	public const sbyte Type_Follow_Fly = 12;
	public const sbyte Type_Follow_Swim = 13;
	public const sbyte Type_Quest = 14;
	public const sbyte Type_Wedding = 15;

	/// <summary>
	/// The food-delivery action; the server may replace it (GlobalMessageHandler -77 task 4).
	/// </summary>
	public static sbyte ACTION_SENDFOOD = 100;
	public const short ACTION_SOFA_CAFE = 101;

	public string name = string.Empty;
	public short IDAction;
	public sbyte type;
	public string IDAnim = string.Empty;
	public string IDAnim2 = string.Empty;
	public short IDIcon;
	public sbyte loop;
	public string checkGender = string.Empty;
	public short IDParticle;
	public sbyte IDAnimParticle;
	public short IDTextureBefore, IDTextureAfter;
	public int IDTextureBefore2, IDTextureAfter2;
	public int IDActionMove;
	public sbyte moneyType;
	public int price;
	public short imgVersion;
	/// <summary>
	/// Variations name_1..name_N found by GameData.AddAnim, counted once.
	/// </summary>
	public int numAnimLoop;
	public bool isSetNumAnimLoop;

	public static bool isActionWedding(sbyte type)
	{
		return type == Type_Wedding;
	}

	/// <summary>
	/// Basic actions load with the login data: the avatar's own states (stand, walk, sit ... up to
	/// NGOI_WC, jump, climb) and the seat and bed interactions.
	/// </summary>
	public static bool isActionBasic(sbyte type, ActionInfo action)
	{
		return action.IDAction <= Base.NGOI_WC || action.IDAction == Base.ACTION_JUMP || action.IDAction == Base.ACTION_CLIMB
			|| (type >= Type_TT_Stand && type <= Type_TT_Giuong2);
	}
}
