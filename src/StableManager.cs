using UnityEngine;

/// <summary>
/// The pets kept in the stables of the house shown (FarmMessageHandle, farm command 8), the stable
/// catalogues GameData reads, and the food on sale. update loads the model of each pet that has
/// none (StablePet.loadModel waits for its stable); when the stable object goes, hideModelPet
/// drops its pets' models. A harvest shows "+count product" over the stable for TIME_LABEL seconds.
/// </summary>
public class StableManager
{
	public static MyVector listStablePet = new MyVector();
	/// <summary>StableInfo: the kinds of stable pet.</summary>
	public static MyVector listStableInfo = new MyVector();
	/// <summary>HouseItemInfo of each food.</summary>
	public static MyVector listStableFoodInfo = new MyVector();
	/// <summary>HouseItem: the food on sale.</summary>
	public static MyVector listStableFood = new MyVector();
	/// <summary>Food put in the stables: short[] {IDparent, IDfood}.</summary>
	public static MyVector listFood = new MyVector();

	private const float TIME_LABEL = 2f;
	private static MyVector listLabel = new MyVector();

	private class Label
	{
		public short IDparent;
		public string text;
		public float time;
	}

	public static StablePet getPet(short IDparent, short ID)
	{
		for (int i = 0; i < listStablePet.size(); i++)
		{
			StablePet p = (StablePet)listStablePet.elementAt(i);
			if (p.IDparent == IDparent && p.ID == ID)
			{
				return p;
			}
		}
		return null;
	}

	public static HouseItemInfo getStableFoodInfo(short IDInfo)
	{
		for (int i = 0; i < listStableFoodInfo.size(); i++)
		{
			HouseItemInfo food = (HouseItemInfo)listStableFoodInfo.elementAt(i);
			if (food.IDInfo == IDInfo)
			{
				return food;
			}
		}
		return null;
	}

	public static void deleteAll()
	{
		for (int i = 0; i < listStablePet.size(); i++)
		{
			destroyModel((StablePet)listStablePet.elementAt(i));
		}
		listStablePet.removeAllElements();
		listFood.removeAllElements();
		listLabel.removeAllElements();
	}

	public static void deletePet(short ID, short IDparent)
	{
		StablePet p = getPet(IDparent, ID);
		if (p != null)
		{
			destroyModel(p);
			listStablePet.removeElement(p);
		}
	}

	/// <summary>
	/// IDparent is the stable's house item ID (HouseItem.destroy of a TAB 100 item).
	/// </summary>
	public static void hideModelPet(short IDparent)
	{
		for (int i = 0; i < listStablePet.size(); i++)
		{
			StablePet p = (StablePet)listStablePet.elementAt(i);
			if (p.IDparent == IDparent)
			{
				destroyModel(p);
				p.noParent = true;
			}
		}
	}

	public static void changeHealStatus(short IDparent, short ID, sbyte statusHeal)
	{
		StablePet p = getPet(IDparent, ID);
		if (p != null)
		{
			p.statusHeal = statusHeal;
			p.changeState();
		}
	}

	/// <summary>
	/// The stable's pets start a new harvest time.
	/// </summary>
	public static void harvest(short IDparent, short IDproduct, short count)
	{
		for (int i = 0; i < listStablePet.size(); i++)
		{
			StablePet p = (StablePet)listStablePet.elementAt(i);
			if (p.IDparent == IDparent)
			{
				p.curTimeHarvest = 0;
				p.changeState();
			}
		}
		ProductInfo info = GameData.getProductInfo(IDproduct);
		Label l = new Label();
		l.IDparent = IDparent;
		l.text = "+" + count + (info != null ? " " + info.name : string.Empty);
		listLabel.addElement(l);
	}

	public static void addFood(short IDparent, short IDfood)
	{
		listFood.addElement(new short[] { IDparent, IDfood });
	}

	/// <summary>
	/// Food bought for a stable goes into it.
	/// </summary>
	public static void onBuyFood(short IDparent, short IDfood)
	{
		addFood(IDparent, IDfood);
		HouseItemInfo info = getStableFoodInfo(IDfood);
		if (info != null)
		{
			MyScreen.addQuickMsg("+1 " + info.name);
		}
	}

	public static void update()
	{
		for (int i = 0; i < listStablePet.size(); i++)
		{
			StablePet p = (StablePet)listStablePet.elementAt(i);
			if (p.modelObj == null)
			{
				p.loadModel();
			}
		}
		for (int i = listLabel.size() - 1; i >= 0; i--)
		{
			Label l = (Label)listLabel.elementAt(i);
			l.time += Time.deltaTime;
			if (l.time > TIME_LABEL)
			{
				listLabel.removeElementAt(i);
			}
		}
	}

	/// <summary>
	/// Each label is drawn over the first pet of its stable that has a model, rising as it ages.
	/// </summary>
	public static void paint(MyGraphics g)
	{
		for (int i = 0; i < listLabel.size(); i++)
		{
			Label l = (Label)listLabel.elementAt(i);
			for (int j = 0; j < listStablePet.size(); j++)
			{
				StablePet p = (StablePet)listStablePet.elementAt(j);
				if (p.IDparent == l.IDparent && p.modelObj != null)
				{
					Vector3 screenPos = Camera.main.WorldToScreenPoint(p.modelObj.transform.position + (10 + l.time * 5) * Vector3.up);
					Canvas.text21.drawColorString(g, l.text, (int)(screenPos.x / ScaleGUI.scaleH), (int)(Canvas.h - screenPos.y / ScaleGUI.scaleH), 2, 0xFFEC4C, 0xFFFFFF);
					break;
				}
			}
		}
	}

	private static void destroyModel(StablePet p)
	{
		if (p.modelObj != null)
		{
			Object.Destroy(p.modelObj);
			p.modelObj = null;
		}
	}
}
