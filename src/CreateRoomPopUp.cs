/// <summary>
/// Creating a dance room: its name and password (remembered in rememPass for the join that
/// follows) and the dance mode. OK asks the server (command 101, as its reply).
/// </summary>
public class CreateRoomPopUp : Popup
{
	public static CreateRoomPopUp me;

	/// <summary>
	/// Static, so it stays set after the popup closes. doCreate sets it just before sending.
	/// </summary>
	public static string rememPass = string.Empty;

	public TField tfName;

	public TField tfPass;

	/// <summary>
	/// An index from 0 to 2 into WaitingRoomScr.modeNhay. show does not reset it, so the last mode
	/// picked is kept.
	/// </summary>
	public sbyte danceMode;

	public static CreateRoomPopUp gI()
	{
		if (me == null)
		{
			me = new CreateRoomPopUp();
		}
		return me;
	}

	public CreateRoomPopUp()
	{
		tfName = new TField(Canvas.w / 2 - 80, Canvas.h / 2 - 110, 300, 55);
		tfPass = new TField(Canvas.w / 2 - 80, Canvas.h / 2 - 40, 300, 55);
		tfName.maxTextLenght = 20;
		tfPass.maxTextLenght = 10;
	}

	public override void show()
	{
		// The name starts as the avatar's name, or empty when there is no avatar. The password
		// always starts empty.
		tfName.setText((Canvas.avatar != null) ? Canvas.avatar.name : string.Empty);
		tfPass.setText(string.Empty);
		tfName.setFocus(true);
		tfPass.setFocus(false);
		base.show();
	}

	public void doCreate()
	{
		if (tfName.getText().Trim() == string.Empty)
		{
			InfoPopup.startOK(MyTT.chuaNhapDuThongTin);
			return;
		}
		// The password is kept and sent as typed, while the name is trimmed.
		rememPass = tfPass.getText();
		// Payload order: name, password, then the mode as one byte.
		Message m = new Message(101);
		m.writer().writeUTF(tfName.getText().Trim());
		m.writer().writeUTF(rememPass);
		m.writer().writeByte(danceMode);
		Session_ME.gI().sendMessage(m);
		close();
		MsgPopup.startWaiting();
	}

	public override void keyPress(int keyCode)
	{
		if (keyCode == -5)
		{
			// The confirm key moves from the name to the password, and confirming on the password
			// creates the room.
			if (!tfPass.isFocused())
			{
				tfName.setFocus(false);
				tfPass.setFocus(true);
			}
			else
			{
				doCreate();
			}
			return;
		}
		(tfPass.isFocused() ? tfPass : tfName).keyPressed(keyCode);
	}

	public override void updateKey()
	{
		// A click on either field clears focus from both before their updates run.
		if (Canvas.isPointerClick && (Canvas.isPoint(tfName.x, tfName.y, tfName.width, tfName.height) || Canvas.isPoint(tfPass.x, tfPass.y, tfPass.width, tfPass.height)))
		{
			tfName.setFocus(false);
			tfPass.setFocus(false);
		}
		tfName.update();
		tfPass.update();
		if (!Canvas.isPointerRelease)
		{
			return;
		}
		// The mode row's hit area starts 10 px above the mode text drawn at h/2 + 40.
		if (Canvas.isPoint(Canvas.w / 2 - 240, Canvas.h / 2 + 30, 480, 50))
		{
			Canvas.isPointerRelease = false;
			// Steps through 0 → 1 → 2 → 0.
			danceMode = (sbyte)((danceMode + 1) % 3);
		}
		else if (Canvas.isPoint(Canvas.w / 2 - 250, Canvas.h / 2 + 95, 240, 60))
		{
			Canvas.isPointerRelease = false;
			doCreate();
		}
		else if (Canvas.isPoint(Canvas.w / 2 + 10, Canvas.h / 2 + 95, 240, 60))
		{
			Canvas.isPointerRelease = false;
			close();
		}
	}

	public override void paint(MyGraphics g)
	{
		Canvas.resetTrans(g);
		Canvas.iPaint.paintBoxBg(g, Canvas.w / 2 - 270, Canvas.h / 2 - 180, 540, 360);
		Canvas.text32.drawString(g, MyTT.tenphong, Canvas.w / 2, Canvas.h / 2 - 165, 2);
		Canvas.normal25.drawString(g, MyTT.tenphong, Canvas.w / 2 - 240, tfName.y + 15, 0);
		Canvas.normal25.drawString(g, MyTT.matkhau, Canvas.w / 2 - 240, tfPass.y + 15, 0);
		tfName.paint(g);
		tfPass.paint(g);
		Canvas.resetTrans(g);
		Canvas.normal25.drawString(g, MyTT.chedo + ": " + WaitingRoomScr.modeNhay[danceMode], Canvas.w / 2, Canvas.h / 2 + 40, 2);
		Canvas.iPaint.paintButton(g, Canvas.w / 2 - 130, Canvas.h / 2 + 95, 0, MyTT.OK);
		Canvas.iPaint.paintButton(g, Canvas.w / 2 + 130, Canvas.h / 2 + 95, 0, MyTT.huybo);
	}
}
