/// <summary>
/// A stable's card: its name and the pets in it (StableManager.listStablePet with this stable as
/// parent) with step, state and health. Whether the owner may heal or boost comes with the data.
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

	public override void updateKey()
	{
		if (Canvas.isPointerRelease)
		{
			Canvas.isPointerRelease = false;
			close();
		}
	}

	public override void paint(MyGraphics g)
	{
		Canvas.resetTrans(g);
		int h = 120 + listPet.size() * 28;
		Canvas.iPaint.paintBoxBg(g, Canvas.w / 2 - 230, Canvas.h / 2 - h / 2, 460, h);
		Canvas.text32.drawString(g, nameStable, Canvas.w / 2, Canvas.h / 2 - h / 2 + 15, 2);
		for (int i = 0; i < listPet.size(); i++)
		{
			StablePet p = (StablePet)listPet.elementAt(i);
			string heal = (p.statusHeal == 0) ? MyTT.DangDoi : ((p.statusHeal == 2) ? MyTT.BiBenh : MyTT.KhoeManh);
			Canvas.normal21.drawString(g, (i + 1) + ". " + MyTT.DangPhatTrien + " " + p.step + "  " + heal + "  " + CellFarm.getTimeFromSecond(p.curTimeHarvest), Canvas.w / 2 - 200, Canvas.h / 2 - h / 2 + 70 + i * 28, 0);
		}
	}
}
