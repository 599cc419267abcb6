/// <summary>
/// Creating the character of a new account: name, gender and birthday, a gift code when
/// showGiftCode, and the holder's details when showInfoReg. OK sends GlobalService.createChar;
/// "login" opens LoginPopup for an existing account (isFailLoginTeam/Face mark a refused one).
/// </summary>
public class CreateCharScr : MyScreen
{
	/// <summary>
	/// The one shared instance, made on the first gI call and reused after that.
	/// </summary>
	public static CreateCharScr me;

	public bool showGiftCode;

	public bool showInfoReg;

	public bool showDefaultInfo;

	public bool isFailLoginTeam;

	public bool isFailLoginFace;

	/// <summary>
	/// Either 1 or 2, flipped by the gender row. 1 is drawn as boy and any other value as girl, and
	/// it is copied to Canvas.avatar.gender when the character is created.
	/// </summary>
	public sbyte gender = 1;

	/// <summary>Name, day, month, year, gift code, real name, address, phone or e-mail, id card.</summary>
	public TField[] tf = new TField[9];

	public static CreateCharScr gI()
	{
		if (me == null)
		{
			me = new CreateCharScr();
		}
		return me;
	}

	/// <summary>
	/// Fields 1 to 3 take digits only: day and month take up to 2, year up to 4. The name takes 20
	/// and the others take 40. All fields share one x, and show sets their y.
	/// </summary>
	public CreateCharScr()
	{
		for (int i = 0; i < tf.Length; i++)
		{
			tf[i] = new TField(Canvas.w / 2 - 60, 0, 300, 45);
			tf[i].maxTextLenght = 40;
			if (i >= 1 && i <= 3)
			{
				tf[i].inputType = TField.INPUT_TYPE_NUMERIC;
				tf[i].maxTextLenght = (i == 3) ? 4 : 2;
			}
		}
		tf[0].maxTextLenght = 20;
	}

	private string[] getLabels()
	{
		return new string[] { MyTT.tennhanvat, MyTT.Ngay, MyTT.Thang, MyTT.Nam, "Giftcode", MyTT.ten, MyTT.DiaChi, MyTT.EmailSDT, MyTT.cmnd };
	}

	/// <summary>The fields shown, in order.</summary>
	private int[] getRows()
	{
		if (showInfoReg)
		{
			// Leaving out field 4 shifts the fields after it, so a field's index and its screen
			// position can differ. With showInfoReg and no gift code, field 5 is the fifth row
			// shown, at position 4.
			return showGiftCode ? new int[] { 0, 1, 2, 3, 4, 5, 6, 7, 8 } : new int[] { 0, 1, 2, 3, 5, 6, 7, 8 };
		}
		return showGiftCode ? new int[] { 0, 1, 2, 3, 4 } : new int[] { 0, 1, 2, 3 };
	}

	public override void show()
	{
		if (Canvas.avatar == null)
		{
			Canvas.avatar = new Avatar();
		}
		MsgPopup.end();
		int[] rows = getRows();
		for (int i = 0; i < rows.Length; i++)
		{
			// Row y is 80 + position * 52, so the fourth row shown sits at 236. Hidden fields keep
			// their old y.
			tf[rows[i]].y = 80 + i * 52;
		}
		setFocus(0);
		base.show();
	}

	private void setFocus(int index)
	{
		for (int i = 0; i < tf.Length; i++)
		{
			// Any index that is not 0 to 8, such as -1, clears the focus of every field.
			tf[i].setFocus(i == index);
		}
	}

	private int getFocus()
	{
		for (int i = 0; i < tf.Length; i++)
		{
			if (tf[i].isFocused())
			{
				return i;
			}
		}
		// When no field has focus, keys go to the name field.
		return 0;
	}

	private static int toInt(TField t, int def)
	{
		int v;
		// Empty or non-numeric text gives def.
		return int.TryParse(t.getText(), out v) ? v : def;
	}

