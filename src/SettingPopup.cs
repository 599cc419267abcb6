/// <summary>
/// Settings: music and dance-floor volume, graphics level, dance-map effects and the four privacy
/// switches. Values are kept in RMS "A3Dsetting"; a privacy change is sent to the server.
/// </summary>
public class SettingPopup : Popup
{
	public static SettingPopup me;

	public static int nhacnen = 100;

	public static int nhacsan = 100;

	/// <summary>1 lowest .. 5 highest.</summary>
	public static int realLevelGraphics = 3;

	/// <summary>1 turns the dance-map show effects on.</summary>
	public static int intEffDanceMap = 1;

	public static int DevicePower = 2;

	public static int indexPriv1;

	public static int indexPriv2;

	public static int indexPriv3;

	public static int indexPriv4;

	public static string homePageUrl = string.Empty;

	public static string fanpageUrl = string.Empty;

	public static string forumUrl = string.Empty;

	public string[] names;

	public static SettingPopup gI()
	{
		if (me == null)
		{
			me = new SettingPopup();
			load();
			me.loadDataLange();
		}
		return me;
	}

	public static void load()
	{
		sbyte[] data = RMS.loadRMS("A3Dsetting");
		if (data == null)
		{
			return;
		}
		DataInputStream dis = new DataInputStream(data);
		nhacnen = dis.readByte();
		nhacsan = dis.readByte();
		realLevelGraphics = dis.readByte();
		intEffDanceMap = dis.readByte();
		// The privacy switches: the server is told of a change but never reports them back.
		if (dis.available() >= 4)
		{
			indexPriv1 = dis.readByte();
			indexPriv2 = dis.readByte();
			indexPriv3 = dis.readByte();
			indexPriv4 = dis.readByte();
		}
	}

	public static void save()
	{
		DataOutputStream dos = new DataOutputStream();
		dos.writeByte((sbyte)nhacnen);
		dos.writeByte((sbyte)nhacsan);
		dos.writeByte((sbyte)realLevelGraphics);
		dos.writeByte((sbyte)intEffDanceMap);
		dos.writeByte((sbyte)indexPriv1);
		dos.writeByte((sbyte)indexPriv2);
		dos.writeByte((sbyte)indexPriv3);
		dos.writeByte((sbyte)indexPriv4);
		RMS.saveRMS("A3Dsetting", dos.getData());
	}

	/// <summary>Row captions in the current language.</summary>
	public void loadDataLange()
	{
		names = new string[] { MyTT.nhacnen, MyTT.nhacsan, MyTT.chatluongdohoa, MyTT.hieuungsannhay, MyTT.ChanTNnguoiLa, MyTT.ChanTNfam, MyTT.ChanKetBan, MyTT.ChanMoiVeNha };
	}

	public override void show()
	{
		base.show();
	}

	public string getValue(int row)
	{
		switch (row)
		{
		case 0:
			return nhacnen + "%";
		case 1:
			return nhacsan + "%";
		case 2:
			return new string[] { MyTT.ratthap, MyTT.thap, MyTT.trungbinh, MyTT.cao, MyTT.ratcao }[realLevelGraphics - 1];
		case 3:
			return (intEffDanceMap == 1) ? MyTT.Bat : MyTT.Tat;
		}
		int priv = new int[] { indexPriv1, indexPriv2, indexPriv3, indexPriv4 }[row - 4];
		return (priv == 1) ? MyTT.Bat : MyTT.Tat;
	}

	/// <summary>Steps the row's value on: volumes by 25 %, the rest round their choices.</summary>
	public void changeValue(int row)
	{
		switch (row)
		{
		case 0:
			nhacnen = (nhacnen >= 100) ? 0 : (nhacnen + 25);
			break;
		case 1:
			nhacsan = (nhacsan >= 100) ? 0 : (nhacsan + 25);
			break;
		case 2:
			realLevelGraphics = realLevelGraphics % 5 + 1;
			break;
		case 3:
			intEffDanceMap = 1 - intEffDanceMap;
			break;
		case 4:
			indexPriv1 = 1 - indexPriv1;
			break;
		case 5:
			indexPriv2 = 1 - indexPriv2;
			break;
		case 6:
			indexPriv3 = 1 - indexPriv3;
			break;
		case 7:
			indexPriv4 = 1 - indexPriv4;
			break;
		}
		if (row >= 4)
		{
			GlobalService.gI().sendPrivateSetting();
		}
		save();
	}

	private int yRow(int i)
	{
		return 120 + i * 45;
	}

	public override void updateKey()
	{
		if (!Canvas.isPointerRelease)
		{
			return;
		}
		Canvas.isPointerRelease = false;
		for (int i = 0; i < names.Length; i++)
		{
			if (Canvas.isPoint(Canvas.w / 2 - 250, yRow(i), 500, 40))
			{
				changeValue(i);
				return;
			}
		}
		// A tap outside the rows closes the settings.
		close();
	}

	public override void keyPress(int keyCode)
	{
		if (keyCode >= '1' && keyCode < '1' + names.Length)
		{
			changeValue(keyCode - '1');
		}
		else
		{
			close();
		}
	}

	public override void paint(MyGraphics g)
	{
		Canvas.resetTrans(g);
		Canvas.iPaint.paintBoxBg(g, Canvas.w / 2 - 270, 50, 540, yRow(names.Length) - 30);
		Canvas.text32.drawString(g, MyTT.CaiDat, Canvas.w / 2, 65, 2);
		for (int i = 0; i < names.Length; i++)
		{
			Canvas.normal25.drawString(g, (i + 1) + ". " + names[i], Canvas.w / 2 - 240, yRow(i), 0);
			Canvas.normal25.drawString(g, getValue(i), Canvas.w / 2 + 240, yRow(i), 1);
		}
	}
}
