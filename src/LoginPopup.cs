/// <summary>
/// Login. loadLogin logs in with the account saved in RMS "avlogin" (type byte, then user and
/// password, or for Facebook its id and token); without one it shows this dialog, where the user
/// name and password are typed. currentTypeLogin: 1 account, 2 Facebook.
/// </summary>
public class LoginPopup : Dialog
{
	/// <summary>
	/// Single instance, created on the first gI() call and reused after that.
	/// </summary>
	public static LoginPopup me;

	/// <summary>
	/// saveLogin() writes this as the record's first byte, and doLogin() sets it to 1 before a
	/// typed login.
	/// </summary>
	public static sbyte currentTypeLogin;

	/// <summary>
	/// Kept after a login; show() puts it back into the user field, and saveLogin() writes it for
	/// any type but 2.
	/// </summary>
	public static string name = string.Empty;

	public static string pass = string.Empty;

	public static string idUser = string.Empty;

	public static bool isloginAcc;

	public TField tfUser;

	public TField tfPass;

	private const int W = 520;

	private const int H = 380;

	public static LoginPopup gI()
	{
		if (me == null)
		{
			me = new LoginPopup();
		}
		return me;
	}

	public LoginPopup()
	{
		// The fields start 160 right of the box's left edge, which leaves room for the labels
		// painted at x + 30; with Canvas.w 1280 that is 640 - 260 + 160 = 540.
		int x = Canvas.w / 2 - W / 2 + 160;
		int y = Canvas.h / 2 - H / 2;
		tfUser = new TField(x, y + 80, 320, 55);
		tfPass = new TField(x, y + 150, 320, 55);
		tfPass.inputType = TField.INPUT_TYPE_PASSWORD;
		tfUser.maxTextLenght = tfPass.maxTextLenght = 30;
	}

	public static void loadLogin()
	{
		sbyte[] data = RMS.loadRMS("avlogin");
		if (data != null)
		{
			DataInputStream dis = new DataInputStream(data);
			currentTypeLogin = dis.readByte();
			string account = dis.readUTF();
			string secret = dis.readUTF();
			// A saved record with an empty account, or with a type other than 1 or 2, falls
			// through to the dialog below.
			if (currentTypeLogin == 2 && account != string.Empty)
			{
				MyFaceBook.currentIDFaceBook = account;
				MyFaceBook.currentToken = secret;
				GlobalService.gI().loginByFaceBookID(account, secret);
				return;
			}
			if (currentTypeLogin == 1 && account != string.Empty)
			{
				name = account;
				pass = secret;
				GlobalService.gI().doLogin(name, pass);
				return;
			}
		}
		// end() only marks the wait popup as ending, so it still stays up until MIN_TIME has
		// passed.
		MsgPopup.end();
		gI().show();
	}

	public static void saveLogin()
	{
		saveLogin(currentTypeLogin);
	}

	public static void saveLogin(int type)
	{
		DataOutputStream dos = new DataOutputStream();
		dos.writeByte((sbyte)type);
		// Type 2 writes the Facebook id and token, and any other type writes name and pass, in the
		// order loadLogin reads them back.
		dos.writeUTF((type == 2) ? MyFaceBook.currentIDFaceBook : name);
		dos.writeUTF((type == 2) ? MyFaceBook.currentToken : pass);
		RMS.saveRMS("avlogin", dos.getData());
	}

	public override void show()
	{
		tfUser.setText(name);
		// Each show clears the password but keeps the last user name.
		tfPass.setText(string.Empty);
		tfUser.setFocus(true);
		tfPass.setFocus(false);
		base.show();
	}

	/// <summary>Takes the typed user name and password; false, said to the user, if one is empty.</summary>
	private bool readFields()
	{
		// Only the user name is trimmed, so a password made of spaces passes the empty check.
		string user = tfUser.getText().Trim();
		if (user == string.Empty || tfPass.getText() == string.Empty)
		{
			InfoPopup.startOK(MyTT.chuaNhapDuThongTin);
			return false;
		}
		// name and pass change only once both checks pass, so a failed check keeps the previous
		// values.
		name = user;
		pass = tfPass.getText();
		return true;
	}