	public void doCreate()
	{
		string name = tf[0].getText().Trim();
		if (name == string.Empty)
		{
			InfoPopup.startOK(MyTT.chuaNhapDuThongTin);
			return;
		}
		Canvas.avatar.gender = gender;
		// A date part that is not a number becomes 1/1/2000. Fields 4 to 8 are sent with whatever
		// text they hold, even when hidden. The last four arguments are fixed values.
		GlobalService.gI().createChar(name, gender, toInt(tf[1], 1), toInt(tf[2], 1), toInt(tf[3], 2000), tf[4].getText(), tf[5].getText(), tf[6].getText(), tf[7].getText(), tf[8].getText(), 1, 1, 2000, string.Empty);
		MsgPopup.startWaiting();
	}

	public override void keyPress(int keyCode)
	{
		if (keyCode == -5)
		{
			int[] rows = getRows();
			// If the focused index is not shown, for example field 4 without a gift code, IndexOf
			// gives -1 and focus moves to the first row.
			int pos = System.Array.IndexOf(rows, getFocus());
			if (pos + 1 < rows.Length)
			{
				setFocus(rows[pos + 1]);
			}
			else
			{
				doCreate();
			}
			return;
		}
		tf[getFocus()].keyPressed(keyCode);
	}

	public override void updateKey()
	{
		int[] rows = getRows();
		for (int i = 0; i < rows.Length; i++)
		{
			TField t = tf[rows[i]];
			if (Canvas.isPointerClick && Canvas.isPoint(t.x, t.y, t.width, t.height))
			{
				// Clears focus on every field, including rows already updated in this loop, before
				// this field's update runs.
				setFocus(-1);
			}
			t.update();
		}
		if (!Canvas.isPointerRelease)
		{
			return;
		}
		// The gender row sits 10 px below the last field's top edge. With 4 fields yB is 298, and
		// OK and login are at yB + 60. paint uses the same formula, so the hit areas match the
		// drawing.
		int yB = 90 + rows.Length * 52;
		if (Canvas.isPoint(Canvas.w / 2 - 60, yB, 300, 45))
		{
			gender = (sbyte)((gender == 1) ? 2 : 1);
		}
		else if (Canvas.isPoint(Canvas.w / 2 - 250, yB + 60, 240, 60))
		{
			doCreate();
		}
		else if (Canvas.isPoint(Canvas.w / 2 + 10, yB + 60, 240, 60))
		{
			LoginPopup.gI().show();
		}
		else
		{
			// A release on none of the buttons is left for other handlers.
			return;
		}
		Canvas.isPointerRelease = false;
	}

	public override void paint(MyGraphics g)
	{
		Canvas.resetTrans(g);
		g.setColor(0x203048);
		g.fillRect(0, 0, Canvas.w, Canvas.h);
		Canvas.text32.drawString(g, MyTT.taonhanvat, Canvas.w / 2, 20, 2);
		string[] labels = getLabels();
		int[] rows = getRows();
		for (int i = 0; i < rows.Length; i++)
		{
			TField t = tf[rows[i]];
			Canvas.normal25.drawString(g, labels[rows[i]], t.x - 20, t.y + 10, 1);
			t.paint(g);
			Canvas.resetTrans(g);
		}
		int yB = 90 + rows.Length * 52;
		Canvas.normal25.drawString(g, MyTT.gioitinh, Canvas.w / 2 - 80, yB + 10, 1);
		Canvas.normal25.drawString(g, "< " + ((gender == 1) ? MyTT.boy : MyTT.girl) + " >", Canvas.w / 2 + 90, yB + 10, 2);
		Canvas.iPaint.paintButton(g, Canvas.w / 2 - 130, yB + 60, 0, MyTT.OK);
		Canvas.iPaint.paintButton(g, Canvas.w / 2 + 130, yB + 60, 0, MyTT.dangnhap);
		if (isFailLoginTeam || isFailLoginFace)
		{
			Canvas.normal21.drawString(g, MyTT.SaiMatKhauVuiLongDangNhapLai, Canvas.w / 2, yB + 135, 2);
		}
	}
}
