/// <summary>
/// Item upgrade: the upgradeable parts (listSeriPart) and up to three extra materials. Upgrade
/// sends GlobalService.doUpdateRock (type 10) for the picked part; the result text is shown.
/// Types below 4 only open the screen.
/// </summary>
public class UpdateDlg : BackScr
{
	public static UpdateDlg me;

	public sbyte type;

	public MyVector listSeriPart = new MyVector();

	/// <summary>
	/// Three extra-material slots, each starting empty (id -1); doUpgrade sends the whole array as
	/// it is, and onUpgradeItem empties every slot again after each result.
	/// </summary>
	public MaterialItem[] listSubMat = new MaterialItem[] { new MaterialItem(), new MaterialItem(), new MaterialItem() };

	public int indexSelect;

	public string textResult = string.Empty;

	public static UpdateDlg gI()
	{
		if (me == null)
		{
			me = new UpdateDlg();
		}
		return me;
	}

	public void openUpgradeItem(sbyte type, MyVector listPart)
	{
		this.type = type;
		// A null list keeps the parts from the last opening; the selection and result text are
		// reset either way.
		if (listPart != null)
		{
			listSeriPart = listPart;
		}
		indexSelect = 0;
		textResult = string.Empty;
		if (keepLast())
		{
			show();
		}
	}

	public void onUpgradeItem(sbyte type, sbyte isSucces, string text)
	{
		// Server text wins when it is not empty; otherwise isSucces 1 shows the success message
		// and any other value shows the failure message.
		textResult = (text != string.Empty) ? text : ((isSucces == 1) ? MyTT.nangcapthanhcong : MyTT.KoThanhCong);
		for (int i = 0; i < listSubMat.Length; i++)
		{
			listSubMat[i].id = -1;
		}
	}

	public void doUpgrade()
	{
		// Also stops an empty list, since indexSelect is 0 after opening and 0 >= 0 returns before
		// elementAt.
		if (indexSelect >= listSeriPart.size())
		{
			return;
		}
		SeriPart part = (SeriPart)listSeriPart.elementAt(indexSelect);
		GlobalService.gI().doUpdateRock(10, part.idPart, 1, listSubMat);
	}

	public override void updateKey()
	{
		if (!tap(55))
		{
			return;
		}
		int i = boxAt(listSeriPart.size(), 20, 80, 0, 30, Canvas.w / 2, 28);
		// The button area is tested before the list, so a tap on it sends the upgrade and leaves
		// the selection unchanged.
		if (Canvas.isPoint(Canvas.w - 220, Canvas.h - 90, 200, 70))
		{
			doUpgrade();
		}
		else if (i >= 0)
		{
			indexSelect = i;
			// Picking another part hides the previous result.
			textResult = string.Empty;
		}
	}

	public override void paint(MyGraphics g)
	{
		paintTop(g, 0x282838, MyTT.NangCap);
		// Rows stop at the screen bottom: with h 300, rows sit at y 80, 110 … 290, so eight rows
		// show and later parts are not drawn.
		for (int i = 0; i < listSeriPart.size() && 80 + i * 30 < Canvas.h; i++)
		{
			SeriPart seri = (SeriPart)listSeriPart.elementAt(i);
			ItemPart part = GameData.getPart(seri.idPart);
			// A part missing from GameData is listed by its id.
			Canvas.normal21.drawString(g, ((i == indexSelect) ? "> " : string.Empty) + ((part != null) ? part.name : seri.idPart.ToString()), 30, 80 + i * 30, 0);
		}
		Canvas.normal25.drawString(g, textResult, Canvas.w * 3 / 4, Canvas.h / 2, 2);
		Canvas.iPaint.paintButton(g, Canvas.w - 120, Canvas.h - 90, 0, MyTT.NangCap);
	}

	/// <summary>An extra material slot; id -1 is empty.</summary>
	public class MaterialItem
	{
		public short id = -1;
	}
}
