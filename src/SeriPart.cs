/// <summary>
/// A part worn by an avatar: the catalogue part idPart, its bundle type sub_Cmd, and once loaded
/// (isGet) its model objects and particle effects. particalUpgrade and listRock are the effects
/// of the stones set into it.
/// </summary>
public class SeriPart
{
	/// <summary>
	/// Whether part lists from the server carry each part's effect list.
	/// </summary>
	public static bool ReadParticleUpgrade = true;

	public short idPart;
	public sbyte zOrder;
	public sbyte sub_Cmd;
	public bool isGet;
	public string leftTime;
	public ParticalInfo[] particalUpgrade;
	public MyVector listRock;
	public MyVector listPartical = new MyVector();
	public UnityEngine.GameObject obj, objComponent;

	public SeriPart(short idPart)
	{
		this.idPart = idPart;
		ItemPart p = GameData.listPart == null ? null : GameData.getPart(idPart);
		if (p != null)
		{
			zOrder = p.zOrder;
		}
	}

	public SeriPart(short idPart, sbyte zOrder)
	{
		this.idPart = idPart;
		this.zOrder = zOrder;
	}

	public void deleteParticle()
	{
		for (int i = 0; i < listPartical.size(); i++)
		{
			((ParticalObj)listPartical.elementAt(i)).destroyParticle();
		}
		listPartical.removeAllElements();
	}

	/// <summary>
	/// Destroys the models and effects; the part stays in its list and loads again.
	/// </summary>
	public void deleteModel()
	{
		deleteParticle();
		if (obj != null)
		{
			UnityEngine.Object.Destroy(obj);
		}
		if (objComponent != null)
		{
			UnityEngine.Object.Destroy(objComponent);
		}
		obj = objComponent = null;
		isGet = false;
	}
}