	public void doLogin()
	{
		if (!readFields())
		{
			return;
		}
		currentTypeLogin = 1;
		close();
		MsgPopup.startWaiting();
		GlobalService.gI().doLogin(name, pass);
	}

	public void doRegister()
	{
		if (readFields())
		{
			// Registration sends an empty third argument, and unlike doLogin it neither closes the
			// dialog nor starts the wait popup.
			GlobalService.gI().doRegister(name, pass, string.Empty);
		}
	}

	/// <summary>Plays without an account, on the device's own character.</summary>
	public void doPlayNow()
	{
		close();
		MsgPopup.startWaiting();
		GlobalService.gI().loginWithEmei();
	}

	public override void commandAction(int index)
	{
		// These indexes match the button order in paint's captions and in xButton(i).
		switch (index)
		{
		case 0:
			doLogin();
			break;
		case 1:
			doRegister();
			break;
		case 2:
			doPlayNow();
			break;
		}
	}

	private TField focusedField()
	{
		// If neither field has focus, keys go to the user field.
		return tfPass.isFocused() ? tfPass : tfUser;
	}

	public override void keyPress(int keyCode)
	{
		// Enter (fire) on the user name moves to the password; Enter there logs in.
		if (keyCode == -5)
		{
			if (!tfPass.isFocused())
			{
				tfUser.setFocus(false);
				tfPass.setFocus(true);
			}
			else
			{
				doLogin();
			}
			return;
		}
		focusedField().keyPressed(keyCode);
	}

	private int xButton(int i)
	{
		// Button centres are 170 apart, starting 90 right of the box's left edge; with Canvas.w
		// 1280 they are 470, 640 and 810, and each hit box spans 80 on either side of its centre.
		return Canvas.w / 2 - W / 2 + 90 + i * 170;
	}

	private int yButton()
	{
		// This is 110 above the box bottom; with Canvas.h 720 it is 360 + 190 - 110 = 440.
		return Canvas.h / 2 + H / 2 - 110;
	}

	public override void updateKey()
	{
		// A click on either field clears the focus of both before their update() calls run.
		if (Canvas.isPointerClick && (Canvas.isPoint(tfUser.x, tfUser.y, tfUser.width, tfUser.height) || Canvas.isPoint(tfPass.x, tfPass.y, tfPass.width, tfPass.height)))
		{
			tfUser.setFocus(false);
			tfPass.setFocus(false);
		}
		tfUser.update();
		tfPass.update();
		if (Canvas.isPointerRelease)
		{
			for (int i = 0; i < 3; i++)
			{
				if (Canvas.isPoint(xButton(i) - 80, yButton(), 160, 60))
				{
					// The release is consumed before the action runs, and the loop stops at the
					// first button hit.
					Canvas.isPointerRelease = false;
					commandAction(i);
					return;
				}
			}
		}
	}

	public override void paint(MyGraphics g)
	{
		Canvas.resetTrans(g);
		int x = Canvas.w / 2 - W / 2;
		int y = Canvas.h / 2 - H / 2;
		Canvas.iPaint.paintBoxBg(g, x, y, W, H);
		Canvas.text32.drawString(g, MyTT.DANGNHAP, Canvas.w / 2, y + 20, 2);
		Canvas.normal25.drawString(g, MyTT.taikhoan, x + 30, tfUser.y + 15, 0);
		Canvas.normal25.drawString(g, MyTT.matkhau, x + 30, tfPass.y + 15, 0);
		tfUser.paint(g);
		tfPass.paint(g);
		Canvas.resetTrans(g);
		string[] captions = new string[] { MyTT.dangnhap, MyTT.register, MyTT.ChoiNhanh };
		for (int i = 0; i < captions.Length; i++)
		{
			Canvas.iPaint.paintButton(g, xButton(i), yButton(), 0, captions[i]);
		}
	}
}
