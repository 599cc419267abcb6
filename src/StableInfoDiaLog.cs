/// <summary>
/// A stable's card: its name and the pets in it (StableManager.listStablePet with this stable as
/// parent) with step, state and health, the food put in it, and buttons to feed it, buy it food
/// and harvest it. Whether the owner may heal or boost comes with the data.
/// </summary>
public class StableInfoDiaLog : Dialog
{
	public static StableInfoDiaLog me;

	public static bool ownerCanHeal;

	public static bool ownerCanBuff;

	public string nameStable = string.Empty;

	public short IDstable;

	public short IDinfo;

	public MyVector listPet = new MyVector();

	public static StableInfoDiaLog gI()
	{
		if (me == null)
		{
			me = new StableInfoDiaLog();
		}
		return me;
	}

	/// <summary>Shows (or, with isNew false, refreshes) the pets of stable IDstable.</summary>
	public void showStableInfo(string nameStable, short IDstable, short IDinfo, bool isNew)
	{
		this.nameStable = nameStable;
		this.IDstable = IDstable;
		this.IDinfo = IDinfo;
		listPet.removeAllElements();
		for (int i = 0; i < StableManager.listStablePet.size(); i++)
		{
			StablePet p = (StablePet)StableManager.listStablePet.elementAt(i);
			if (p.IDparent == IDstable)
			{
				listPet.addElement(p);
			}
		}
		if (Canvas.currentDialog != this)
		{
			show();
		}
	}

	/// <summary>The food of this stable's kind (StableInfo.IDfood), or null.</summary>
	private HouseItemInfo getFood()
	{
		for (int i = 0; i < StableManager.listStableInfo.size(); i++)
		{
			StableInfo info = (StableInfo)StableManager.listStableInfo.elementAt(i);
			if (info.IDinfo == IDinfo)
			{
				return StableManager.getStableFoodInfo(info.IDfood);
			}
		}
		return null;
	}

	private int getHeight()
	{
		return 170 + listPet.size() * 28;
	}

	/// <summary>
	/// A release on a button feeds the stable its food, buys it one (when it can be paid) or
	/// harvests it; any other release closes the card.
	/// </summary>
	public override void updateKey()
	{
		if (Canvas.isPointerRelease)
		{
			Canvas.isPointerRelease = false;
			int i = BackScr.boxAt(3, Canvas.w / 2 - 300, Canvas.h / 2 + getHeight() / 2 - 50, 200, 0, 190, 34);
			HouseItemInfo food = getFood();
			if (i == 2)
			{
				FarmService.gI().harvestStable(IDstable);
			}
			else if (i == 0 && food != null)
			{
				FarmService.gI().feedStable(IDstable, food.IDInfo);
			}
			else if (i == 1 && food != null)
			{
				if (HouseShopScr.canPay(food.price, food.moneyType))
				{
					FarmService.gI().buyFood(IDstable, food.IDInfo);
				}
			}
			else
			{
				close();
			}
		}
	}

	public override void paint(MyGraphics g)
	{
		Canvas.resetTrans(g);
		int h = getHeight();
		int y = Canvas.h / 2 - h / 2;
		Canvas.iPaint.paintBoxBg(g, Canvas.w / 2 - 320, y, 640, h);
		Canvas.text32.drawString(g, nameStable, Canvas.w / 2, y + 15, 2);
		for (int i = 0; i < listPet.size(); i++)
		{
			StablePet p = (StablePet)listPet.elementAt(i);
			string heal = (p.statusHeal == 0) ? MyTT.DangDoi : ((p.statusHeal == 2) ? MyTT.BiBenh : MyTT.KhoeManh);
			Canvas.normal21.drawString(g, (i + 1) + ". " + MyTT.DangPhatTrien + " " + p.step + "  " + heal + "  " + CellFarm.getTimeFromSecond(p.curTimeHarvest), Canvas.w / 2 - 200, y + 70 + i * 28, 0);
		}
		int nFood = 0;
		for (int i = 0; i < StableManager.listFood.size(); i++)
		{
			nFood += (((short[])StableManager.listFood.elementAt(i))[0] == IDstable) ? 1 : 0;
		}
		Canvas.normal21.drawString(g, MyTT.ChoAn + nFood, Canvas.w / 2 - 200, y + h - 90, 0);
		HouseItemInfo food = getFood();
		string name = (food != null) ? food.name : string.Empty;
		Canvas.normal21.drawString(g, MyTT.ChoAn + name, Canvas.w / 2 - 205, y + h - 45, 2);
		Canvas.normal21.drawString(g, MyTT.buy + " " + name + " " + ((food != null) ? food.price : 0), Canvas.w / 2 - 5, y + h - 45, 2);
		Canvas.normal21.drawString(g, MyTT.CoTheThuHoach, Canvas.w / 2 + 195, y + h - 45, 2);
	}
}
